/*
 * Reloads an XPath node's inner XML with external resolution off and returns it HTML-encoded.
 */
using System.Xml;
using System.Xml.XPath;
using System.Web;

namespace update.Lib.Services.Activities {
  public class XsltHelper {
    XmlDocument _xml;
    public string Escape(XPathNavigator input) {
      _xml = new XmlDocument();
      _xml.XmlResolver = null;
      _xml.LoadXml(input.InnerXml);
      return (HttpUtility.HtmlEncode(_xml.InnerXml));
    }
  }
}
