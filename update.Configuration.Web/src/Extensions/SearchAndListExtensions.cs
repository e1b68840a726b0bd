using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Configuration.Web.Extensions
{
    /// <summary>
    /// Writes search-and-list definitions either as a positional array or as named members.
    /// </summary>
    public static class SearchAndListExtensions
    {
        /// <summary>Feeds <paramref name="searchAndList"/> into an array.</summary>
        /// <param name="searchAndList">A SearchAndList to feed.</param>
        /// <param name="writer">The <see cref="IChannelWriter"/>.</param>
        /// <param name="rootName">The name of the array being fed.</param>
        public static void FeedAsArray( this SearchAndList searchAndList, IChannelWriter writer, string rootName )
        {
            // Readers index these eight values by position, so the order must stay as written.
            writer.WriteArrayStart( rootName );
            writer.Write( searchAndList.Name );
            writer.Write( searchAndList.InfoAreaId );
            writer.Write( searchAndList.HeaderGroupName );
            writer.Write( searchAndList.FieldGroupName );
            writer.Write( searchAndList.MenuName );
            writer.Write( searchAndList.FilterName );
            writer.Write( searchAndList.DefaultActionMenuName );
            writer.Write( searchAndList.Description );
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Without a root name the members go straight into the element the caller has already
        /// opened.
        /// </summary>
        public static void Feed( this SearchAndList searchAndList, IChannelWriter writer )
        {
            Feed( searchAndList, writer, null );
        }

        ///<summary>Feeds <paramref name="searchAndList"/> into an object.</summary>
        /// <param name="searchAndList">A SearchAndList to feed.</param>
        /// <param name="writer">The <see cref="IChannelWriter"/>.</param>
        /// <param name="rootName">The name of the object being fed.</param>
        public static void Feed( this SearchAndList searchAndList, IChannelWriter writer, string rootName )
        {
            // A root name wraps the named members in an object of that name.
            if(rootName != null)
            {
                writer.WriteElementStart( rootName );
            }
            writer.Write( "name", searchAndList.Name );
            writer.Write( "infoAreaId", searchAndList.InfoAreaId );
            writer.Write( "configurationId", searchAndList.ConfigurationId );
            writer.WriteIfNotNull( "headerGroupName", searchAndList.HeaderGroupName );
            writer.WriteIfNotNull( "fieldGroupName", searchAndList.FieldGroupName );
            writer.WriteIfNotNull( "menuName", searchAndList.MenuName );
            writer.WriteIfNotNull( "filterName", searchAndList.FilterName );
            writer.WriteIfNotNull( "defaultAction", searchAndList.DefaultActionMenuName );
            writer.WriteIfNotNull( "description", searchAndList.Description );
            if(rootName != null)
            {
                writer.WriteElementEnd();
            }
        }
    }
}
