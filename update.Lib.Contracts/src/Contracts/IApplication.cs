namespace update.Lib.Contracts {
    /// <summary>
    /// Describes an application component; one instance per application type lives in the root container.
    /// </summary>
    public interface IApplication : IComponent {
    }
}
