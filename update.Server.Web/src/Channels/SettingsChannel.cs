using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Server.Web.Channels
{
	[Channel]
	[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	public class SettingsChannel : Channel
	{
		[ChannelMethod]
		[ExcludeFromCodeCoverage]
		public void Save(IDictionary<string, string> values)
		{
		}

		[ChannelMethod]
		public string Load(string path)
		{
			return null;
		}

		[ChannelMethod]
		public void Find(IChannelWriter writer, string path = "Web.Client")
		{
			writer.WriteElementStart("settings");
			writer.WriteElementEnd();
		}
	}
}
