/*
 * Names the settings that IDesignerApplicationSettings.TryGetValue looks up. No values are
 * assigned, so each member's number is its position counted from zero, and inserting a member
 * shifts the numbers of all members after it.
 */
namespace update.Configuration.Designer
{
    public enum SettingName
    {
        EnableAnonymousAccess,
        EnableSingleSignIn,
        EnableVerticalBase,
        AdminLevel,
        SuperUserCanAdministrateAuthentication,
        OverrideReadOnly,
        EnablePackages,
        EnableAnalytics,
        DesignerMode,
        FixedVertical,
        FixedConfigId,
        ConfigMode,
        FixedApplicationName,
        DefaultApplicationName,
        StartPage,
        LoginPage,
        Title,
        AuthorizationUrl,
        EnableInteractiveLogins,
        WebUrl,
        ConfigurationOverviewMaxUnitsToDisplay
    }
}
