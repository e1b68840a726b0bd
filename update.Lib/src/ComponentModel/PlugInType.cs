/*
 * Describes one configured plug-in: how its type and assembly are named, whether it must load, and
 * its instance once created.
 */
namespace update.Lib.ComponentModel
{
  using System;
  using System.Reflection;
  using System.Xml.XPath;
  using Contracts.Hosting;

  /// <summary>
  /// One &lt;PlugIn type="..." assembly="..." required="..."/&gt; entry of the settings.
  /// </summary>
  public class PlugInType
  {
    public Type Type { get; set; }

    public string TypeString { get; set; }

    public Assembly Assembly { get; set; }

    public XPathNavigator XmlSettings { get; set; }

    public bool IsRequired { get; set; }

    public IPlugIn Instance { get; set; }

    public override string ToString()
    {
      // Falls back from the type text to the assembly's short name, then the instance's type name,
      // then the default text.
      return TypeString ?? (Assembly != null ? Assembly.GetName().Name : Instance != null ? Instance.GetType().FullName : base.ToString());
    }
  }
}
