namespace update.Configuration
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Linq;
  using update.Configuration.Contracts;
  using update.Lib.Extensions;

  /// <summary>
  /// Represents helpers for creation and analysis of configuration URIs. The scheme of 
  /// URIs also conforms the Internet Explorer internals accessing URIs of the following structure:
  /// 
  /// scheme://password;username@host:port/path?query#fragment
  /// 
  /// </summary>
  public static class UriTools
  {
    /// <summary>
    /// Checks whether a string is a well-formed URI.
    /// </summary>
    /// <param name="uri">The URI string.</param>
    /// <returns>Return true if the URI is well-formed; otherwise false.</returns>
    public static bool IsUri(string uri)
    {
      return update.Lib.UriTools.IsUri(uri);
    }

    /// <summary>
    /// Checks whether a defined URI is a configuration URI with the scheme name <b>update</b> 
    /// and a host name of <b>configuration</b>.
    /// </summary>
    /// <param name="uri">The URI.</param>
    /// <returns>Returns true if the URI is well-formed; otherwise false.</returns>
    public static bool IsConfigurationUri(Uri uri)
    {
      // Only the host is checked; the scheme is not compared.
      return uri != null && uri.Host == "configuration";
    }

    /// <summary>
    /// Creates an absolute unit Uri out of a unit type, scope, name and optionally subname.
    /// </summary>
    /// <param name="unitType">The unit type.</param>
    /// <param name="scope">The lookup scope.</param>
    /// <param name="unitName">The unit name.</param>
    /// <param name="unitSubName">The unit sub name.</param>
    /// <returns>An absolute URI.</returns>
    /// <seealso cref="Format(ConfigurationUnitUriSegments)"/>
    public static Uri CreateUri(UnitType unitType, UnitLookupScope scope, string unitName, string unitSubName = null)
    {
      var uri = new ConfigurationUnitUriSegments
                  {
                    UnitType = unitType,
                    Scope = scope,
                    UnitName = unitName,
                    UnitSubName = unitSubName
                  };

      return uri.ToUri();
    }

    /// <summary>
    /// Formats a string collection as well-formed configuration URI by escaping the segments and 
    /// composing the host, path components.
    /// </summary>
    /// <param name="segments">Array with segments composing the path below the common configuration host name.</param>
    /// <returns>The well-formed configuration URI.</returns>
    /// <remarks>
    /// <para>
    /// Use this method only if the structure of the URI and segment concept is known. Otherwise use
    /// <see cref="CreateUri"/> for unit related URIs or <see cref="Format(ConfigurationUnitUriSegments)"/> 
    /// with an constructed <see cref="ConfigurationUnitUriSegments"/> instance to compose a well-formed URI.
    /// </para>
    /// </remarks>
    public static string Format(params string[] segments)
    {
      // Each segment is escaped, so a "/" inside a name does not split the path. A null segment
      // makes EscapeDataString throw.
      var path = String.Join("/", segments.Select(s => Uri.EscapeDataString(s)));
      return String.Format(CultureInfo.InvariantCulture, "update://configuration/{0}", path);
    }

    /// <summary>
    /// Formats a <see cref="ConfigurationUnitUriSegments"/> as well-formed URI.
    /// </summary>
    /// <param name="uri">The <see cref="ConfigurationUnitUriSegments"/> to format.</param>
    /// <returns>The well-formed URI string.</returns>
    public static string Format(ConfigurationUnitUriSegments uri)
    {
      var type = uri.UnitType.ToString().ToLower(CultureInfo.CurrentCulture);
      var scope = uri.Scope.ToString().ToLower(CultureInfo.CurrentCulture);
      // A null sub name leaves out the fifth segment. An empty sub name still adds a trailing "/".
      return uri.UnitSubName == null
        ? Format("units", type, scope, uri.UnitName)
        : Format("units", type, scope, uri.UnitName, uri.UnitSubName);
    }

    /// <summary>
    /// Parses a unit URI.
    /// </summary>
    /// <param name="uri">The URI.</param>
    public static ConfigurationUnitUriSegments ParseUnitUri(Uri uri)
    {
      // A null uri throws NullReferenceException here.
      if (!uri.IsAbsoluteUri)
      {
        throw new NotSupportedException("Relative URLs are not supported.");
      }
    
      var segments = uri.GetPathSegments().ToArray();

      // At least four segments are needed: "units", type, scope and name. Any segment after the
      // fifth is ignored.
      if (segments.Length < 4)
      {
        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Failed to parse configuration unit URI! URI '{0}' has not a valid path.", uri.OriginalString), "uri");
      }
      
      if (segments[0] != "units")
      {
        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Failed to parse configuration unit URI! URI '{0}' is missing the required segment 'units' in its path.", uri.OriginalString), "uri");
      }
      
      UnitType type;
      // Case-insensitive, and numeric strings are accepted by Enum.TryParse as well.
      if (!Enum.TryParse(segments[1], true, out type))
      {
        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Failed to parse configuration unit URI! URI '{0}' contains an unsupported unit type '{1}'.", uri.OriginalString, segments[1]), "uri");
      }

      UnitLookupScope scope;
      if (!Enum.TryParse(segments[2], true, out scope))
      {
        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Failed to parse configuration unit URI! URI '{0}' contains an unsupported unit lookup scope '{1}'.", uri.OriginalString, segments[2]), "uri");
      }

      var name = segments[3];
      var subName = segments.Length > 4 ? segments[4] : null;

      return new ConfigurationUnitUriSegments
               {
                 UnitType = type,
                 Scope = scope,
                 UnitName = name,
                 UnitSubName = subName
               };
    }
  }
}
