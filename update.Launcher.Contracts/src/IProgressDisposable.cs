using System;

namespace update.Launcher.Contracts
{
    /// <summary>
    /// A progress channel that the receiver closes by disposing it when the work ends.
    /// </summary>
    public interface IProgressDisposable<in T> : IProgress<T>, IDisposable
    {
    }
}
