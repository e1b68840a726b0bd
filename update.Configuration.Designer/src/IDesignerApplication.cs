/*
 * Extends the base application contract with designer settings and an IsGodMode check.
 */
namespace update.Configuration.Designer
{
    using update.Lib.Contracts;

    public interface IDesignerApplication
        : IApplication
    {
        IDesignerApplicationSettings Settings { get; }

        bool IsGodMode();
    }
}
