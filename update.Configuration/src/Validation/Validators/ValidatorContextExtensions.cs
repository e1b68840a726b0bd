/*
 * Gives the validators one shared database connection and a set of existence checks on named
 * configuration units. GetConnection opens a connection the first time it is needed and stores it
 * on the validation context. CreateDao builds every DAO on that stored connection. Each Exists
 * method builds a fresh DAO, looks the name up in the context's scope, and treats a non-null
 * result as "exists".
 */
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;

namespace update.Configuration.Validation.Validators
{
    /// <summary>
    /// Responsible for providing helper methods to the configuration validators.
    /// </summary>
    internal static class ValidatorContextExtensions
    {
        #region Methods

        /// <summary>
        /// Every DAO made here shares the same connection, so all validators working on one context
        /// share it too.
        /// </summary>
        public static TDao CreateDao<TDao>(this IValidatorContext context) where TDao : IDataAccessObject, new()
        {
            return DaoTools.CreateDao<TDao>(context.GetConnection());
        }

        /// <summary>
        /// The context must really be a ValidationContext, because the cast throws for any other
        /// IValidatorContext. The connection is opened once and kept on the context. After that,
        /// every call returns the same object until something else clears vc.Connection.
        /// </summary>
        public static IDatabaseConnection GetConnection(this IValidatorContext context)
        {
            var vc = (ValidationContext)context;

            if (vc.Connection == null)
            {
                vc.Connection = Data.Database.OpenConnection();
            }

            return vc.Connection;
        }

        /// <summary>
        /// Does the full template read through GetActionTemplate and throws the entity away.
        /// Callers that need the template itself should call GetActionTemplate directly.
        /// </summary>
        public static bool ExistsActionTemplate(this IValidatorContext context, string name)
        {
            return context.GetActionTemplate(name) != null;
        }

        public static ActionTemplate GetActionTemplate(this IValidatorContext context, string name)
        {
            return context.CreateDao<ActionTemplateDao>().ReadByName(context, name);
        }

        public static bool ExistsTableCaption(this IValidatorContext context, string tableCaptionName)
        {
            return context.CreateDao<TableCaptionDao>().ReadByName(context, tableCaptionName, false) != null;
        }

        public static bool ExistsMenuItem(this IValidatorContext context, string menuName)
        {
            return context.CreateDao<MenuItemDao>().ReadByName(context, menuName) != null;
        }

        public static bool ExistsSearchAndList(this IValidatorContext context, string searchAndListName)
        {
            return context.CreateDao<SearchAndListDao>().ReadByName(context, searchAndListName) != null;
        }

        public static bool ExistsExpand(this IValidatorContext context, string expandName)
        {
            return context.CreateDao<ExpandDao>().ReadByName(context, expandName) != null;
        }

        /// <summary>
        /// Unlike the other lookups, the form DAO receives the context cast to IConfigIdHierarchy,
        /// so the context also has to implement that interface.
        /// </summary>
        public static bool ExistsForm(this IValidatorContext context, string formName)
        {
            return context.CreateDao<FormDao>().ReadByName((Contracts.IConfigIdHierarchy)context, formName) != null;
        }

        public static bool ExistsFilter(this IValidatorContext context, string filterName)
        {
            return context.CreateDao<FilterDao>().ReadByName(context, filterName) != null;
        }

        public static bool ExistsHeaderGroup(this IValidatorContext context, string headerGroupName)
        {
            return context.CreateDao<HeaderGroupDao>().ReadByName(context, headerGroupName) != null;
        }

        /// <summary>
        /// Field groups are looked up with FindByName, not ReadByName. A non-null result still
        /// means the group exists.
        /// </summary>
        public static bool ExistsFieldGroup(this IValidatorContext context, string fieldGroupName)
        {
            return context.CreateDao<FieldGroupDao>().FindByName(context, fieldGroupName) != null;
        }

        public static bool ExistsImage(this IValidatorContext context, string imageName)
        {
            return context.CreateDao<ImageDao>().ReadByName(context, imageName) != null;
        }

        /// <summary>
        /// Asks the text group DAO for a parent match by name, not a direct match in the current
        /// scope.
        /// </summary>
        public static bool ExistTextGroupInParent(this IValidatorContext context, string textGroupName)
        {
            return context.CreateDao<TextGroupDao>().ReadParentByName(context, textGroupName) != null;
        }
        #endregion
    }
}
