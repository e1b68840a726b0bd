/*
 * An XmlTextWriter whose document start and end calls do nothing, so no XML declaration is written
 * and open elements are not closed automatically.
 */
using System.IO;
using System.Xml;

namespace update.Lib.Xml
{
   public class XmlFragmentTextWriter : XmlTextWriter
   {
      public XmlFragmentTextWriter(TextWriter textWriter)
         : base(textWriter)
      {
      }

      public override void WriteStartDocument()
      {
      }

      public override void WriteStartDocument(bool standalone)
      {
      }

      public override void WriteEndDocument()
      {
      }
   }
}
