/*
 * Hands the configuration system the raw section XmlNode unchanged, so callers parse it
 * themselves.
 */
using System.Configuration;
using System.Xml;

namespace update.Lib.Xml
{
   public class XmlConfigurationSectionHandler : IConfigurationSectionHandler
   {
      public object Create(object parent, object configContext, XmlNode section)
      {
         return section;
      }
   }
}
