/*
 * Maps user group names to access control lists and compares group names without regard to case.
 * Four built-in groups have default lists, and the designer settings section can replace them or
 * add further groups by name. The combined table is built once on first access, under a lock, and
 * reused for every later lookup. A group with no list yields null.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using update.Configuration.Designer.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;

namespace update.Configuration.Designer.Security
{
    internal static class UserGroups
    {
        public const string Customer = "customer";
        public const string User = "simple";
        public const string PowerUser = "full";
        public const string Administrator = "SU";

        public static bool IsUser(string userGroup)
        {
            // Uses an ordinal, case-insensitive comparison, so "SIMPLE" counts as the User group,
            // and null never matches.
            return String.Compare(userGroup, User, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static bool IsCustomer(string userGroup)
        {
            return String.Compare(userGroup, Customer, StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static bool IsAdministrator(string userGroup)
        {
            return String.Compare(userGroup, Administrator, StringComparison.OrdinalIgnoreCase) == 0;
        }

        [CanBeNull]
        public static AccessControlList GetAccessControlListOrDefault(string userGroup)
        {
            AccessControlList acl;

            // An unknown group returns null instead of throwing, so callers must handle a missing
            // list.
            if (!AccessControlLists.TryGetValue(userGroup, out acl))
                return null;

            return acl;
        }


        private static IDictionary<string, AccessControlList> AccessControlLists
        {
            get
            {
                // Double-checked initialization: the field is read once without the lock, and only
                // a null value takes the lock and checks again, so concurrent first callers build
                // the table once.
                var acls = _accessControlLists;

                if (acls == null)
                {
                    lock (typeof(DesignerUser))
                    {
                        if (_accessControlLists == null)
                            _accessControlLists = CreateAccessControlLists();

                        acls = _accessControlLists;
                    }
                }

                return acls;
            }
        }

        private static IDictionary<string, AccessControlList> CreateAccessControlLists()
        {
            // The comparer makes lookups case-insensitive, so a configured name such as "su"
            // replaces the built-in Administrator entry.
            var defaults = new Dictionary<string, AccessControlList>(StringComparer.OrdinalIgnoreCase)
                               {
                                   { PowerUser, _defaultPowerUserAcl },
                                   { Administrator, _defaultAdministratorAcl },
                                   { User, _defaultUserAcl },
                                   { Customer, _defaultCustomerAcl }
                               };

            var sectionXml = Application.Current.Get<IXmlSettingsProvider>().GetSection("update.configuration.designer");
            var userGroups = sectionXml.SelectNodes("UserGroups/UserGroup");
            if (userGroups != null)
            {
                // A UserGroup element with a non-empty Name and an AccessControlList child
                // overrides or adds that group's list from the child's text; other elements are
                // ignored.
                foreach (XmlElement userGroup in userGroups)
                {
                    // <UserGroup>
                    //  <AccessControlList>
                    //   Pages/!Settings.aspx
                    //   Pages/!Logins.aspx
                    //  </AccessControlList>
                    // </UserGroup>;

                    var name = userGroup.GetAttributeValue("Name");
                    if (!String.IsNullOrEmpty(name))
                    {
                        var aclNode = userGroup.SelectSingleNode("AccessControlList");
                        // When two elements share a name, the later one wins.
                        if (aclNode != null)
                            defaults[name] = new AccessControlList(aclNode.InnerText);
                    }
                }
            }

            return defaults;
        }

        /// <summary>
        /// Stays null until the first lookup builds the table, and afterwards holds the shared
        /// instance.
        /// </summary>
        private static IDictionary<string, AccessControlList> _accessControlLists;

        private static readonly AccessControlList _defaultUserAcl = new AccessControlList(@"**
Pages/!AnalysisChartTypes.aspx
Pages/!AttributeLists.aspx
Pages/!Catalogs.aspx
Pages/!ConsistencyChecker.aspx
Pages/!ClientDataModel.aspx
Pages/!DataModelReferences.aspx
Pages/!DocumentGroups.aspx
Pages/!Forms.aspx
Pages/!LanguagesExport.aspx
Pages/!Legacy*.aspx
Pages/!Logins.aspx
Pages/!Settings.aspx
Pages/!MigrationOverview.aspx
Pages/!OfflineDataSets.aspx
Pages/!Packages.aspx
Pages/!Process*.aspx
pages/!QuickSearches.aspx
Pages/!Scripts.aspx
Pages/!UnitsDelete.aspx
Pages/!Users.aspx
Pages/!UnitsDeleteOnUpload.aspx
Pages/!UnitsOverview.aspx
Pages/!UnitsVerticalOverview.aspx
Pages/!Wizards*.aspx
Entities/**
Config/**");

        private static readonly AccessControlList _defaultCustomerAcl = new AccessControlList(@"Pages/Start.aspx
Pages/main.aspx
Pages/FieldGroups.aspx
Pages/FieldGroup.aspx
Pages/InfoAreas.aspx
Pages/FieldControl.aspx
Pages/Text.aspx
Pages/TextDefault.aspx
Pages/TextDelete.aspx
Pages/TextEdit.aspx
Pages/TextSelect.aspx
Pages/ConfigurationGraph.aspx
Entities/Catalog/Read
Entities/ConfigurationInfo/Read
Entities/Field/Read
Entities/FieldAttributeType/Read
Entities/FieldControl*/*
Entities/FieldControlEditMode/Read
Entities/FieldControlTypeInfo/Read
Entities/FieldGroup/*
Entities/Image/Read
Entities/Language/Read
Entities/RemoteDeleteItem/*
Entities/Table/Read
Entities/TextGroupText/*
Entities/TextGroupCustomText/*
Entities/TextGroup/*
Entities/User/Read
Entities/Vertical/Read
Config/**");

        /// <summary>
        /// The PowerUser list differs from the Administrator's plain ** only by the two !-prefixed
        /// entries for the Logins and Settings pages.
        /// </summary>
        private static readonly AccessControlList _defaultPowerUserAcl = new AccessControlList(@"**
Pages/!Logins.aspx
Pages/!Settings.aspx");

        private static readonly AccessControlList _defaultAdministratorAcl = new AccessControlList("**");
    }
}
