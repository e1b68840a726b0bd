using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Channels.Metadata;
using System.CodeDom.Compiler;
using update.Web.Base.Extensions;
using update.Lib.Contracts.Services;

namespace update.Web.Base.Channels
{
	[Channel]
	public class TypesChannel : ChannelBase, IAllowAnonymousAccess
	{
		[GeneratedCode( "update.xsd.codegenerator.wcf", "8.0" )]
		public class GetTypesOptions
		{
			public GetTypesOptions()
			{
				this.UseCompiledScripts = true;
			}
			public bool UseCompiledScripts { get; set; }
			public string CategoryFilter { get; set; }
		}
		
		[ChannelMethod( HttpMethodProtection = HttpMethodProtectionOptions.DisableGet )]
		[CacheOutput( ClientTimeSpan = 3600, ServerTimeSpan = 3600, Private = true, MustRevalidate = true )]
		public void GetTypes( IChannelWriter writer, GetTypesOptions options )
		{
			if ( options == null )
			{
				options = new GetTypesOptions();
			}
			IServiceContainer services = this.Context.Services;
			IScriptManager manager = services.Get<IScriptManager>();
			bool compiled = manager.UseCompiledScripts( services ) && options.UseCompiledScripts;
			writer.WriteElementStart( "types" );
			foreach ( ScriptType scriptType in manager.GetTypes( compiled, options.CategoryFilter, null ) )
			{
				scriptType.Feed( writer );
			}
			writer.WriteElementEnd();
		}

		[ChannelMethod]
		[SuppressMessage( "Microsoft.Performance", "CA1822:MarkMembersAsStatic" )]
		public void GetReflectionScripts( IChannelWriter writer )
		{
			IEnumerable<String> scripts = this.Context.Services.Get<IScriptManager>().GetReflectionScripts();
			writer.WriteArrayStart( "scripts" );
			foreach ( String script in scripts )
			{
				writer.Write( script );
			}
			writer.WriteArrayEnd();
		}

		[ChannelMethod]
		[SuppressMessage( "Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate" )]
		public IList<String> GetChannels()
		{
			IServiceFactory factory = this.Services.Get<IServiceFactory>();
			List<String> result = new List<String>();
			foreach ( ServiceFactoryRegistration registration in factory.Registrations )
			{
				String channel = ChannelTools.ServiceIdToChannelName(registration.Id);
				if ( channel != null )
				{
					result.Add( channel );
				}
			}
			result.Sort( StringComparer.OrdinalIgnoreCase );
			return (result);
		}

		[ChannelMethod ]
		public ChannelMetadata GetChannelMetadata( String channelName )
		{
			ChannelMetadata result = ChannelMetadata.Create( this.Services, channelName );
			return result;
		}
	}
}
