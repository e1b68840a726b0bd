/*
 * Connects the rep info area's read, save and bulk update to the session's configuration
 * assignment toolkit. Reading fills the rep's configuration fields from the id the toolkit reads
 * as assigned, and saving asks the toolkit to assign and then logs it. A bulk update is taken over
 * only when its default values are nothing but configuration fields of reps; it then becomes one
 * assignment per user name of the selected reps. Each entry point first looks up the toolkit, and
 * without one it does nothing or returns false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using update.Configuration.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Formats;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// The hooks of the rep (ID) commands and of the bulk update on the configuration assignment: the rep's
    /// configuration fields (WebConfiguration, RasConfiguration, TabletConfiguration: a configuration id per
    /// application) are calculated from the assignment of the rep's user, and saving them assigns the configurations.
    /// The work is the session's configuration assignment toolkit's; without one, nothing is assigned.
    /// </summary>
    [Export(typeof(IConfigurationAssignmentService), Scope = "update/Session/CrmBase")]
    internal sealed class ConfigurationAssignmentService : IConfigurationAssignmentService
    {
        /// <summary>
        /// Short name of the rep info area; it is matched against the default values' table and
        /// used to read the reps.
        /// </summary>
        private const string RepInfoAreaId = "ID";

        /// <summary>
        /// Maps each rep configuration field id to its application; a bulk update field is resolved
        /// by looking up its id here.
        /// </summary>
        private static readonly KeyValuePair<int, ApplicationType>[] ConfigurationFields =
        {
            new KeyValuePair<int, ApplicationType>(RepUserFieldIds.WebConfiguration, ApplicationType.Web),
            new KeyValuePair<int, ApplicationType>(RepUserFieldIds.RasConfiguration, ApplicationType.Ras),
            new KeyValuePair<int, ApplicationType>(RepUserFieldIds.TabletConfiguration, ApplicationType.Tablet),
        };

        public void OnSave(IBusinessObject businessObject)
        {
            if (businessObject == null)
            {
                throw new ArgumentNullException("businessObject");
            }

            var toolkit = Toolkit(businessObject.Session.Services);
            // A missing toolkit and a business object that the toolkit rejects both end the hook
            // without a change, so the save or read goes on as usual.
            if (toolkit == null || !toolkit.IsBusinessObjectValidForProcessing(businessObject))
            {
                return;
            }

            toolkit.AssignConfigurationToRep(businessObject);
            Logger(businessObject.Session.Services).Info(string.Format(CultureInfo.InvariantCulture, "Configurations assigned to rep {0}.", businessObject.Uid));
        }

        public void OnRead(IBusinessObject businessObject)
        {
            if (businessObject == null)
            {
                throw new ArgumentNullException("businessObject");
            }

            var toolkit = Toolkit(businessObject.Session.Services);
            if (toolkit == null || !toolkit.IsBusinessObjectValidForProcessing(businessObject))
            {
                return;
            }

            toolkit.SetConfigurationIdFields(businessObject, toolkit.ReadAssignedConfigurationId(businessObject));
        }

        /// <summary>
        /// A bulk update of reps whose values are all configuration fields is the assignment of those configurations to
        /// the users of the reps that the query selects; it is done here (true). Any other bulk update is left to the
        /// core (false).
        /// </summary>
        public bool OnMassDataOperation(IServiceLocator services, ref string queryFormatXml, string defaultValuesFormatXml)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            var toolkit = Toolkit(services);
            var values = new XmlDocument();
            // LoadXml throws on malformed default values before any check runs. The check then
            // needs both the toolkit and a Table element whose short attribute is ID.
            values.LoadXml(defaultValuesFormatXml);
            var table = values.SelectSingleNode("//DefaultValues/Table") as XmlElement;
            if (toolkit == null || table == null || table.GetAttribute("short") != RepInfoAreaId)
            {
                return false;
            }

            var configurationIds = new Dictionary<ApplicationType, int>();
            // Example: a WebConfiguration field with text 12 and a TabletConfiguration field with
            // text 7 give {Web: 12, Tablet: 7}. A single field with text abc, or one whose pair
            // has the Value None, sends the whole update back to the core. A non-numeric fid
            // throws.
            foreach (XmlElement field in table.ParentNode.SelectNodes("Field"))
            {
                int fieldId = Int32.Parse(field.GetAttribute("fid"), CultureInfo.InvariantCulture);
                int configurationId;
                var configurationField = ConfigurationFields.FirstOrDefault(f => f.Key == fieldId);
                if (configurationField.Value == ApplicationType.None
                    || !Int32.TryParse(field.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out configurationId))
                {
                    return false;
                }
                // A second field for the same application overwrites the first.
                configurationIds[configurationField.Value] = configurationId;
            }

            // Without Field elements there is nothing to assign.
            if (configurationIds.Count == 0)
            {
                return false;
            }

            var query = new XmlDocument();
            query.LoadXml(queryFormatXml);
            var reps = services.GetInfoAreaService(RepInfoAreaId);
            // The first column of each selected row gives the rep's record id, and the user name
            // is read one rep at a time. Reps without a user name are skipped, and the query runs
            // only when the loop below enumerates it.
            var users = new QueryFormatXmlDeserializer(services).Deserialize(query.SelectSingleNode("//Query"))
                .Execute(services).Rows
                .Select(row => reps.Read(row[0].Uid.RecordId, RepUserFieldIds.UserName).Get(RepUserFieldIds.UserName))
                .Where(userName => !String.IsNullOrEmpty(userName));
            foreach (string userName in users)
            {
                // Users are assigned one by one; an exception stops the loop, and the earlier
                // users stay assigned.
                toolkit.ExecuteConfigurationAssignment(services, userName, configurationIds);
                Logger(services).Info(string.Format(CultureInfo.InvariantCulture, "Configurations assigned to user {0} by the bulk update.", userName));
            }

            return true;
        }

        private static IConfigurationAssignmentToolkit Toolkit(IServiceLocator services)
        {
            return services.TryGet<IConfigurationAssignmentToolkit>();
        }

        private static IConfigurationAssignmentLogger Logger(IServiceLocator services)
        {
            return services.Get<IConfigurationAssignmentLogger>();
        }
    }
}
