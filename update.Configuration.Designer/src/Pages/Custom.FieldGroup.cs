/*
 * Loads one field group and writes it, with its controls and related lookup data, as a JSON model
 * for the page's client script. OnLoad finds the group by name or id, then sets the page title and
 * package context from it. WriteScripts reads the group that OnLoad cached in _fieldGroup, so
 * OnLoad must run first. When no group is found, the model still carries configurations and
 * control types, and each entry that depends on the group is written as null, or as an empty
 * description.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Configuration.Designer.Security;
using update.Web.Base;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;

namespace update.Configuration.Designer.Pages
{
    [PageParameters]
    public class FieldGroup : DesignerPage
    {
        /// <summary>
        /// The default of -1 means no id was given. OnLoad treats a negative id together with a
        /// non-empty name as a request to look the group up by name.
        /// </summary>
        [PageParameter(Name = "id", Default = -1, DeprecatedName = "groupid")]
        public int GroupId { get; set; }

        [PageParameter(Name = "name", DeprecatedName = "groupName")]
        public string GroupName { get; set; }

        private Entities.FieldGroup _fieldGroup;
        private IList<Entities.FieldGroup> _extendedFieldGroups;
        private IList<Entities.FieldControl> _fieldControlsToCopy;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var dao = CreateDao<FieldGroupDao>();

            // Lookup by name happens only when the id is negative and a name is present. Every
            // other case reads by id, so a request with neither value calls ReadById(-1).
            if (GroupId < 0 && !String.IsNullOrEmpty(GroupName))
            {
                _fieldGroup = dao.ReadByName(Session.ConfigurationHierarchy, GroupName);
            }
            else
            {
                _fieldGroup = dao.ReadById(GroupId);
            }

            // With no group found, the config id becomes -1, the vertical falls back to the
            // session's, and GroupName stays as the request supplied it.
            var configId = _fieldGroup != null ? _fieldGroup.ConfigId : -1;
            var verticalId = _fieldGroup != null ? _fieldGroup.VerticalId : Session.VerticalId;
            if (_fieldGroup != null)
            {
                // The stored name replaces the requested one, so the title and package context use
                // the stored name.
                GroupName = _fieldGroup.Name;
            }

            PageTitle = "Field Group " + GroupName;
            // Vertical 0 is labelled as the base in the title. When no group is found, the
            // session's vertical decides this instead.
            if (verticalId == 0)
            {
                PageTitle += " (Base)";
            }

            PackageContext = new PackageContext {UnitType = UnitType.FieldGroup, Name = GroupName, ConfigId = configId};
        }

        protected void WriteScripts()
        {
            using (var writer = new JsonWriter(Response.Output) {EmitRootAsVar = true})
            {
                var dao = CreateDao<FieldControlTypeInfoDao>();
                var fieldControlDao = CreateDao<FieldControlDao>();
                var fieldGroupDao = CreateDao<FieldGroupDao>();
                var configDao = CreateDao<ConfigurationInfoDao>();
                var tableDao = CreateDao<TableDao>();

                IEntityCollection<Entities.FieldControl> fieldControls = null;

                if (_fieldGroup != null)
                {
                    fieldControls = fieldControlDao.FindByGroupId(Session.ConfigurationHierarchy, _fieldGroup.Id);
                    // A group that does not extend its parent gets an empty array rather than
                    // null, so the client receives an empty list.
                    _extendedFieldGroups = _fieldGroup.ExtendsParent
                        ? fieldGroupDao.FindExtendedGroups(Session.ConfigurationHierarchy, _fieldGroup.Name, _fieldGroup.ConfigId)
                        : new Entities.FieldGroup[0];
                    // ToList materialises the controls that can be copied now, while the DAO is in
                    // scope.
                    _fieldControlsToCopy = fieldControlDao.FindToCopy(ConfigAndVertical, _fieldGroup.TableId).ToList();
                }

                writer.WriteElementStart("model");
                writer.Serialize("configurations", configDao.Find());
                writer.Serialize("fieldGroup", _fieldGroup);
                writer.Serialize("extendedFieldGroups", _extendedFieldGroups);
                writer.Serialize("controlTypes", dao.Find().Where(IsFieldControlTypeVisible));
                writer.Serialize("fieldControls", fieldControls);
                writer.Serialize("fieldControlsToCopy", _fieldControlsToCopy);
                // The info area is read with the session's vertical, not the group's own
                // VerticalId.
                writer.Serialize("infoArea", _fieldGroup == null ? null : tableDao.ReadById(_fieldGroup.TableId, Session.VerticalId));
                writer.Serialize("description", _fieldGroup == null ? string.Empty : _fieldGroup.Description);
                writer.WriteElementEnd();
            }
        }

        /// <summary>
        /// Hides "Edit" unless the target application is "tablet", then limits customer user groups
        /// to Details, List, Search and MiniDetails. For example, a customer on a tablet passes the
        /// first check but fails the second, so only non-customers on a tablet see Edit.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        private bool IsFieldControlTypeVisible(FieldControlTypeInfo fieldControlType)
        {
            if (fieldControlType.Name == "Edit" && Session.TargetApplication != "tablet") 
            {
                return false;
            }

            return !UserGroups.IsCustomer(Session.UserGroup) || (fieldControlType.Name == "Details" || fieldControlType.Name == "List" || fieldControlType.Name == "Search" || fieldControlType.Name == "MiniDetails");
        }
    }
}
