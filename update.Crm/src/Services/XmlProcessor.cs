/*
 * Copies an XML stream to a writer, refusing with UnauthorizedAccessException only when a current
 * session exists and is not authenticated.
 */
using System;
using System.IO;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Xml;

namespace update.Crm.Services
{
	[Export(typeof(IXmlProcessor))]
	class XmlProcessor : IXmlProcessor
	{
		#region IXmlProcessor members

		public void Process(Stream input, XmlWriter output)
		{
			var session = Session.Current;
			// With no current session, the copy goes ahead without any check.
			if (session != null)
			{
				if (!session.Get<ICrmBaseSession>()
					.IsAuthenticated())
					throw new UnauthorizedAccessException();
			}

			using (var reader = XmlReader.Create(input))
				output.WriteReader(reader);
		}

		#endregion
	}
}
