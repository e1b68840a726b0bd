// Stand-in for the request processing of WCF Data Services (System.Data.Services), whose Mono build throws
// NotImplementedException from every member: a data service with custom providers, attached to a host, answers GET
// requests with the OData v2 (Atom) service document and the feed of an entity set ($top, $skip). The configuration
// members update.Crm.WebServices' OData service sets; no $metadata, $filter, $orderby, keys, links or writes.
namespace System.Data.Services
{
    using System.Collections.Generic;
    using System.Data.Services.Common;
    using System.Data.Services.Providers;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Text;
    using System.Xml;

    [Flags]
    public enum EntitySetRights
    {
        None = 0,
        ReadSingle = 1,
        ReadMultiple = 2,
        WriteAppend = 4,
        WriteReplace = 8,
        WriteDelete = 16,
        WriteMerge = 32,
        AllRead = ReadSingle | ReadMultiple,
        AllWrite = WriteAppend | WriteReplace | WriteDelete | WriteMerge,
        All = AllRead | AllWrite
    }

    [Flags]
    public enum ServiceOperationRights
    {
        None = 0,
        ReadSingle = 1,
        ReadMultiple = 2,
        AllRead = ReadSingle | ReadMultiple,
        All = AllRead,
        OverrideEntitySetRights = 4
    }

    public interface IDataServiceConfiguration
    {
        bool UseVerboseErrors { get; set; }

        void SetEntitySetAccessRule(string name, EntitySetRights rights);

        void SetServiceOperationAccessRule(string name, ServiceOperationRights rights);
    }

    public sealed class DataServiceBehavior
    {
        public DataServiceProtocolVersion MaxProtocolVersion { get; set; }
    }

    public sealed class DataServiceConfiguration : IDataServiceConfiguration
    {
        private readonly Dictionary<string, EntitySetRights> _entitySetRights = new Dictionary<string, EntitySetRights>();

        internal DataServiceConfiguration()
        {
            DataServiceBehavior = new DataServiceBehavior { MaxProtocolVersion = DataServiceProtocolVersion.V1 };
        }

        public bool UseVerboseErrors { get; set; }

        public DataServiceBehavior DataServiceBehavior { get; private set; }

        public void SetEntitySetAccessRule(string name, EntitySetRights rights)
        {
            _entitySetRights[name] = rights;
        }

        /// <summary>
        /// The rule is dropped, unlike WCF Data Services, which records the rights per service
        /// operation.
        /// </summary>
        public void SetServiceOperationAccessRule(string name, ServiceOperationRights rights)
        {
        }

        /// <summary>The rights of the set: its own rule, else the rule of "*", else none.</summary>
        internal EntitySetRights GetRights(string name)
        {
            EntitySetRights rights;
            return _entitySetRights.TryGetValue(name, out rights) || _entitySetRights.TryGetValue("*", out rights) ? rights : EntitySetRights.None;
        }
    }

    /// <summary>
    /// The transport a data service answers through.
    /// </summary>
    public interface IDataServiceHost
    {
        Uri AbsoluteRequestUri { get; }

        Uri AbsoluteServiceUri { get; }

        string RequestHttpMethod { get; }

        string ResponseContentType { get; set; }

        int ResponseStatusCode { get; set; }

        Stream ResponseStream { get; }

        string GetQueryStringItem(string item);
    }

    public class DataServiceException : InvalidOperationException
    {
        public DataServiceException(int statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }

    public class HandleExceptionArgs
    {
        internal HandleExceptionArgs(Exception exception, bool useVerboseErrors)
        {
            Exception = exception;
            UseVerboseErrors = useVerboseErrors;
            var dataServiceException = exception as DataServiceException;
            ResponseStatusCode = dataServiceException != null ? dataServiceException.StatusCode : 500;
        }

        public Exception Exception { get; set; }

        public bool UseVerboseErrors { get; set; }

        public int ResponseStatusCode { get; private set; }
    }

    /// <summary>
    /// A data service over the data source <typeparamref name="T"/>; a service that is an <see cref="IServiceProvider"/>
    /// gives its own metadata and query providers.
    /// </summary>
    public class DataService<T>
    {
        private const string AtomNamespace = "http://www.w3.org/2005/Atom";
        private const string DataNamespace = "http://schemas.microsoft.com/ado/2007/08/dataservices";
        private const string MetadataNamespace = "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata";
        private IDataServiceHost _host;
        private DataServiceConfiguration _configuration;

        protected T CurrentDataSource { get; private set; }

        public void AttachHost(IDataServiceHost host)
        {
            if (host == null)
                throw new ArgumentNullException("host");
            _host = host;
        }

        protected virtual T CreateDataSource()
        {
            return Activator.CreateInstance<T>();
        }

        protected virtual void HandleException(HandleExceptionArgs args)
        {
        }

        public void ProcessRequest()
        {
            if (_host == null)
                throw new InvalidOperationException("No host is attached to the data service.");
            try
            {
                // A new configuration is built and InitializeService is run on every request here,
                // whereas WCF Data Services runs it once per service type and reuses the result.
                _configuration = new DataServiceConfiguration();
                var initialize = GetType().GetMethod("InitializeService", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                if (initialize != null)
                    initialize.Invoke(null, new object[] { _configuration });

                var services = this as IServiceProvider;
                var metadata = services == null ? null : (IDataServiceMetadataProvider)services.GetService(typeof(IDataServiceMetadataProvider));
                var query = services == null ? null : (IDataServiceQueryProvider)services.GetService(typeof(IDataServiceQueryProvider));
                if (metadata == null || query == null)
                    throw new DataServiceException(500, "The data service gives no metadata or query provider.");
                CurrentDataSource = CreateDataSource();
                query.CurrentDataSource = CurrentDataSource;

                if (_host.RequestHttpMethod != "GET")
                    throw new DataServiceException(405, "The data service only reads.");
                var path = Uri.UnescapeDataString(_host.AbsoluteRequestUri.AbsolutePath.Substring(_host.AbsoluteServiceUri.AbsolutePath.TrimEnd('/').Length)).Trim('/');
                if (path.Length == 0)
                {
                    Write("application/atomsvc+xml;charset=utf-8", writer => WriteServiceDocument(writer, metadata));
                    return;
                }

                ResourceSet set;
                if (!metadata.TryResolveResourceSet(path, out set))
                    throw new DataServiceException(404, string.Format(CultureInfo.InvariantCulture, "Resource not found for the segment '{0}'.", path));
                if ((_configuration.GetRights(set.Name) & EntitySetRights.ReadMultiple) == 0)
                    throw new DataServiceException(403, string.Format(CultureInfo.InvariantCulture, "The entity set '{0}' may not be read.", set.Name));

                var root = query.GetQueryRootForResourceSet(set);
                root = Page(root, "Skip", "$skip");
                root = Page(root, "Take", "$top");
                var entities = root.Cast<object>().ToList();
                Write("application/atom+xml;charset=utf-8", writer => WriteFeed(writer, set, entities, query));
            }
            catch (Exception exception)
            {
                if (exception is TargetInvocationException && exception.InnerException != null)
                    exception = exception.InnerException;
                var args = new HandleExceptionArgs(exception, _configuration != null && _configuration.UseVerboseErrors);
                HandleException(args);
                _host.ResponseStatusCode = args.ResponseStatusCode;
                var message = args.UseVerboseErrors || args.Exception is DataServiceException ? args.Exception.Message : "An error occurred while processing this request.";
                Write("application/xml;charset=utf-8", writer =>
                {
                    writer.WriteStartElement("error", MetadataNamespace);
                    writer.WriteElementString("code", MetadataNamespace, string.Empty);
                    writer.WriteStartElement("message", MetadataNamespace);
                    writer.WriteAttributeString("xml", "lang", null, "en-US");
                    writer.WriteString(message);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                });
            }
        }

        /// <summary>Applies Queryable.Skip or Take with the query option's count, when the option is given.</summary>
        private IQueryable Page(IQueryable query, string method, string option)
        {
            var value = _host.GetQueryStringItem(option);
            if (string.IsNullOrEmpty(value))
                return query;
            int count;
            if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out count))
                throw new DataServiceException(400, string.Format(CultureInfo.InvariantCulture, "The value of '{0}' is not a count.", option));
            var call = Expression.Call(typeof(Queryable), method, new[] { query.ElementType }, query.Expression, Expression.Constant(count));
            return query.Provider.CreateQuery(call);
        }

        /// <summary>Writes the whole answer before any of it goes to the response, so a failure answers with the error alone.</summary>
        private void Write(string contentType, Action<XmlWriter> write)
        {
            var content = new MemoryStream();
            using (var writer = XmlWriter.Create(content, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
            {
                write(writer);
            }
            _host.ResponseContentType = contentType;
            content.WriteTo(_host.ResponseStream);
        }

        private void WriteServiceDocument(XmlWriter writer, IDataServiceMetadataProvider metadata)
        {
            writer.WriteStartElement("service", "http://www.w3.org/2007/app");
            writer.WriteAttributeString("xml", "base", null, _host.AbsoluteServiceUri.ToString());
            writer.WriteAttributeString("xmlns", "atom", null, AtomNamespace);
            writer.WriteStartElement("workspace", "http://www.w3.org/2007/app");
            writer.WriteElementString("title", AtomNamespace, "Default");
            foreach (var set in metadata.ResourceSets.OrderBy(s => s.Name, StringComparer.Ordinal))
            {
                writer.WriteStartElement("collection", "http://www.w3.org/2007/app");
                writer.WriteAttributeString("href", set.Name);
                writer.WriteElementString("title", AtomNamespace, set.Name);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private void WriteFeed(XmlWriter writer, ResourceSet set, IEnumerable<object> entities, IDataServiceQueryProvider query)
        {
            var updated = XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc);
            writer.WriteStartElement("feed", AtomNamespace);
            writer.WriteAttributeString("xml", "base", null, _host.AbsoluteServiceUri.ToString());
            writer.WriteAttributeString("xmlns", "d", null, DataNamespace);
            writer.WriteAttributeString("xmlns", "m", null, MetadataNamespace);
            writer.WriteElementString("id", AtomNamespace, new Uri(_host.AbsoluteServiceUri, set.Name).ToString());
            WriteText(writer, "title", set.Name);
            writer.WriteElementString("updated", AtomNamespace, updated);
            WriteLink(writer, "self", set.Name, set.Name, null);
            foreach (var entity in entities)
            {
                var type = query.GetResourceType(entity);
                var key = string.Join(",", type.KeyProperties.Select(p => FormatKey(query.GetPropertyValue(entity, p))));
                var href = set.Name + "(" + key + ")";
                writer.WriteStartElement("entry", AtomNamespace);
                writer.WriteElementString("id", AtomNamespace, new Uri(_host.AbsoluteServiceUri, href).ToString());
                WriteText(writer, "title", string.Empty);
                writer.WriteElementString("updated", AtomNamespace, updated);
                writer.WriteStartElement("author", AtomNamespace);
                writer.WriteElementString("name", AtomNamespace, string.Empty);
                writer.WriteEndElement();
                WriteLink(writer, "edit", type.Name, href, null);
                foreach (var navigation in type.Properties.Where(p => (p.Kind & (ResourcePropertyKind.ResourceReference | ResourcePropertyKind.ResourceSetReference)) != 0))
                {
                    WriteLink(writer, DataNamespace + "/related/" + navigation.Name, navigation.Name, href + "/" + navigation.Name,
                        (navigation.Kind & ResourcePropertyKind.ResourceReference) != 0 ? "application/atom+xml;type=entry" : "application/atom+xml;type=feed");
                }
                writer.WriteStartElement("category", AtomNamespace);
                writer.WriteAttributeString("term", type.FullName);
                writer.WriteAttributeString("scheme", DataNamespace + "/scheme");
                writer.WriteEndElement();
                writer.WriteStartElement("content", AtomNamespace);
                writer.WriteAttributeString("type", "application/xml");
                writer.WriteStartElement("properties", MetadataNamespace);
                foreach (var property in type.Properties.Where(p => (p.Kind & ResourcePropertyKind.Primitive) != 0))
                {
                    WriteValue(writer, property, query.GetPropertyValue(entity, property));
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteText(XmlWriter writer, string name, string text)
        {
            writer.WriteStartElement(name, AtomNamespace);
            writer.WriteAttributeString("type", "text");
            writer.WriteString(text);
            writer.WriteEndElement();
        }

        private static void WriteLink(XmlWriter writer, string rel, string title, string href, string type)
        {
            writer.WriteStartElement("link", AtomNamespace);
            writer.WriteAttributeString("rel", rel);
            if (type != null)
                writer.WriteAttributeString("type", type);
            writer.WriteAttributeString("title", title);
            writer.WriteAttributeString("href", href);
            writer.WriteEndElement();
        }

        private static void WriteValue(XmlWriter writer, ResourceProperty property, object value)
        {
            writer.WriteStartElement(property.Name, DataNamespace);
            var type = property.ResourceType;
            if (type != null && type.InstanceType != typeof(string))
                writer.WriteAttributeString("type", MetadataNamespace, type.FullName);
            if (value == null)
                writer.WriteAttributeString("null", MetadataNamespace, "true");
            else
                writer.WriteString(FormatValue(value));
            writer.WriteEndElement();
        }

        private static string FormatValue(object value)
        {
            if (value is DateTime)
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Unspecified);
            if (value is bool)
                return XmlConvert.ToString((bool)value);
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        /// <summary>A key value as OData v2 writes it in a URI: Int64 with 'L', strings quoted.</summary>
        private static string FormatKey(object value)
        {
            if (value is long)
                return ((long)value).ToString(CultureInfo.InvariantCulture) + "L";
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            // Other key types, such as Guid or DateTime, come out bare here, whereas OData v2 URI
            // literals wrap them, as in guid'…' and datetime'…'.
            return FormatValue(value);
        }
    }
}
