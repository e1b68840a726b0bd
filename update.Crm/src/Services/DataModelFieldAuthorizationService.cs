namespace update.Crm.Services
{
    using update.Crm.Contracts.Services;
    using update.Crm.Core.Contracts;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Crm.Contracts;

    /// <summary>
    /// Service that is used to check if CRM configuration fields are allowed to read.
    /// </summary>
    [Export(typeof(IDataModelFieldAuthorizationService), Scope = "update/Application/CrmBase")]
    internal sealed class DataModelFieldAuthorizationService : IDataModelFieldAuthorizationService
    {
        #region Fields

        private readonly IServiceLocator _services;

        #endregion



        public DataModelFieldAuthorizationService(IServiceLocator services)
        {
            _services = services;
        }



        /// <summary>
        /// Decides whether the given field is allowed to read or not.
        /// </summary>
        /// <param name="fieldDetails">The field details.</param>
        /// <returns><c>True</c> if the field is allowed, <c>false</c> otherwise.</returns>
        public bool FieldIsAllowed(DataModelFieldDetails fieldDetails)
        {
            var deploymentState = _services.TryGet<IConfigurationDeploymentState>();
            // When no deployment state service is registered, configuration is treated as coming
            // from the database.
            bool configurationFromDatabase = deploymentState != null ? deploymentState.ConfigurationFromDatabase : true;
            if (_services.Get<ICrmBaseApplication>().IsEnterpriseVersion && configurationFromDatabase)
            {
                return true;
            }

            return !IsConfigurationField(fieldDetails);
        }

        private static bool IsConfigurationField(DataModelFieldDetails fieldDetails)
        {
            return (fieldDetails.Attributes & DataModelFieldAttribute.CrmConfiguration) != 0;
        }
    }
}
