/*
 * Bundles what one channel request works with: the target channel and endpoint, services,
 * transaction, parameters, writer and raw output, accepted content type and path mapping, plus
 * export data and headers through its base interfaces.
 */
using System;
using System.IO;
using System.Collections.Generic;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Services;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelRequestContext : IExportDataService, IExportHeaders
	{
		string EndpointName { get; }
		object Channel { get; }
		IChannelEndpoint Endpoint { get; }
		IServiceContainer Services { get; }
		IChannelTransaction Transaction { get; }
		IDictionary<string, object> Parameters { get; }
		string MapPath(string path);
		IChannelWriter Writer { get; }
		TextWriter Output { get; }
		string AcceptType { get; }
		Action OnPostProcessRequestAction { get; set; }
	}
}
