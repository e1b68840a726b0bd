/*
 * Static helpers that give web code the link data of info areas. GetLinkedInfoAreas keeps one
 * LinkedInfoAreaCollection per info area id in the application cache of the configuration and
 * builds it through LinkedInfoAreaCollection on a miss, while GetVirtualLinkedInfoAreas builds
 * virtual links without caching. GetLinksWithLabels lists the usable links between two given info
 * areas and labels each one from link configuration, a default text or a schema display name.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Schema;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Configuration.Lib;
using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Web.Lib
{
    internal static class QueryTools
    {
        #region LinkedInfoAreas

        /// <summary>
        ///     Gets a collection of <see cref="LinkedInfoArea" /> for the specified source <see cref="InfoArea" />. Unfiltered.
        /// </summary>
        /// <param name="services">
        ///     The system services.
        /// </param>
        /// <param name="infoAreaId">
        ///     source infoArea id
        /// </param>
        /// <returns>
        ///     The collection of options.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///     The value of <paramref name="services" /> is null.
        /// </exception>
        public static LinkedInfoAreaCollection GetLinkedInfoAreas(IServiceLocator services, string infoAreaId)
        {
            if (services == null)
            {
                throw new System.ArgumentNullException("services");
            }

            var config = services.Get<IConfigurationSession>().Configuration;

            // A null or empty id gives the key LinkedInfoAreas_, which is shared by all calls that
            // ask for every info area.
            var cacheKey = string.Format(CultureInfo.InvariantCulture, "LinkedInfoAreas_{0}", infoAreaId);

            var result = (LinkedInfoAreaCollection) config.Application.GetFromCache(config, cacheKey);
            // A null result cannot be told apart from a miss, so a null collection is rebuilt on
            // every call; a cached instance is returned as is and shared between callers.
            if (result == null)
            {
                // Without an id, every info area with the Use right is listed as a bare entry.
                if (string.IsNullOrEmpty(infoAreaId))
                {
                    result = LinkedInfoAreaCollection.Build(services);
                }
                else
                {
                    result = LinkedInfoAreaCollection.Build(services, infoAreaId);
                }
                config.Application.AddToCache(config, cacheKey, result);
            }
            return result;
        }

        public static IList<LinkWithLabel> GetLinksWithLabels(IServiceLocator services, string parentInfoAreaId, string infoAreaId)
        {
            var crmSession = services.Get<ICrmBaseSession>();
            var configSession = services.Get<IConfigurationSession>();
            var links = GetInfoAreaLinks(crmSession, parentInfoAreaId, infoAreaId);
            if (links == null)
            {
                return null;
            }
            // The default name is read once before the loop and is used only for links whose id is
            // 0.
            var defaultLinkName = TextTools.GetString(configSession.Configuration, "net_relationname_default", 0, configSession.Configuration.Language);
            var linkService = configSession.GetUnitService<update.Configuration.Contracts.Services.ILinkService>();
            var result = new List<LinkWithLabel>();
            foreach (var link in links)
            {
                // Only usable links that run exactly from parentInfoAreaId to infoAreaId are kept;
                // any other link returned by the schema lookup is skipped.
                if ((link.Flags & InfoAreaLinkFlags.NotSuitable) == 0)
                {
                    if (link.DestinationInfoAreaId != infoAreaId) continue;
                    if (link.SourceInfoAreaId != parentInfoAreaId) continue;
                    var linkOption = new LinkWithLabel
                    {
                        LinkType = link.LinkType,
                        LinkId = link.LinkId,
                        SourceInfoAreaId = link.SourceInfoAreaId,
                        DestinationInfoAreaId = link.DestinationInfoAreaId,
                        Label = null
                    };
                    var confLink = linkService.GetLink(parentInfoAreaId, infoAreaId, link.LinkId);
                    if (confLink != null && confLink.Text != null)
                    {
                        linkOption.Label = confLink.Text.GetText();
                    }
                    // Label order is the configured link text, then the default name for link id 0
                    // when that name is not empty, otherwise the schema display name. For example,
                    // link 0 without configured text gets the default name, and link 2 without
                    // configured text gets the display name.
                    if (string.IsNullOrEmpty(linkOption.Label))
                    {
                        if (linkOption.LinkId == 0 && !string.IsNullOrEmpty(defaultLinkName))
                        {
                            linkOption.Label = defaultLinkName;
                        }
                        else
                        {
                            linkOption.Label = LinkSchemaTools.CreateDisplayName(crmSession, link);
                        }
                    }
                    result.Add(linkOption);
                }
            }
            // An array is returned, so callers cannot add to or remove from the list.
            return result.ToArray();
        }

        private static IEnumerable<ILinkSchema> GetInfoAreaLinks(ICrmBaseSession session, string sourceInfoAreaId, string destinationInfoAreaId)
        {
            return session.DatabaseSchema[sourceInfoAreaId].GetLinkedInfoAreas(destinationInfoAreaId, true);
        }

        /// <summary>
        /// For a null or empty id, null is returned before services is checked.
        /// </summary>
        public static LinkedInfoAreaCollection GetVirtualLinkedInfoAreas(IServiceLocator services, string infoAreaId)
        {
            if (!string.IsNullOrEmpty(infoAreaId))
            {
                if (services == null)
                {
                    throw new System.ArgumentNullException("services");
                }

                return LinkedInfoAreaCollection.VirtualInfoAreaBuild(services, infoAreaId);
            }
            return null;
        }

        #endregion // LinkedInfoAreas
    }
}
