/*
 * Backs the header group editor: OnLoad resolves the group from the id or name page parameters,
 * builds the title and package context, and keeps the group and its table in fields. WriteScripts
 * reads those fields and emits a JSON "model" with the group, its headers, extended groups, header
 * types, configurations and references. The standard headers of the group named "DEFAULT" are
 * merged into the header list, and the ids of the groups they come from are listed separately.
 * When no group is found, the group-specific entries are serialized from null values.
 */
namespace update.Configuration.Designer.Pages
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using update.Configuration.Contracts;
    using update.Configuration.Dao;
    using update.Configuration.Entities;
    using update.Web.Base;
    using update.Web.Base.Channels;
    using update.Web.Base.Channels.FeedWriters;
    using update.Lib.Extensions;

    /// <summary>
    /// Edit page for a HeaderGroup
    /// </summary>
    [PageParameters]
	public class HeaderGroup : DesignerPage
    {
		#region Properties

        /// <summary>
        /// Id.
        /// </summary>
        [PageParameter(Name = "id", Default = -1, DeprecatedName = "headergroupid")]
		public int GroupId { get; set; }

        /// <summary>
        /// Name.
        /// </summary>
        [PageParameter(Name = "name")]
        public string GroupName { get; set; }

        #endregion

        /// <summary>
        /// Set in OnLoad and null when neither the id nor the name matched a group; WriteScripts
        /// reads it afterwards and branches on null.
        /// </summary>
        private update.Configuration.Entities.HeaderGroup _headerGroup;
        /// <summary>
        /// Loaded only when the group has a TableId of 0 or more; otherwise it stays null and is
        /// serialized as such.
        /// </summary>
        private Table _infoArea;
        private IList<update.Configuration.Entities.HeaderGroup> _extendedHeaderGroups;

        #region Page Life Cycle 

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

			HeaderGroupDao dao = CreateDao<HeaderGroupDao>();

			// A name is used only when no non-negative id was given; with the default id -1 and no
			// name, ReadById(-1) is called.
			if ( GroupId < 0 && !string.IsNullOrEmpty(GroupName))
			{
				_headerGroup = dao.ReadByName(Session.ConfigurationHierarchy, GroupName);
			}
			else
			{
				_headerGroup = dao.ReadById(GroupId);
			}


			// Without a group, configId is -1 and verticalId falls back to Session.VerticalId, so
			// the " (Base)" check below then depends only on the session.
			var configId = _headerGroup != null ? _headerGroup.ConfigId : -1;
			var verticalId = _headerGroup != null ? _headerGroup.VerticalId : Session.VerticalId;
			if (_headerGroup != null)
				GroupName = _headerGroup.Name;

            PageTitle = "Header Group " + GroupName;
			if (_headerGroup != null && _headerGroup.TableId > -1)
			{
				var daoTable = CreateDao<TableDao>();
				_infoArea = daoTable.ReadById(_headerGroup.TableId, Session.VerticalId);
				PageTitle += String.Format(CultureInfo.CurrentCulture, " for Infoarea {0} ({1})", _infoArea.InfoAreaName, _infoArea.InfoAreaId);
			}
			// A group from vertical 0 shown while a non-zero vertical is active is marked as base,
			// e.g. "Header Group X (Base)".
			if (verticalId == 0 && VerticalId != 0)
				PageTitle += " (Base)";

		    PackageContext = new PackageContext
		    {
		        UnitType = UnitType.HeaderGroup,
		        Name = GroupName,
		        ConfigId = configId
		    };
		}

		protected void WriteScripts()
		{
			var w = new JsonWriter(Response.Output);
			w.EmitRootAsVar = true;
			
			using (w)
			{
				var hierarchy = Session.ConfigurationHierarchy;

				HeaderTypeDao typeDao = CreateDao<HeaderTypeDao>();
				HeaderDao headerDao = CreateDao<HeaderDao>();
				HeaderGroupDao groupDao = CreateDao<HeaderGroupDao>();
				ConfigurationInfoDao configDao = CreateDao<ConfigurationInfoDao>();

                IEntityCollection<Entities.Header> headers = null;
                IDictionary<string, IEnumerable<IdAndName>> references = null;
			    ISet<int> defaultHeaderGroupIds;
				// Find all Headers
				if (_headerGroup != null)
				{
					headers = headerDao.FindHeadersByGroupId(hierarchy, _headerGroup.Id);
					references = groupDao.FindReferences(hierarchy, _headerGroup.Name);

					// Extended groups are fetched only when the group extends its parent;
					// otherwise an empty list is serialized.
					_extendedHeaderGroups = _headerGroup.ExtendsParent ? 
						groupDao.FindExtendedGroups(hierarchy, _headerGroup.Name, _headerGroup.ConfigId) : 
						new List<update.Configuration.Entities.HeaderGroup>();
				}
                // Find standard group headers
                defaultHeaderGroupIds = new HashSet<int>();
			    // defaultHeaderGroupIds always starts empty. If a DEFAULT group exists, it
			    // receives that group's id and the HeaderGroupId of every standard header returned
			    // for it.
			    var defaultHeaderGroup = groupDao.ReadByName(hierarchy, "DEFAULT");
			    if (defaultHeaderGroup != null)
			    {
                    defaultHeaderGroupIds.Add(defaultHeaderGroup.Id);
			        var defaultHeaders = headerDao.FindStandardHeadersByGroupId(hierarchy, defaultHeaderGroup.Id);
                    if (defaultHeaders != null)
                    {
                        defaultHeaderGroupIds.AddRange(defaultHeaders.Select(x => x.HeaderGroupId));

                        if (headers != null)
                        {
                            // Standard headers are appended to the collection returned by
                            // FindHeadersByGroupId, changing it in place; without a group they
                            // become the whole header list.
                            headers.AddRange(defaultHeaders);
                        }
                        else
                        {
                            headers = defaultHeaders;
                        }
                    }
			    }


				w.WriteElementStart("model");

				// Every key is written in every case; entries whose source is still null are
				// passed to Serialize as null.
				ChannelTools.Serialize(w, "configurations", configDao.Find());
                ChannelTools.Serialize(w, "headerGroup", _headerGroup);
                ChannelTools.Serialize(w, "extendedHeaderGroups", _extendedHeaderGroups);
				ChannelTools.Serialize(w, "headerTypes", typeDao.Find());
				ChannelTools.Serialize(w, "headers", headers);
				ChannelTools.Serialize(w, "infoArea", _infoArea);
				ChannelTools.Serialize(w, "defaultHeaderGroupIds", defaultHeaderGroupIds);
				ChannelTools.Serialize(w, "references", references);

				w.WriteElementEnd();
			}
		}

        #endregion
    }
}
