/*
 * Settings plug-in: creates an editor, then applies an edited view model.
 */
namespace update.Launcher.Contracts.Configuration
{
    public interface ISettingsPlugIn
    {
        SettingsEditor CreateEditor();

        bool Apply(object viewModel);
    }
}
