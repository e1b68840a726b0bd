using System.Reflection;

namespace update.Lib.Tools
{
    /// <summary>
    /// Names the assemblies of a desktop program, such as its main (launcher) assembly whose
    /// resources hold the language texts.
    /// </summary>
    public abstract class AssemblyToolsBase
    {
        public abstract Assembly LauncherAssembly { get; }
    }
}
