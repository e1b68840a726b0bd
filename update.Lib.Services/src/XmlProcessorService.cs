/*
 * Routes an XML request either to a default IXmlProcessor from the service locator or, when the
 * root is a request element in the service namespace, to services named on each child element by a
 * serviceUri attribute. Init must run before Process, since both paths use the locator it stores,
 * and the default processor is looked up again when it is needed if Init found none. In the
 * request form, each child goes to a service's Process method or to a named public method taking
 * an XmlReader and XmlWriter. That handler must read past its element for the loop to move on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Xml;
using update.Lib.Extensions;

namespace update.Lib.Services
{
	[Export(typeof(IXmlProcessorService))]
	internal sealed class XmlProcessorService : IXmlProcessorService
	{
		private const string ServiceNamespace = "http://schema.update.com/u8/xmlservices";

		/// <summary>
		/// The exact parameter list that a method named by serviceMethod must have for GetMethod to
		/// find it.
		/// </summary>
		private static readonly Type[] _processMethodArgumentTypes = new Type[]
		{
			typeof(XmlReader),
			typeof(XmlWriter)
		};

		private IXmlProcessor _defaultProcessor;
		private IServiceLocator _services;
		private bool _isDisposed;

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Repeated calls do nothing; disposing only drops the references and does not dispose
			// the locator or the processor.
			if (_isDisposed || !disposing)
			{
				return;
			}

			_services = null;
			_defaultProcessor = null;
			_isDisposed = true;
		}

		#endregion

		#region IInitable Members

		public void Init(IServiceLocator services)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			_services = services;
			_defaultProcessor = _services.TryGet<IXmlProcessor>(ServiceCreationPolicy.CreateIfNotExists);
		}

		#endregion

		#region IXmlProcessor Members

		public void Process(XmlReader reader, XmlWriter writer)
		{
			reader.MoveToContent();

			// An empty root element produces no output at all.
			if (reader.IsEmptyElement)
			{
				return;
			}

			if (reader.IsStartElement("request", ServiceNamespace))
			{
				ProcessNewSchool(reader, writer);
				return;
			}

			// The lookup is retried on every call until a processor is found.
			if (_defaultProcessor == null)
			{
				_defaultProcessor = _services.TryGet<IXmlProcessor>(ServiceCreationPolicy.CreateIfNotExists);
			}

			if (_defaultProcessor != null)
			{
				_defaultProcessor.Process(reader, writer);
			}
			else
			{
				writer.WriteStartElement("error");
				writer.WriteRaw("Unable to create default XMLProcessorService");
				writer.WriteEndElement();
			}
		}

		public void Process(Stream stream, XmlWriter writer)
		{
			if (_defaultProcessor == null)
			{
				_defaultProcessor = _services.TryGet<IXmlProcessor>(ServiceCreationPolicy.CreateIfNotExists);
			}

			_defaultProcessor.Process(stream, writer);
		}

		#endregion

		private void ProcessNewSchool(XmlReader reader, XmlWriter writer)
		{
			IServiceFactory factory = null;

			reader.ReadStartElement("request", ServiceNamespace);

			// The loop stops at the request's end tag or at the end of input; each branch below
			// must leave the reader past the current child.
			while (reader.IsStartElement())
			{
				string serviceUri = reader.GetAttribute("serviceUri", ServiceNamespace);

				if (string.IsNullOrEmpty(serviceUri))
				{
					if (_defaultProcessor != null)
					{
						_defaultProcessor.Process(reader, writer);
					}
					else
					{
						writer.WriteStartElement(reader.LocalName, reader.NamespaceURI);
						writer.WriteComment(
							string.Format(
								CultureInfo.InvariantCulture,
								"Ignored request for '{0}'. No xml processor available!",
								reader.Name));
						writer.WriteEndElement();

						// Skip moves past the whole child element, including its content, so that
						// the loop advances.
						reader.Skip();
					}

					continue;
				}

				if (factory == null)
				{
					// The factory is resolved once, on the first child that names a service, and
					// then reused.
					factory = _services.Get<IServiceFactory>();
				}

				// A new service instance is created and composed for every child element, even
				// when the same serviceUri repeats.
				object service = factory.CreateInstance((ServiceId)serviceUri);

				_services.Compose(service);

				string serviceMethod = reader.GetAttribute("serviceMethod", ServiceNamespace);

				if (string.IsNullOrEmpty(serviceMethod))
				{
					IXmlProcessor xmlProcessor = service as IXmlProcessor;

					if (xmlProcessor == null)
					{
						throw new NotSupportedException(
							string.Format(
								CultureInfo.InvariantCulture,
								"Service '{0}' does not implement the required interface 'IXmlProcessor'!",
								serviceUri)
						);
					}

					xmlProcessor.Process(reader, writer);
				}
				else
				{
					// Only a public method whose parameters are exactly XmlReader and XmlWriter
					// matches.
					MethodInfo method = service.GetType().GetMethod(serviceMethod, _processMethodArgumentTypes);
					if (method == null)
					{
						throw new NotSupportedException(
							string.Format(
								CultureInfo.InvariantCulture,
								"Method '{0}' of service '{1}' does have the correct arguments!",
								serviceMethod,
								serviceUri)
						);
					}

					// Exceptions thrown by the invoked method arrive wrapped in a
					// TargetInvocationException.
					method.Invoke(service, new object[] { reader, writer });
				}
			}

			// Consumes the closing request tag.
			reader.ReadEndElement();
		}
	}
}
