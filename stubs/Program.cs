// Stand-in for the browser and the CRM form that host the page: starts the Organization service
// stand-in, opens the form window, starts App, and reads the user's clicks as lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using Jint;

namespace AttributeMapping_SL.Host
{
  public static class Program
  {
    static readonly Dictionary<string, string> buttons = new Dictionary<string, string>
    {
      { "submit", "buttonSubmit" }, { "submitclose", "buttonSubmitNClose" }, { "close", "buttonClose" }
    };

    public static void Main(string[] args)
    {
      Run(args[0], args[1], Console.In, Console.Out);
    }

    public static void Run(string formFile, string dataFile, TextReader input, TextWriter output)
    {
      var service = new OrganizationService(dataFile);
      var engine = new Engine();
      using (var script = new StreamReader(typeof(Program).Assembly.GetManifestResourceStream("form.js")))
        engine.Execute(script.ReadToEnd());
      // close() only sets a flag that the loop below reads, unlike a browser's window.close, which
      // closes the window.
      engine.Execute("var closed = false; function close() { closed = true; }\nvar opener = openForm(" + File.ReadAllText(formFile) + ", '" + service.Url + "');");
      HtmlPage.Window = new HtmlWindow(engine);
      var app = new App();
      app.Start();
      var page = (MainPage)app.RootVisual;
      var grid = (DataGrid)page.FindName("MappingGrid");
      var trace = (TextBox)page.FindName("MsgTextBox");
      var rows = grid.ItemsSource.Cast<object>().ToList();
      Func<object, DataGridColumn, object> cell = (row, column) => row.GetType().GetProperty(column.Binding.Path.Path).GetValue(row);
      for (var line = ""; line != null; line = input.ReadLine())
      {
        var words = line.Split(' ');
        if (words[0] == "select")
        {
          var row = rows[int.Parse(words[1]) - 1];
          var column = grid.Columns.OfType<DataGridCheckBoxColumn>().First();
          row.GetType().GetProperty(column.Binding.Path.Path).SetValue(row, !(bool)cell(row, column));
        }
        else if (buttons.ContainsKey(words[0]))
          ((Button)page.FindName(buttons[words[0]])).OnClick();
        // Work posted with BeginInvoke runs only here, on this thread, after each command, not as
        // soon as it is posted the way a Silverlight UI thread runs it.
        page.Dispatcher.RunUntilIdle();
        for (var i = 0; i < rows.Count; i++)
          output.WriteLine((i + 1) + ". " + string.Join(" | ", grid.Columns.Select(c => c.Header + ": " + cell(rows[i], c))));
        if (trace.Visibility == Visibility.Visible)
          output.WriteLine(trace.Text);
        output.WriteLine(engine.Evaluate("opener.form.controls.filter(c => c.attribute).map(c => c.name + ' = ' + JSON.stringify(c.attribute.value)).join('\\n')"));
        if (engine.Evaluate("closed").AsBoolean())
        {
          output.WriteLine("window closed");
          break;
        }
      }
      service.Stop();
    }
  }
}
