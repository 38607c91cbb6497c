// Stand-in for the Silverlight HTML bridge (System.Windows.Browser) over the Jint script engine: the
// page's window, whose opener is the CRM form window.
using System.Dynamic;
using System.Linq;
using Jint;
using Jint.Native;

namespace System.Windows.Browser
{
  public static class HtmlPage
  {
    /// <summary>
    /// Settable here so the host can supply the window; in Silverlight, HtmlPage.Window is
    /// read-only and is provided by the plug-in.
    /// </summary>
    public static HtmlWindow Window { get; set; }
  }

  public class HtmlWindow : ScriptObject
  {
    public HtmlWindow(Engine engine) : base(engine, engine.Global) { }
  }

  public class ScriptObject : DynamicObject
  {
    readonly Engine engine;
    readonly JsValue value;

    public ScriptObject(Engine engine, JsValue value)
    {
      this.engine = engine;
      this.value = value;
    }

    public object GetProperty(string name)
    {
      return ToClr(value.AsObject().Get(name));
    }

    public object Invoke(string name, params object[] args)
    {
      return ToClr(engine.Invoke(value.AsObject().Get(name), value, args.Select(a => a is ScriptObject s ? s.value : a).ToArray()));
    }

    object ToClr(JsValue v)
    {
      return v.IsObject() ? new ScriptObject(engine, v) : v.ToObject();
    }

    public override bool TryGetMember(GetMemberBinder binder, out object result)
    {
      result = GetProperty(binder.Name);
      return true;
    }

    public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
    {
      result = Invoke(binder.Name, args);
      return true;
    }

    public override bool TryGetIndex(GetIndexBinder binder, object[] indexes, out object result)
    {
      result = GetProperty(indexes[0].ToString());
      return true;
    }
  }
}
