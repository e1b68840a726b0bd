/*
 * Renders an XmlDocument as RTF source text, colouring brackets, element names, attributes,
 * comments and the declaration from a fixed colour table. The public WriteRtfTo turns the
 * declaration into a header line, finds the root element and passes both to the protected
 * overload. That overload writes the RTF prologue and header, then calls WriteNode. WriteNode
 * recurses through child elements, using WriteIndent for four-space levels and RtfEscape for text,
 * attribute values and comments. The layout members are virtual, so a subclass can change
 * indentation or colours.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;

namespace update.Lib.Xml
{
   /// <summary>
   ///   Converts an XML document into an RTF file, formatted into a similar style that Microsoft Visual Studio/NotePad++ does.
   /// </summary>
   public class XmlToRtf
   {
      /// <summary>
      /// The declaration is only recognised when it is the document's first child. Any other
      /// leading nodes, such as comments or a doctype, are skipped. If there is no element, node
      /// ends up null and the output holds only the prologue and header.
      /// </summary>
      public void WriteRtfTo(TextWriter writer, XmlDocument doc)
      {
         // The header is buffered because the colour and font tables must be written before it.
         using (var header = new StringWriter())
         {
            XmlNode node = doc.FirstChild;
            // The declaration is written once, on its own line, in colour 12 (purple).
            if (node != null && node.NodeType == XmlNodeType.XmlDeclaration)
            {
               header.Write(@"{\cf12 ");
               header.Write(node.OuterXml);
               header.Write(@"}\par" + "\n");
            }

            while (node != null && node.NodeType != XmlNodeType.Element)
            {
               node = node.NextSibling;
            }

            WriteRtfTo(writer, node, header.ToString());
         }
      }

      /// <summary>
      /// test must not be null. Backslashes are doubled first; otherwise the backslashes added
      /// before braces would be doubled too. For example, "a{b\c" becomes "a{b\\c" and then
      /// "a\{b\\c".
      /// </summary>
      public static string RtfEscape(string test)
      {
         if (test.IndexOf('\\') >= 0)
         {
            test = test.Replace(@"\", @"\\");
         }

         if (test.IndexOf('{') >= 0)
         {
            test = test.Replace(@"{", @"\{");
         }

         if (test.IndexOf('}') >= 0)
         {
            test = test.Replace(@"}", @"\}");
         }
         return test;
      }

      protected virtual void WriteRtfTo(TextWriter writer, XmlNode node, string header)
      {
         // Colour index 0 is the empty entry before the first semicolon, so \cf2 is the second
         // colour written (blue), \cf9 is navy, \cf13 maroon, \cf6 red and \cf15 gray. Reordering
         // these lines recolours every tag.
         writer.Write(@"{\rtf1\ansi\deff0");

         // The color table as defined in VS 2005
         writer.Write(@"{\colortbl;");
         writer.Write(@"\red0\green0\blue0;");
         writer.Write(@"\red0\green0\blue255;");
         writer.Write(@"\red0\green255\blue255;");
         writer.Write(@"\red0\green255\blue0;");
         writer.Write(@"\red255\green0\blue255;");
         writer.Write(@"\red255\green0\blue0;");
         writer.Write(@"\red255\green255\blue0;");
         writer.Write(@"\red255\green255\blue255;");
         writer.Write(@"\red0\green0\blue128;");
         writer.Write(@"\red0\green128\blue128;");
         writer.Write(@"\red0\green128\blue0;");
         writer.Write(@"\red128\green0\blue128;");
         writer.Write(@"\red128\green0\blue0;");
         writer.Write(@"\red128\green128\blue0;");
         writer.Write(@"\red128\green128\blue128;");
         writer.Write(@"\red192\green192\blue192;");
         writer.Write(@"}");

         writer.Write(@"{\fonttbl{\f0\fnil\fcharset0 Tahoma;}}" + "\r\n");
         // \fs17 is in half-points, so the text is set at 8.5 pt.
         writer.Write(@"\viewkind4\uc1\pard\lang4105\f0\fs17 ");

         if (!string.IsNullOrEmpty(header))
         {
            writer.Write(header);
         }

         WriteNode(writer, node, 0);

         // The opening "{\rtf1" group is closed here.
         writer.Write("}\r\n");
      }

      /// <summary>
      /// Each level adds four spaces, so level 2 gives eight spaces.
      /// </summary>
      protected virtual void WriteIndent(TextWriter writer, int indentationLevel)
      {
         for (int i = 0; i < indentationLevel; i++)
         {
            writer.Write("    ");
         }
      }

      [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "indentationLevel+1")]
      protected virtual void WriteNode(TextWriter writer, XmlNode nodeRoot, int indentationLevel)
      {
         if (nodeRoot == null)
         {
            return;
         }

         WriteIndent(writer, indentationLevel);
         writer.Write(@"{\cf2 <}{\cf9\b ");
         writer.Write(nodeRoot.Name);
         writer.Write("}");

         // Attribute values are escaped but names are not. Values are wrapped in single quotes,
         // whatever quoting the source used.
         foreach (XmlNode attrNode in nodeRoot.Attributes)
         {
            writer.Write(@" {\cf13 ");
            writer.Write(attrNode.Name);
            writer.Write(@"='\cf6 ");
            writer.Write(RtfEscape(attrNode.Value));
            writer.Write(@"\cf13'}");
         }

         XmlNode childNode = nodeRoot.FirstChild;
         // An element with no children is written self-closing, for example <a x='1'/>. An element
         // whose only child is CDATA still gets an open and close tag with nothing between them.
         if (childNode == null)
         {
            writer.Write(@"{\cf2 />}");
            return;
         }

         writer.Write(@"{\cf2 >}");

         bool hasDrawn = false;
         while (childNode != null)
         {
            switch (childNode.NodeType)
            {
               case XmlNodeType.Element:
                  writer.Write(@"\par" + "\n");
                  WriteNode(writer, childNode, indentationLevel + 1);
                  hasDrawn = true;
                  break;
               case XmlNodeType.Text:
                  writer.Write(RtfEscape(childNode.Value));
                  break;
               case XmlNodeType.Comment:
                  writer.Write(@"\par" + "\n");
                  WriteIndent(writer, indentationLevel + 1);
                  // Comment text is RTF-escaped, so braces or backslashes inside a comment
                  // reach the RTF as literal text.
                  writer.Write(@"{\cf15 " + RtfEscape(childNode.OuterXml) + "}");
                  hasDrawn = true;
                  break;
               // Two cases when we need to ignore whatever the node is:
               // 1. It is an attribute node.
               // 2. It is CData node, as we don't want to muck about with what is inside the CData section.               
            }
            childNode = childNode.NextSibling;
         }

         if (hasDrawn)
         {
            writer.Write(@"\par" + "\n");
            WriteIndent(writer, indentationLevel);
         }

         writer.Write(@"{\cf2 </}{\cf9\b ");
         writer.Write(nodeRoot.Name);
         writer.Write(@"}{\cf2 >}");
      }
   }
}
