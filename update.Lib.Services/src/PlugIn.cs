/*
 * Implements the plug-in contract with no behaviour: initialization, loading and disposal each
 * return at once, without touching the container or settings they receive.
 */
using System;
using System.Xml.XPath;
using update.Lib.Collections;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Reporting;
using update.Lib.Xml;

namespace update.Lib.Services
{
	public sealed class PlugIn : IPlugIn, IDisposable
	{
		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region IPlugIn Members

		/// <summary>
		/// Neither argument is read, so nothing is added to the container.
		/// </summary>
		public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
		{
		}

		public void Load()
		{
		}

		#endregion
	}
}
