/*
 * Pairs a title with untyped view and view-model objects for a settings page.
 */
namespace update.Launcher.Contracts.Configuration
{
    public class SettingsEditor
    {
        public string Title { get; set; }

        public object ViewModel { get; set; }

        public object View { get; set; }
    }
}
