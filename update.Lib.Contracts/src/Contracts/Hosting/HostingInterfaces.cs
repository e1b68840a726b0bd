using System;
using System.Collections.Generic;
using System.Xml.XPath;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;

namespace update.Lib.Contracts.Hosting {
    /// <summary>
    /// The entry point of a plug-in assembly: the host calls Init with the root container and the
    /// plug-in's settings element, then Load, and disposes it at shutdown.
    /// </summary>
    public interface IPlugIn : IDisposable {
        void Init(IServiceContainer services, XPathNavigator settings);
        void Load();
    }

    /// <summary>
    /// The process host.
    /// </summary>
    public interface IHostingEnvironment : IDisposable {
        /// <summary>Gets the host name.</summary>
        string Name { get; }
        /// <summary>Gets a value indicating whether the host has started.</summary>
        bool IsInitialized { get; }
        /// <summary>Gets the loaded plug-ins.</summary>
        IEnumerable<IPlugIn> PlugIns { get; }
        /// <summary>Raised when the host has been disposed.</summary>
        event EventHandler Disposed;
    }

    /// <summary>
    /// Describes an object that asks for user authorization.
    /// </summary>
    public interface IRequestUserAuthorization {
        event EventHandler<RequestUserAuthorizationEventArgs> RequestUserAuthorization;
    }

    /// <summary>
    /// The life cycle state of a plug-in.
    /// </summary>
    public enum PlugInState {
        Created,
        Initialized,
        Loaded,
        Disposed
    }

    /// <summary>
    /// Marks a plug-in that is also loaded in the job executor process, optionally as another type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ExecutorPlugInAttribute : Attribute {
        public ExecutorPlugInAttribute() {
        }
        public ExecutorPlugInAttribute(Type replacement) {
            Replacement = replacement;
        }
        /// <summary>Gets the type loaded instead of the marked plug-in in the executor (null: the plug-in itself).</summary>
        public Type Replacement { get; private set; }
    }
}
