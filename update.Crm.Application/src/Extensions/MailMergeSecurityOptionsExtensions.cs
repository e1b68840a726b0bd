/*
 * Parses mail merge security settings from XML: signature lines with their properties, an
 * encryption method and an information rights management flag. LoadXml parses a string and passes
 * its root element to Load. Load replaces SignatureLines only when a Sign element exists. It sets
 * Encryption on every call, to null when there is no Encrypt element. It touches
 * UseInformationRightsManagement only when that element exists, so otherwise the previous value
 * stays.
 */
using update.Crm.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace update.Crm.Extensions
{
    internal static class MailMergeSecurityOptionsExtensions
    {
        public static void Load(this MailMergeSecurityOptions securityOptions, XmlNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            // Add sign packages.
            var signNode = node.SelectSingleNode("Sign");
            if (signNode != null)
            {
                var signNodeList = signNode.SelectNodes("SignatureLine");
                if (signNodeList != null)
                {
                    // A Sign element without SignatureLine children still replaces SignatureLines,
                    // with an empty list.
                    var list = new List<MailMergeSignatureLine>();
                    foreach (XmlNode signatureLineNode in signNodeList)
                    {
                        var newSignatureLine = new MailMergeSignatureLine
                        {
                            Name = signatureLineNode.RequireAttributeValue("name"),
                        };

                        var propList = signatureLineNode.SelectNodes("Property");
                        if (propList != null)
                        {
                            // Each signature line gets a newly created Properties collection
                            // before its Property elements are added.
                            newSignatureLine.Properties = new Collection<MailMergeSignatureLineProperty>();

                            foreach (XmlNode propNode in propList)
                            {
                                var newProp = new MailMergeSignatureLineProperty
                                {
                                    Name = propNode.RequireAttributeValue("name"),
                                };

                                // Value stays unset for an empty Property element. When the
                                // element has children, InnerText joins the text of all its
                                // descendants.
                                if (propNode.HasChildNodes)
                                    newProp.Value = propNode.InnerText;

                                // The relation, table caption and field id attributes are each
                                // optional and left null when absent.
                                newProp.RelationName = propNode.GetAttributeValue("relationName", null);
                                newProp.TableCaptionName = propNode.GetAttributeValue("tableCaptionName", null);
                                newProp.FieldId = propNode.GetAttributeValue("fieldId", null);

                                newSignatureLine.Properties.Add(newProp);
                            }
                        }
                        list.Add(newSignatureLine);
                    }
                    securityOptions.SignatureLines = list;
                }
            }

            // Add encryption.
            var encryptNode = node.SelectSingleNode("Encrypt");
            if (encryptNode != null)
            {
                // Only the method attribute is read. An Encrypt element without it still creates
                // encryption options, with a null Method.
                var newEnnc = new MailMergeEncryptionOptions
                {
                    Method = encryptNode.GetAttributeValue("method", null),
                };

                securityOptions.Encryption = newEnnc;
            }
            else
            {
                securityOptions.Encryption = null;
            }
            //
            // Add RMS
            //
            var useRmsNode = node.SelectSingleNode("UseInformationRightsManagement");
            if (useRmsNode == null)
                return;
            // Any text other than "False", in any casing, turns the flag on. For example, "false"
            // gives false, while "0" or an empty element give true.
            securityOptions.UseInformationRightsManagement = !String.Equals(useRmsNode.InnerText,
                Boolean.FalseString, StringComparison.InvariantCultureIgnoreCase);
        }

        public static void LoadXml(this MailMergeSecurityOptions securityOptions, string xml)
        {
            // A null XmlResolver keeps the parser from fetching external entities or DTDs
            // referenced by the XML.
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xml);
            securityOptions.Load(doc.DocumentElement);
        }
    }
}
