/*
 * Represents a signed-in designer user as both principal and identity, so Identity returns the
 * object itself and always reports that it is authenticated. A role of the form Config/{id} is
 * first limited by the user's configuration mode relative to ConfigId. Only then does the role
 * check go to the access control list of the user's group, and a missing list means denial.
 */
using System;
using System.Security.Principal;

using update.Configuration.Designer.Lib;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;

namespace update.Configuration.Designer
{
  public sealed class DesignerUser : IPrincipal, IIdentity
  {
    public int Id { get; set; }
    public string Name { get; set; }
    public int VerticalId { get; set; }
    public int ConfigId { get; set; }
    public DesignerConfigMode ConfigMode { get; set; }
    public string UserGroup { get; set; }
    public string DisplayName
    {
      get { return Login.ToDisplayUserName(Name); }
    }

    /// <summary>
    /// The three aliases are compared case-insensitively. Anything else is parsed as an enum name
    /// ignoring case, and empty or unparseable text gives None. For example, "children" becomes
    /// DescendantConfigurations.
    /// </summary>
    internal static DesignerConfigMode ToDesignerConfigMode(string value)
    {
      if (string.IsNullOrEmpty(value))
      {
        return DesignerConfigMode.None;
      }
      if (string.Compare(value, "Current", StringComparison.OrdinalIgnoreCase) == 0)
      {
        return DesignerConfigMode.ThisConfigurationOnly;
      }
      if (string.Compare(value, "Children", StringComparison.OrdinalIgnoreCase) == 0)
      {
        return DesignerConfigMode.DescendantConfigurations;
      }
      if (string.Compare(value, "CurrentWithChildren", StringComparison.OrdinalIgnoreCase) == 0)
      {
        return DesignerConfigMode.ThisOrDescendantConfigurations;
      }
      DesignerConfigMode local;
      if (!Enum.TryParse(value, true, out local))
      {
        return DesignerConfigMode.None;
      }
      return local;
    }

    public bool IsInRole(string role)
    {
      // Parent configuration's roles in Portal are always granted for child configurations,
      // that is why the first check of Config/{Id} checks the owning access rights only
      // because it's wrong to translate it into DesignerConfigMode.DescendantConfigurations.
      if (string.IsNullOrEmpty(role))
      {
        // An empty role demands nothing and is granted.
        return true;
      }
      if (role.StartsWith("Config/", StringComparison.CurrentCulture) && !IsAllowedToAccess(role))
      {
        return false;
      }
      var acl = UserGroups.GetAccessControlListOrDefault(UserGroup);
      if (acl == null)
      {
        return false;
      }
      return acl.Match(role) == AccessControlMatch.Allow;
    }

    private bool IsAllowedToAccess(string role)
    {
      // Takes the segment after the first slash, so "Config/12" yields 12. A non-numeric segment
      // makes int.Parse throw.
      var id = int.Parse(role.Split(new[] { '/' })[1], System.Globalization.CultureInfo.CurrentCulture);
      return IsAllowedToAccess(id);
    }

    public bool IsAllowedToAccess(int configId)
    {
      // A negative ConfigId places no limit on which configurations are allowed.
      if (ConfigId < 0)
      {
        return true;
      }
      switch (ConfigMode)
      {
        case DesignerConfigMode.None: return true;
        case DesignerConfigMode.ThisConfigurationOnly: return configId == ConfigId;
        // This mode excludes ConfigId itself; the next case adds it back.
        case DesignerConfigMode.DescendantConfigurations: return ConfigurationTools.IsDescendant(configId, ConfigId);
        case DesignerConfigMode.ThisOrDescendantConfigurations: return configId == ConfigId || ConfigurationTools.IsDescendant(configId, ConfigId);
        default: return false;
      }
    }

    public IIdentity Identity
    {
      get { return this; }
    }

    string IIdentity.Name
    {
      get { return Name; }
    }

    string IIdentity.AuthenticationType
    {
      get { return "CRM.designer"; }
    }

    bool IIdentity.IsAuthenticated
    {
      get { return true; }
    }
  }
}
