using System;

namespace update.Lib.Contracts.Events {
    /// <summary>
    /// Named events that components raise and observe without knowing each other.
    /// </summary>
    public interface IEventHub {
        void RaiseEvent<T>(string eventName, object sender, T args) where T : EventArgs;
        /// <summary>Gets the event if anyone observes it, else null.</summary>
        IEvent<T> TryGetEvent<T>(string eventName) where T : EventArgs;
        bool IsObserved(string eventName);
        void StartObserving<T>(string eventName, EventHandler<T> handler) where T : EventArgs;
        void StopObserving<T>(string eventName, EventHandler<T> handler) where T : EventArgs;
    }

    /// <summary>
    /// A named event of the event hub.
    /// </summary>
    public interface IEvent<T> where T : EventArgs {
        string Name { get; }
        void Raise(object sender, T args);
        void AddHandler(EventHandler<T> handler);
        void RemoveHandler(EventHandler<T> handler);
    }
}
