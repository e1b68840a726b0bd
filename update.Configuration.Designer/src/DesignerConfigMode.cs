/*
 * Names designer config modes. Current, Children and CurrentWithChildren reuse the values 1, 2 and
 * 3 of the first three names.
 */
namespace update.Configuration.Designer
{
    public enum DesignerConfigMode
    {
        None = 0,
        ThisConfigurationOnly = 1,
        DescendantConfigurations = 2,
        ThisOrDescendantConfigurations = 3,
        Current = 1,
        Children = 2,
        CurrentWithChildren = 3
    }
}
