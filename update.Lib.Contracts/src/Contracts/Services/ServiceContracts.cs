using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Xml;

namespace update.Lib.Contracts.Services {
    /// <summary>
    /// Gives sections of the settings XML.
    /// </summary>
    public interface IXmlSettingsProvider {
        /// <summary>Gets the section at <paramref name="path"/> (e.g. "update.crm/Server/Jobs"), the root element for null; null when missing.</summary>
        XmlNode GetSection(string path = null);
    }

    /// <summary>
    /// Reads typed setting values of one schema.
    /// </summary>
    public interface ISettingsProvider {
        string Schema { get; }
        object GetValueAs(IServiceLocator services, string path, Type type);
    }

    /// <summary>
    /// Builds the message of an exception.
    /// </summary>
    public delegate string ExceptionMessageHandler(IErrorMessagesService service, Exception exception, IServiceLocator services);

    /// <summary>
    /// Translates error ids and exceptions to messages.
    /// </summary>
    public interface IErrorMessagesService {
        LanguageUid Language { get; set; }
        string Get(ErrorUid errorUid);
        string Get(ErrorUid errorUid, string defaultMessage);
        string Get(Exception ex);
        string Get(Exception ex, string defaultMessage);
        void Add(ErrorUid errorUid, string message);
        void Add(Type exceptionType, ExceptionMessageHandler handler);
        void Add(XmlNode node);
    }

    /// <summary>
    /// Gives the current user.
    /// </summary>
    public interface IPrincipalProvider {
        IPrincipal Principal { get; }
    }

    /// <summary>
    /// Gives the current language.
    /// </summary>
    public interface ILanguageUidProvider {
        LanguageUid Language { get; }
        event EventHandler LanguageChanged;
    }

    /// <summary>
    /// Knows which optional components are supported.
    /// </summary>
    public interface ISupportedComponentsService {
        bool IsKnown(string componentName);
        bool IsSupported(string componentName);
        void AddComponent(string componentName, bool isSupported);
        void AddComponent(string componentName, Func<IServiceLocator, bool> isSupported);
        void RemoveComponent(string componentName);
    }

    /// <summary>
    /// Resolves "schema:expression" strings through registered handlers.
    /// </summary>
    public interface IUriSchemaService {
        string DefaultSchema { get; }
        void RegisterUriSchemaHandler(string uriSchema, IUriSchemaHandler handler);
        IUriSchemaHandler TryGetUriSchemaHandler(string uriSchema);
        IUriSchemaHandler GetUriSchemaHandler(string uriSchema);
    }

    /// <summary>
    /// Converts the expression of one uri schema.
    /// </summary>
    public interface IUriSchemaHandler {
        object ConvertTo(IServiceLocator services, Type type, string expression);
    }

    /// <summary>
    /// Holds long-running processes (wizards, merges) by id.
    /// </summary>
    public interface IProcessService : IInitAndDisposableService {
        object CreateProcess(string processId, ServiceId serviceId, ServiceScope scope);
        void CreateProcess(string processId, object instance, ServiceScope scope);
        object TryGetProcess(string processId);
        void EndProcess(string processId);
    }

    /// <summary>
    /// Finds help topics.
    /// </summary>
    public interface IHelpService {
        ICollection<HelpTopic> GetHelp(IServiceLocator services, Uri uri, GetHelpOptions options);
    }

    /// <summary>
    /// Finds the help topics of one help uri host ("HelpProvider/&lt;Host&gt;").
    /// </summary>
    public interface IHelpProvider {
        ICollection<HelpTopic> GetHelp(IServiceLocator services, Uri uri, GetHelpOptions options);
    }

    /// <summary>
    /// A help topic.
    /// </summary>
    public class HelpTopic {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public LanguageUid Language { get; set; }
    }

    /// <summary>
    /// Options of a help lookup.
    /// </summary>
    public class GetHelpOptions {
        public LanguageUid Language { get; set; }
        public LanguageUid FallbackLanguage { get; set; }
        public bool Debug { get; set; }
        public bool ShowAdminHelp { get; set; }
    }

    /// <summary>
    /// Samples performance counters.
    /// </summary>
    public interface IPerformanceMonitor {
        IEnumerable<IPerformanceMonitorValue> GetValues();
        IList<string> GetCategories();
        IList<string> GetInstances(string categoryName);
        IList<string> GetCounters(string categoryName, string instanceName);
        void StartCounter(string categoryName, string instanceName, string counterName, string color);
        void StopCounter(string id);
    }

    /// <summary>
    /// A sampled performance counter.
    /// </summary>
    public interface IPerformanceMonitorValue {
        string Id { get; }
        string CategoryName { get; }
        string CounterName { get; }
        string InstanceName { get; }
        string Color { get; }
        float Scale { get; }
        int ScaledValue { get; }
        int Value { get; }
    }
}
