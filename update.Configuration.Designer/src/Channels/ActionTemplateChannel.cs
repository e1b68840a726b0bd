/*
 * Serves the designer's client calls for action templates: creating one blank or as a copy,
 * deleting, reading by id, name or type, listing argument types, and saving a template with its
 * arguments. Each method opens its own database connection and works through an ActionTemplateDao
 * created on it, and DemandAccess attributes on the class and methods gate the calls. Create
 * refuses duplicate names and then hands off to Add or Copy, which open a connection of their own.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Designer.Security;
using update.Configuration.Entities;
using update.Web.Base.Contracts.Channels;
using ActionTemplate = update.Configuration.Entities.ActionTemplate;

namespace update.Configuration.Designer.Channels
{
	[ Channel ]
	[ DemandAccess( typeof( ActionTemplate ) ) ]
	public class ActionTemplateChannel : Channel
	{
		[ ChannelMethod ]
		[ DemandAccess( typeof( ActionTemplate ), EntityAccessType.Create ) ]
		internal ActionTemplate Create( ActionTemplate entity, int copyFromId )
		{
			using( var connection = Database.OpenConnection() )
			{
				// Returns null instead of throwing when ReadByName, scoped by the incoming entity,
				// already finds a template with this name, so callers must treat null as a name
				// clash.
				if( CreateDao< ActionTemplateDao >( connection ).ReadByName( entity, entity.Name ) != null )
					return null;

				// An id of -1 or lower means a blank template through Add; 0 and up copy that
				// template, e.g. copyFromId 0 goes to Copy.
				if( copyFromId > -1 )
					entity = Copy( copyFromId, entity );
				else
					entity = Add( entity );

				return entity;
			}
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( ActionTemplate ), EntityAccessType.Create ) ]
		internal ActionTemplate Add( ActionTemplate entity )
		{
			using( var connection = Database.OpenConnection() )
			{
				var dao = CreateDao< ActionTemplateDao >( connection );

				// Every added template gets Flags 0x03 | 0x04, which is 7, overwriting whatever
				// the caller sent.
				entity.Flags = 0x03 | 0x04;
				// The id the DAO returns is written back so the returned entity refers to the
				// stored row.
				entity.Id = dao.Create( entity );

				return entity;
			}
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( ActionTemplate ), EntityAccessType.Create ) ]
		internal ActionTemplate Copy( int copyFromId, ActionTemplate entity )
		{
			using( var connection = Database.OpenConnection() )
			{
				// Only the new name is taken from the incoming entity; the DAO copies the source
				// inside the session's configuration hierarchy, and its result replaces the passed
				// entity.
				entity = CreateDao< ActionTemplateDao >( connection ).Copy( Session.ConfigurationHierarchy, copyFromId,
					entity.Name );
				return entity;
			}
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( ActionTemplate ), EntityAccessType.Delete ) ]
		internal ActionTemplate Delete( int id, string name )
		{
			using( var connection = Database.OpenConnection() )
			{
				var dao = CreateDao< ActionTemplateDao >( connection );
				dao.Delete( id );
				// The result is whatever ReadNextParent finds for the same name in the session's
				// hierarchy once the row is gone, so the deletion has to happen first.
				return dao.ReadNextParent( Session.ConfigurationHierarchy, name );
			}
		}

		[ ChannelMethod ]
		internal ActionTemplate ReadById( int id )
		{
			using( var connection = Database.OpenConnection() )
			{
				return CreateDao< ActionTemplateDao >( connection ).ReadById( id );
			}
		}

		[ ChannelMethod ]
		internal ActionTemplate ReadByName( string name )
		{
			using( var connection = Database.OpenConnection() )
			{
				return CreateDao< ActionTemplateDao >( connection ).ReadByName( Session.ConfigurationHierarchy, name );
			}
		}

		[ ChannelMethod ]
		internal IEntityCollection< ActionTemplate > ReadByType( string type )
		{
			using( var connection = Database.OpenConnection() )
			{
				return CreateDao< ActionTemplateDao >( connection ).FindByType( Session.ConfigurationHierarchy, type );
			}
		}

		[ ChannelMethod ]
		internal IEntityCollection< ActionTemplateArgumentType > ReadArgumentTypes()
		{
			using( var connection = Database.OpenConnection() )
			{
				return CreateDao< ActionTemplateDao >( connection ).FindArgumentTypes();
			}
		}

		[ ChannelMethod ]
		internal ActionTemplateArgumentType ReadArgumentTypeById( int typeId )
		{
			using( var connection = Database.OpenConnection() )
			{
				return CreateDao< ActionTemplateDao >( connection ).ReadArgumentTypeById( typeId );
			}
		}

		[ ChannelMethod ]
		[ DemandAccess( typeof( ActionTemplate ), EntityAccessType.Update ) ]
		internal ActionTemplate Save( ActionTemplate entity, ActionTemplateArgument[] arguments, UnitHistoryInfo historyInfo = null )
		{
			// When GetAlreadyUpdatedEntity hands back an entity, that one is returned and nothing
			// is written.
			ActionTemplate lastEntity = GetAlreadyUpdatedEntity< ActionTemplate >( entity, "ActionTemplate" );
			if ( lastEntity == null )
			{
				// The argument list is rebuilt from the arguments array alone, replacing whatever
				// the entity carried; a null array makes the foreach throw.
				entity.Arguments = EntityCollection.Create< ActionTemplateArgument >();

				foreach( var argument in arguments )
					entity.Arguments.Add( argument );

				using( var connection = Database.OpenConnection() )
				{
					// UpdateWithArguments stores the template together with the rebuilt argument
					// collection and the optional history info.
					CreateDao< ActionTemplateDao >( connection ).UpdateWithArguments( entity, historyInfo );
				}
				return entity;
			} else
				return lastEntity;
		}
	}
}
