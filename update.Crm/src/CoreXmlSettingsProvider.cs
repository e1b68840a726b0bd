/*
 * Answers read-only settings lookups from an XML tree given at construction. Each value is
 * addressed by a path of application, section and key element names under the document element.
 * CreateXpath lowercases and encodes those names as XML local names, so lookups only match
 * elements stored in that form. A string lookup with a null key returns the names of the section's
 * child elements instead of a value, and writes always throw NotSupportedException.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Xml;

using update.Crm.Core.Contracts;
using update.Lib.Logging;
using update.Lib.Xml;

#endregion

namespace update.Crm {
  internal sealed class CoreXmlSettingsProvider : ISettingsProvider {
    private readonly XmlDocument _settingsDocument;

    /// <summary>
    /// Builds the document once from the given node; every later lookup selects from its
    /// DocumentElement.
    /// </summary>
    public CoreXmlSettingsProvider(XmlNode settingsNode) {
      _settingsDocument = XmlDomExtensions.CreateDocumentFromNode(settingsNode);
    }

    #region ISettingsProvider Members

    int ISettingsProvider.GetInt(string applicationName, string section, string key, int defaultValue) {
      var xpath = CreateXpath(applicationName, section, key);
      // The default is turned into XML integer text, so whatever text comes back goes through the
      // same XmlConvert.ToInt32 parse, and text that is not a valid integer makes that parse
      // throw.
      var value = _settingsDocument.DocumentElement.GetElementText(xpath, XmlConvert.ToString(defaultValue));
      
      // The IsLogged check keeps the string formatting from running unless Development-level
      // logging is on.
      if (Log.Current.IsLogged(LogFacilities.Default, LogLevel.Development))
        Log.Current.Info(LogFacilities.Default,
          string.Format(NumberFormatInfo.InvariantInfo, "Retrieved settings integer value '{0}' from '{1}'.",
            value, xpath));

      return XmlConvert.ToInt32(value);
    }

    string ISettingsProvider.GetString(string applicationName, string section, string key, string defaultValue) {
      // A null key switches to enumeration and returns the section's element names rather than one
      // value.
      if (key == null)
        return EnumerateKeys(applicationName, section);

      var xpath = CreateXpath(applicationName, section, key);
      var value = _settingsDocument.DocumentElement.GetElementText(xpath, defaultValue);

      if (Log.Current.IsLogged(LogFacilities.Default, LogLevel.Development))
        Log.Current.Info(LogFacilities.Default,
          string.Format(NumberFormatInfo.InvariantInfo, "Retrieved settings string value '{0}' from '{1}'.",
            value, xpath));

      return value;
    }

    /// <summary>
    /// Throws a <see cref="NotSupportedException"/> as modifying the settings is 
    /// not supported by this settings provider.
    /// </summary>
    /// <param name="applicationName">
    /// The application name to set <paramref name="section"/> and <paramref name="key"/> for.
    /// </param>
    /// <param name="section">
    /// The section to set <paramref name="key"/> for.
    /// </param>
    /// <param name="key">
    /// The setting key that should be set with <paramref name="value"/>.
    /// </param>
    /// <param name="value">
    /// The new setting value.
    /// </param>
    /// <exception cref="NotSupportedException">
    /// This setting provider doesn't support writing / setting settings.
    /// </exception>
    void ISettingsProvider.SetString(string applicationName, string section, string key, string value) {
      throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
          "Modifying the settings is not supported by this settings provider. "
          + "(Attempted to set '{0}/{1} = '{2}' in '{3}')"
        , section, key, value, applicationName));
    }

    bool ISettingsProvider.Exists(string applicationName) {
      // This path is only the encoded, lowercased application name, so it tests for that element
      // directly under the document element; a document with no root element reports false.
      var xpath = CreateXpath(applicationName);
      if (_settingsDocument.DocumentElement == null)
        return false;

      var node = _settingsDocument.DocumentElement.SelectSingleNode(xpath);
      return node != null;
    }

    #endregion

    /// <summary>
    /// Joins the local name of each element child of the section, each followed by a NUL character,
    /// and skips non-element nodes. For example, children host and port give host, NUL, port, NUL,
    /// NUL, where the extra NUL closes the list. A missing section or one with no children gives an
    /// empty string.
    /// </summary>
    private string EnumerateKeys(string applicationName, string section) {
      var xpath = CreateXpath(applicationName, section, null);
      var setting = new StringBuilder();
      if (_settingsDocument.DocumentElement != null) {
        var nodeList = _settingsDocument.DocumentElement.SelectNodes(xpath);
        if (nodeList != null) {
          foreach (XmlNode node in nodeList) {
            if (node.NodeType == XmlNodeType.Element) {
              setting.Append(node.LocalName);
              setting.Append('\0');
            }
          }
        }
      }

      if (setting.Length > 0)
        setting.Append('\0');

      return setting.ToString();
    }

    /// <summary>
    /// Application and section are lowercased before encoding but the key after it, and a null key
    /// turns the last step into * to select every child. For example, MyApp, Mail, Host gives
    /// myapp/mail/host.
    /// </summary>
    private static string CreateXpath(string applicationName, string section, string key) {
      if (key == null)
        return string.Format(CultureInfo.InvariantCulture,
          "{0}/{1}/*",
          XmlConvert.EncodeLocalName(applicationName.ToLower(CultureInfo.CurrentCulture)),
          XmlConvert.EncodeLocalName(section.ToLower(CultureInfo.CurrentCulture)));
      else
        return string.Format(CultureInfo.InvariantCulture,
          "{0}/{1}/{2}",
          XmlConvert.EncodeLocalName(applicationName.ToLower(CultureInfo.CurrentCulture)),
          XmlConvert.EncodeLocalName(section.ToLower(CultureInfo.CurrentCulture)),
          XmlConvert.EncodeLocalName(key).ToLower(CultureInfo.CurrentCulture));
    }

    private static string CreateXpath(string applicationName) {
      return XmlConvert.EncodeLocalName(applicationName.ToLower(CultureInfo.CurrentCulture));
    }
  }
}
