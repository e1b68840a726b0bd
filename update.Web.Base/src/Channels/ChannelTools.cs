/*
 * Processes parsed XML-RPC or JSON-RPC channel batches, and adds helpers for channel service ids,
 * the current channel and writing objects to channel writers. A batch can run inside one
 * transaction on a fresh service container. Each request then gets its own operation scope holding
 * a ChannelRequestContext, and its handler writes into a buffer that is copied to the real output
 * only on success. On failure the buffer is dropped and a second scope writes the error to the
 * real output. Each scope removes the context services it added when it is disposed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Channels.Parsers;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels
{
	public static class ChannelTools
	{
		private delegate void ChannelProcessorAction(IServiceContainer outerServices, ChannelRequests requests, TextWriter output);

		public static ServiceId ChannelNameToServiceId(string channelName)
		{
			// Example: "Orders" becomes "Channel/Orders"; ServiceIdToChannelName maps it back.
			return ((ServiceId)string.Format(CultureInfo.InvariantCulture, "Channel/{0}", channelName));
		}

		public static string ServiceIdToChannelName(ServiceId serviceId)
		{
			var channelName = serviceId.Name;
			if (string.IsNullOrEmpty(channelName))
			{
				return (null);
			}

			// Names without the prefix yield null: "Channel/Orders" gives "Orders", but "Orders"
			// gives null.
			if (!channelName.StartsWith("Channel/"))
			{
				return (null);
			}

			return (channelName.Substring("Channel/".Length));
		}

		public static object CurrentChannel
		{
			get
			{
				var context = Operation.Current.TryGet<IChannelRequestContext>();
				return (context == null ? null : context.Channel);
			}
		}

		public static void Process(XmlReader input, TextWriter output)
		{
			var parser = new XmlRpcRequestParser();
			Process(parser.Parse(input), output);
		}

		public static void Process(IJsonReader input, TextWriter output)
		{
			var parser = new JsonRpcRequestParser();
			Process(parser.Parse(input), output);
		}

		private static void Process(ChannelRequests requests, TextWriter output)
		{
			IServiceContainer transactedServices = null;
			try
			{
				// Binds to the per-batch overload. With Transact, the delegate is wrapped so the
				// whole batch runs in one transaction.
				var action = (ChannelProcessorAction) Process;
				if (requests.Options.Transact)
				{
					// Without Transact, services stays null and each request scope is created with
					// no parent container.
					transactedServices = ServiceContainerFactory.CreateContainer(Session.Current);
					{
						action = CreateTransactedAction(transactedServices, action);
					}
				}

				action(transactedServices, requests, output);
			}
			finally
			{
				// The batch container is disposed even if the batch throws.
				if (transactedServices != null)
				{
					transactedServices.Dispose();
				}
			}
		}

		private static void Process(IServiceLocator services, ChannelRequests requests, TextWriter output)
		{
			foreach (var request in requests.Items)
			{
				Process(services, request, output);
			}
		}

		private static void Process(IServiceLocator services, ChannelRequest request, TextWriter output)
		{
			try
			{
				// Buffering keeps partial output of a failing request out of the response, so only
				// its error document is written.
				var buffer = new StringWriter();

				IDisposable contextScope;
				using ((contextScope = CreateOperationContextScope(services, request, buffer)))
				{
					var container = Operation.Current;
					var context = (ChannelRequestContextBase)container.Get<IChannelRequestContext>();
					var requestHandler = container.Get<IChannelRequestHandler>();

					requestHandler.ProcessRequest(context);

					output.Write(buffer.ToString());
				}
			}
			catch (Exception ex)
			{
				IDisposable contextScope;
				// The first scope is already disposed at this point. Errors are caught per
				// request, so later requests in the batch still run.
				using ((contextScope = CreateOperationContextScope(services, request, output)))
				{
					var context = (ChannelRequestContextBase)Operation.Current.Get<IChannelRequestContext>();
					context.WriteError(ex);
				}
			}
		}

		private static IDisposable CreateOperationContextScope(IServiceLocator services, ChannelRequest request, TextWriter output)
		{
			var container = Operation.Current;
			var disposable = (IDisposable) null;
			var removeServices = true;
			// With no ambient operation, a new scope is created on the given services and is
			// disposed together with the returned object.
			if (container == null)
			{
				disposable = Operation.CreateScope(services);
				container = Operation.Current;
				var context = new ChannelRequestContext(request) { Output = output };
				context.AddServicesTo(container);
			}
			else
			{
				if (services != null)
				{
					// A parent container can't be applied to an operation that is already active,
					// so passing one throws.
					throw new InvalidOperationException("Cannot create a operation context scope with a parent container, if a operation context has already been established.");
				}

				// An existing context is kept, and RemoveServices is false so that disposal leaves
				// services this call did not add.
				if (container.TryGet<IChannelRequestContext>() == null)
				{
					var context = new ChannelRequestContext(request) { Output = output };
					context.AddServicesTo(container);
				}
				else
				{
					removeServices = false;
				}
			}

			return new ChannelOperationContextScope(container, disposable) { RemoveServices = removeServices };
		}

		private static ChannelProcessorAction CreateTransactedAction(IServiceContainer services, ChannelProcessorAction action)
		{
			var transactions = services.Get<IChannelTransactionService>();
			// Commit runs only if the whole batch returns; an exception skips it, and the using
			// block still disposes the transaction.
			return ((s, c, r) =>
			{
				using (var transaction = transactions.BeginTransaction())
				{
					// Registers the transaction in the batch container so later lookups of
					// IChannelTransaction find it.
					services.Add(typeof(IChannelTransaction), transaction);
					action(s, c, r);
					transaction.Commit();
				}
			});
		}
		private sealed class ChannelOperationContextScope : IDisposable
		{
			private readonly IDisposable _scope;
			private readonly IServiceContainer _services;

			public ChannelOperationContextScope(IServiceContainer services, IDisposable scope)
			{
				_services = services;
				_scope = scope;
			}

			public bool RemoveServices { get; set; }

			public void Dispose()
			{
				GC.SuppressFinalize(this);
				// The context services are removed before the inner scope is disposed.
				if (RemoveServices)
				{
					_services.Remove(typeof(IChannelRequestContext));
					_services.Remove(typeof(IExportDataService));
				}
				if (_scope != null)
				{
					_scope.Dispose();
				}
			}
		}

		public static void Serialize(this IChannelWriter writer, string elementName, object instance, Type declaredType=null)
		{
			// An IChannelFeed writes itself, wrapped in an element when elementName is non-null.
			// Any other object is serialized to JSON and written raw under elementName.
			var feed = instance as IChannelFeed;
			if (feed != null)
			{
				if (elementName != null)
				{
					writer.WriteElementStart(elementName);
				}
				feed.Feed(writer);
				if (elementName != null)
				{
					writer.WriteElementEnd();
				}
				return;
			}

			var serializer = new JsonSerializer();
			string json;

			using (var output = new StringWriter())
			{
				var jsonWriter = new update.Lib.Web.Json.JsonWriter(output) { DateTimeSerializationKind = JsonDateTimeSerializationKind.Js };
				serializer.Serialize(jsonWriter, instance, declaredType);
				json = output.ToString();
			}

			writer.WriteRaw(elementName, json);

		}

		/// <summary>
		/// Creates a dummy operation context scope.
		/// </summary>
		/// <remarks>The purpose is that <see cref="CurrentChannel"/> can be used out of the box.</remarks>
		public static IDisposable CreateOperationContextScope()
		{
			var request = new ChannelRequest();
			// Passes no services and no output. With no active operation a new one is created;
			// otherwise only a missing ChannelRequestContext is added.
			return (CreateOperationContextScope(null, request, null));
		}

		public static string WriteJson(Action<IChannelWriter> action)
		{
			var output = new StringBuilder();

			var feed = new FeedWriters.JsonWriter(new StringWriter(output));
			// Emits the root as plain JSON, unlike ErrorTools.WriteHtml, which turns EmitRootAsVar
			// on.
			feed.EmitRootAsVar = false;

			feed.Open();
			try
			{
				action(feed);
			}
			finally
			{
				// Closing in finally terminates the output even if the action throws; the
				// exception still propagates and no string is returned.
				feed.Close();
			}

			return (output.ToString());
		}
	}
}
