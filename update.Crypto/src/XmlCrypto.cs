/*
 * Encrypts or decrypts each XML file that Tools.GetInputFiles returns for the options, one file at
 * a time, and saves each result to the path MakeOutputFileName picks. With an XPath, Encrypt
 * passes the matched elements to an element command; without one, it passes the whole document to
 * a document command. Decrypt always passes the whole document. A failing file is logged and
 * collected while the loop moves on; after the loop, one failure is rethrown as is and several are
 * wrapped in an AggregateException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using update.Lib.Cryptography;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Crypto
{
    static class XmlCrypto
    {
        /// <summary>
        /// Encrypt the XML.
        /// </summary>
        /// <param name="options"> </param>
        public static void Encrypt(CryptoCommandLineOptions options)
        {
            List<Exception> exceptions = new List<Exception>();
            foreach (string fileName in Tools.GetInputFiles(options, "*.xml"))
            {
                string fileTitle = Path.GetFileName(fileName);
                string description = string.Format(CultureInfo.InvariantCulture, "Encrypting XML document '{0}'", fileTitle);
                Log.Current.Info(LogFacilities.Default, description);

                try
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities that the
                    // file refers to.
                    document.XmlResolver = null;
                    document.Load(fileName);

                    if (!String.IsNullOrEmpty(options.XPath))
                    {
                        // Find the set of elements to encrypt by an XPath expression.
                        IList<XmlElement> foundElements = null;
                        XmlNodeList elements = document.SelectNodes(options.XPath);
                        if ((elements != null))
                        {
                            // Cast throws InvalidCastException when the XPath also selects
                            // attributes or text nodes, and the catch below records that as this
                            // file's failure.
                            foundElements = elements.Cast<XmlElement>().ToList();

                            // Check if we found anything.
                            if (foundElements.Count <= 0)
                            {
                                description = string.Format(
                                    CultureInfo.InvariantCulture,
                                    "No nodes matching '{0}' were found in XML document '{1}'",
                                    options.XPath,
                                    fileTitle);

                                // Zero matches skips only this file; the remaining files are still
                                // processed.
                                Log.Current.Warning(LogFacilities.Default, description);
                                continue;
                            }
                        }

                        // Encrypt the XML.
                        var command = new EncryptXmlCommand
                                      {
                                          KeyName = options.KeyName,
                                          Elements = foundElements,
                                          KeyId = options.KeyId
                                      };

                        command.Execute();
                    }
                    else
                    {
                        var command = new EncryptXmlDocumentCommand
                                      {
                                          KeyName = options.KeyName,
                                          KeyId = options.KeyId,
                                          Document = document
                                      };

                        command.Execute();

                        // Logs only when the command reports a key name other than the one
                        // requested. For example, if options.KeyName is null and the command
                        // reports a key K, CompareOrdinal(null, "K") is non-zero.
                        if ((command.KeyName != null) && (String.CompareOrdinal(options.KeyName, command.KeyName) != 0))
                        {
                            Log.Current.Debug(LogFacilities.Default, string.Format(
                                CultureInfo.InvariantCulture, "Used key '{0}' for encryption.", command.KeyName));
                        }
                    }

                    // Save encrypted XML
                    string outputFileName = MakeOutputFileName(options, fileName);
                    // Reached only after the command ran without throwing, so a failed or skipped
                    // file writes no output. An empty Output overwrites the input file.
                    document.Save(outputFileName);
                }
                catch (Exception ex)
                {
                    Log.Current.Error(LogFacilities.Default, String.Format(
                        CultureInfo.InvariantCulture, "Failed to encrypt XML document '{0}'", fileTitle), ex);

                    // For an exception that IsCorruptingState flags, the loop stops and the
                    // exception propagates at once, leaving the remaining files unprocessed and
                    // dropping the failures collected so far.
                    if (ex.IsCorruptingState())
                    {
                        throw;
                    }

                    exceptions.Add(ex);
                }
            }

            // A single failure is thrown as itself rather than in a one-item AggregateException.
            // An empty list, where each file succeeded or was skipped, falls through and the
            // method returns.
            if (exceptions.Count == 1)
            {
                throw exceptions[0];
            }

            if (exceptions.Count > 1)
            {
                throw new AggregateException(exceptions);
            }
        }

        /// <summary>
        /// Decrypt the XML.
        /// </summary>
        /// <param name="options"> </param>
        public static void Decrypt(CryptoCommandLineOptions options)
        {
            var exceptions = new List<Exception>();
            foreach (string fileName in Tools.GetInputFiles(options, "*.xml"))
            {
                string fileTitle = Path.GetFileName(fileName);
                string description = string.Format(CultureInfo.InvariantCulture, "Decrypting XML document '{0}'", fileTitle);
                Log.Current.Info(LogFacilities.Default, description);

                try
                {
                    var document = new XmlDocument();
                    document.XmlResolver = null;
                    document.Load(fileName);

                    // Unlike Encrypt, no KeyId or XPath is used, and the whole document goes to
                    // the command.
                    var command = new DecryptXmlCommand {KeyName = options.KeyName, Document = document};

                    command.Execute();

                    if ((command.KeyName != null) && (String.CompareOrdinal(options.KeyName, command.KeyName) != 0))
                    {
                        Log.Current.Debug(LogFacilities.Default, string.Format(
                            CultureInfo.InvariantCulture, "Used key '{0}' for decryption.", command.KeyName));
                    }

                    string outputFileName = MakeOutputFileName(options, fileName);
                    document.Save(outputFileName);
                }
                catch (Exception ex)
                {
                    Log.Current.Error(LogFacilities.Default, string.Format(
                        CultureInfo.InvariantCulture, "Failed to decrypt XML document '{0}'", fileTitle), ex);

                    if (ex.IsCorruptingState())
                    {
                        throw;
                    }

                    exceptions.Add(ex);
                }
            }

            if (exceptions.Count == 1)
            {
                throw exceptions[0];
            }

            if (exceptions.Count > 1)
            {
                throw new AggregateException(exceptions);
            }
        }

        /// <summary>
        /// An existing directory receives a file of the same name; an empty value means overwriting
        /// the input; with several inputs any other value is created as that directory, and with
        /// one input it is used as the file path.
        /// </summary>
        static string MakeOutputFileName(CryptoCommandLineOptions options, string fileName)
        {
            // For input C:\in\a.xml: Output "out" with three inputs gives out\a.xml; an empty
            // Output gives C:\in\a.xml; Output "b.xml" with one input and no such folder gives
            // b.xml.
            string outputPath = options.Output;

            // GetInputFiles is called again on every call to count the inputs, so the
            // directory-or-file choice is re-made for each file.
            if (!string.IsNullOrEmpty(outputPath) && (Directory.Exists(outputPath) || Tools.GetInputFiles(options, "*.xml").Count > 1))
            {
                // CreateDirectory does nothing when the folder already exists, so it serves both
                // halves of the condition.
                Directory.CreateDirectory(outputPath);
                // GetFileName returns null only for a null path, so the fallback name applies only
                // then.
                return Path.Combine(outputPath, Path.GetFileName(fileName) ?? "decrypted.xml");
            }

            if (string.IsNullOrEmpty(outputPath))
            {
                return fileName;
            }

            return outputPath;
        }
    }
}
