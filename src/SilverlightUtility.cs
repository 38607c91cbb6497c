using System;
using System.ServiceModel;
using System.Windows.Browser;
using AttributeMapping_SL.CrmSDK;

namespace AttributeMapping_SL
{
  public static class SilverlightUtility
  {
    /// <summary>
    /// Gives a channel to the Organization service of the CRM server that the opener form comes from.
    /// </summary>
    public static IOrganizationService GetSoapService()
    {
      var parentWindow = HtmlPage.Window.GetProperty("opener") as ScriptObject;
      dynamic xrm = parentWindow.GetProperty("Xrm") as ScriptObject;
      string serverUrl = xrm.Page.context.getServerUrl();
      var address = new EndpointAddress(new Uri(serverUrl.TrimEnd('/') + "/XRMServices/2011/Organization.svc/web"));
      var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
      return new ChannelFactory<IOrganizationService>(binding, address).CreateChannel();
    }
  }
}
