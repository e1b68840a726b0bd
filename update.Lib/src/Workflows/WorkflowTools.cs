/*
 * Converts a XAML workflow document into JSON by walking its elements recursively and emitting
 * them through an IJsonWriter. Each element becomes an object with its type, an optional CLR
 * namespace, a display name and a name, followed by "arguments" from attributes and "variables"
 * and "options" from property elements such as "Sequence.Variables". Other child elements go into
 * "children". The three static sets drop designer, markup and namespace-declaration content. Every
 * scalar value passes through Decode, which strips XAML escapes and brackets and rewrites a few
 * Visual Basic tokens into JavaScript.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using update.Lib.Web.Json;

namespace update.Lib.Workflows
{
    public static class WorkflowTools
    {
        const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>
        /// Matched exactly against an attribute's or element's NamespaceName; anything in these
        /// namespaces is left out of the JSON. x:Class therefore never appears among the arguments.
        /// </summary>
        static readonly HashSet<string> _excludedNamespaces = new HashSet<string>
        {
            "http://schemas.microsoft.com/netfx/2009/xaml/activities/presentation",
            "http://schemas.microsoft.com/netfx/2010/xaml/activities/presentation",
            "http://schemas.openxmlformats.org/markup-compatibility/2006", 
            "http://schemas.microsoft.com/netfx/2010/xaml/activities/debugger", 
            "http://schemas.microsoft.com/winfx/2006/xaml",
            "http://www.w3.org/2000/xmlns/",
            "clr-namespace:Microsoft.VisualBasic.Activities;assembly=System.Activities",
            "clr-namespace:System.Activities.Debugger;assembly=System.Activities",
        };

        /// <summary>
        /// Matched on local name in any namespace; an unprefixed xmlns declaration has the local
        /// name "xmlns" and an empty namespace, so it is caught here rather than by the namespace
        /// set.
        /// </summary>
        static readonly HashSet<string> _excludedAttributeNames = new HashSet<string>
        {
            "xmlns",
            "DisplayName",
        };

        /// <summary>
        /// Property elements left out of both "options" and "children" by their full local name.
        /// </summary>
        static readonly HashSet<string> _excludedElementNames = new HashSet<string>
        {
            "TextExpression.NamespacesForImplementation", 
            "TextExpression.ReferencesForImplementation",
        };

        /// <summary>
        /// The whole document is loaded into memory first; without a root element nothing is
        /// written.
        /// </summary>
        public static void ToJson(XmlReader reader, IJsonWriter writer)
        {
            var root = XDocument.Load(reader).Root;

            if (root == null) 
                return;

            Write(root, writer);
        }

        static void Write(XElement element, IJsonWriter writer)
        {
            var attributes = element.Attributes();

            // DisplayName and Class are matched on local name alone, so x:Class in the XAML
            // namespace is found here.
            var displayName = attributes.Where(attr => attr.Name.LocalName == "DisplayName")
                                        .Select(attr => attr.Value)
                                        .FirstOrDefault();

            var identifier = attributes.Where(attr => attr.Name.LocalName == "Class")
                                       .Select(attr => attr.Value)
                                       .FirstOrDefault();

            var type = element.Name.LocalName;

            // Without a Class attribute the element's own name (for example "Sequence") serves as
            // the identifier. Otherwise only the last dotted segment is kept, so "A.B.MainFlow"
            // gives "MainFlow".
            if (identifier == null)
            {
                identifier = type;
            }
            else
            {
                var i = identifier.LastIndexOf(".", StringComparison.Ordinal);

                if (i >= 0) 
                    identifier = identifier.Substring(i + 1);
            }

            //
            // Exclude some attributes from output.
            //

            var propertyPrefix          = type + ".";
            // Property elements are recognised by either prefix. A root "Activity" with class
            // "A.Main" accepts both "Activity.Variables" and "Main.Variables".
            var alternatePropertyPrefix = identifier + ".";

            writer.WriteObjectStart();

            writer.WritePropertyName("type");
            writer.Write(type);

            var ns = element.Name.NamespaceName;

            // Only CLR namespaces are reported, e.g. "clr-namespace:A.B;assembly=C" gives
            // "A.B;assembly=C"; standard XAML namespaces produce no "namespace" property.
            if (ns.StartsWith("clr-namespace:"))
            {
                ns = ns.Substring("clr-namespace:".Length);
                writer.WritePropertyName("namespace");
                writer.Write(ns);
            }

            if (displayName != null)
            {
                writer.WritePropertyName("displayName");
                writer.Write(displayName);
            }

            // The identifier is always set by this point, so "name" is always written.
            if (identifier != null)
            {
                writer.WritePropertyName("name");
                writer.Write(identifier);
            }

            // Where is lazy, so Any and the loop below each re-run the filter.
            attributes = attributes.Where(IncludeInOutput);

            // For example "Sequence.Activities" becomes "Activities"; names without either prefix
            // are returned unchanged.
            Func<string, string> stripPrefix = s =>
            {
                if (s == null) return null;
                return s.StartsWith(propertyPrefix)         ? s.Substring(propertyPrefix.Length) : 
                       s.StartsWith(alternatePropertyPrefix) ? s.Substring(alternatePropertyPrefix.Length) : s;
            };

            var optionElements = element.Elements().Where(n => (n.Name.LocalName.StartsWith(propertyPrefix) || n.Name.LocalName.StartsWith(alternatePropertyPrefix)) && IncludeInOutput(n));

            // Once either exists, the "arguments" and "options" objects are both written and may
            // be empty.
            if (attributes.Any() || optionElements.Any())
            {
                writer.WritePropertyName("arguments");
                writer.WriteObjectStart();

                foreach (var attr in attributes)
                {
                    var key = stripPrefix(attr.Name.LocalName);
                    writer.WritePropertyName(key);
                    WriteValue(attr, writer);
                }

                writer.WriteObjectEnd();

                // The Variables property element is written as its own "variables" object and
                // skipped again in the "options" loop.
                var variables = optionElements.FirstOrDefault(n => stripPrefix(n.Name.LocalName) == "Variables");

                if (variables != null)
                {
                    writer.WritePropertyName("variables");
                    writer.WriteObjectStart();

                    // Only direct Variable children in the same namespace as the Variables element
                    // are read. Each variable's value comes from Value, then Default, and is
                    // otherwise null; "{x:Null}" counts as absent.
                    foreach (var elt in variables.Elements(variables.Name.Namespace + "Variable"))
                    {
                        var nameAttr      = elt.Attribute("Name");
                        var valueAttr     = elt.Attribute("Value");
                        var defaultAttr   = elt.Attribute("Default");
                        
                        Assumes.NotNull(nameAttr);

                        // The Name attribute is dereferenced here after the Assumes.NotNull check.
                        var key = nameAttr.Value;
                        writer.WritePropertyName(key);

                        if (valueAttr != null && valueAttr.Value != "{x:Null}")
                            writer.Write(Decode(valueAttr.Value));
                        else if (defaultAttr != null && defaultAttr.Value != "{x:Null}")
                            writer.Write(Decode(defaultAttr.Value));
                        else
                            writer.WriteNull();
                    }

                    writer.WriteObjectEnd();
                }

                writer.WritePropertyName("options");
                writer.WriteObjectStart();

                foreach (var node in optionElements)
                {
                    var key = stripPrefix(node.Name.LocalName);
                    if (key == "Variables") continue;
                    writer.WritePropertyName(key);
                    WriteValue(node, writer);
                }

                writer.WriteObjectEnd();
            }

            var elementNodes = element.Elements();

            // "children" is written whenever any child element exists, so it can be an empty array
            // if every child is excluded or is a property element.
            if (elementNodes.Any())
            {
                writer.WritePropertyName("children");
                writer.WriteArrayStart();

                foreach (var node in elementNodes)
                {
                    if (!IncludeInOutput(node)) 
                        continue;

                    if (node.Name.LocalName.StartsWith(propertyPrefix)) 
                        continue;

                    if (node.Name.LocalName.StartsWith(alternatePropertyPrefix)) 
                        continue;

                    Write(node, writer);
                }

                writer.WriteArrayEnd();
            }

            writer.WriteObjectEnd();
        }

        static void WriteValue(XAttribute node, IJsonWriter writer)
        {
            var value = node.Value;

            // "{x:Null}" is the XAML null markup and becomes a JSON null; any other text is
            // decoded.
            if (value == "{x:Null}")
            {
                writer.WriteNull();
            }
            else
            {
                writer.Write(Decode(value));                    
            }
        }

        static void WriteValue(XElement node, IJsonWriter writer)
        {
            // Only the first child element is used, because the break after the switch leaves the
            // loop. InArgument and Literal recurse to their own first child or text; any other
            // element type is written as a full nested object.
            if (node.HasElements)
            {
                foreach (var worksflowNode in node.Elements())
                {
                    switch (worksflowNode.Name.LocalName)
                    {
                        case "OutArgument":
                            var value = worksflowNode.Value;

                            if (value == "{x:Null}")
                            {
                                writer.WriteNull();
                            }
                            else
                            {
                                // OutArgument expressions are decoded without the "javascript:"
                                // prefix, so "[result]" becomes "result".
                                writer.Write(Decode(value, false));
                            }

                            break;
                        case "InArgument":
                            WriteValue(worksflowNode, writer);
                            break;
                        case "Literal":
                            WriteValue(worksflowNode, writer);
                            break;
                        default:
                            Write(worksflowNode, writer);
                            break;
                    }

                    break;
                }
            }
            else
            {
                // Leaf elements use their text content, handled the same way as attribute values.
                var value = node.Value;
                
                if (value == "{x:Null}")
                {
                    writer.WriteNull();
                }
                else
                {
                    writer.Write(Decode(value));
                }
            }
        }

        static bool IncludeInOutput(XAttribute node)
        {
            var name = node.Name;

            if (_excludedNamespaces.Contains(name.NamespaceName))
                return false;

            if (_excludedAttributeNames.Contains(name.LocalName))
                return false;

            return true;
        }

        static bool IncludeInOutput(XElement node)
        {
            var name = node.Name;

            // Elements are checked against the namespace set and the element-name set; the
            // attribute-name set does not apply to them.
            if (_excludedNamespaces.Contains(name.NamespaceName))
                return false;

            if (_excludedElementNames.Contains(name.LocalName))
                return false;

            return true;
        }

        static string Decode(string value, bool autoAddScript = true)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;

            // "{}" is the XAML escape that keeps a leading brace from being read as markup.
            if (value.StartsWith("{}"))
                value = value.Substring(2);

            // A bracketed value is an expression. For example, "[x + 1]" becomes "javascript:x +
            // 1" when autoAddScript is set. A quoted "[\"javascript:f()\"]" loses its brackets and
            // quotes and is returned as "javascript:f()" with no second prefix.
            if (value.StartsWith("[") && value.EndsWith("]"))
            {
                value = value.Substring(1, value.Length - 2);

                if (value.StartsWith("\"javascript:") && value.EndsWith("\""))
                    value = value.Substring(1, value.Length - 2);

                if (autoAddScript && !value.StartsWith("javascript:"))
                    return "javascript:" + VisualBasicToJavascript(value);
            }

            return VisualBasicToJavascript(value);
        }

        static string VisualBasicToJavascript(string value)
        {
            // A doubled quote inside a VB string literal becomes a backslash-escaped quote for
            // JavaScript.
            value = value.Replace("\"\"", "\\\"");

            if (value.StartsWith("%["))
                value = value.Remove(0, 1);

            // Only a leading "Not " is rewritten, so "Not a <> b" becomes "!a != b" after the
            // replacement below.
            if (value.StartsWith("Not "))
                value = "!" + value.Substring(4);

            // These are exact matches on the whole value, so "True" inside a longer expression
            // stays unchanged.
            if (value == "String.Empty")
                return string.Empty;

            if (value == "False")
                return "false";

            if (value == "True")
                return "true";

            value = value.Replace("<>", "!=");

            return value;
        }
    }
}
