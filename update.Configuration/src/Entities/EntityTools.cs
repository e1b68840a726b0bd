namespace update.Configuration.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using update.Configuration.Dao;
    using update.Configuration.Contracts;
    using update.Configuration.Schema;

    /// <summary>
    /// Provides helper methods that provide configuration entities.
    /// </summary>
    internal static class EntityTools
    {
        /// <summary>
        /// Maps each entity class to its unit-type code by exact runtime type, so a subclass of a
        /// listed type does not match. ToEntityType scans this table for the first entry with a
        /// given code, so each code should appear at most once here, or the reverse lookup becomes
        /// ambiguous.
        /// </summary>
        private static readonly IDictionary<Type, UnitType> _unitTypesByEntityType = new Dictionary<Type, UnitType>
        {
             { typeof(FieldGroup), UnitType.FieldGroup },
             { typeof(FieldControl), UnitType.FieldControl },
             { typeof(SearchAndList), UnitType.SearchAndList },
             { typeof(Expand), UnitType.Expand },
             { typeof(TreeView), UnitType.TreeView },
             { typeof(TableCaption), UnitType.TableCaption },
             { typeof(Image), UnitType.Image },
             { typeof(Button), UnitType.Button },
             { typeof(HeaderGroup), UnitType.HeaderGroup },
             { typeof(Header), UnitType.Header },
             { typeof(InfoArea), UnitType.InfoArea },
             { typeof(FieldLabel), UnitType.FieldLabel },
             { typeof(Script), UnitType.Script },
             { typeof(QuickSearch), UnitType.QuickSearch },
             { typeof(ActionTemplate), UnitType.Action },
             { typeof(MenuItem), UnitType.MenuItem },
             { typeof(DocumentGroup), UnitType.DocumentGroup },
             { typeof(Query), UnitType.Query },
             { typeof(Analysis), UnitType.Analysis },
             { typeof(TextGroup), UnitType.TextGroup },
             { typeof(TextGroupText), UnitType.TextGroupText },
             { typeof(Form), UnitType.Form },
             { typeof(LegacyFormControl), UnitType.FormControl },
             { typeof(WebConfigLayout), UnitType.WebConfigLayout },
             { typeof(WebConfigParameter), UnitType.WebConfigParameter },
             { typeof(WebConfigParameterValue), UnitType.WebConfigParameterValue },
             { typeof(Wizard), UnitType.Wizard },
             { typeof(WizardStep), UnitType.WizardStep },
             { typeof(ProcessAsk), UnitType.ProcessAsk },
             { typeof(ProcessContinue), UnitType.ProcessContinue },
             { typeof(PdaTable), UnitType.PdaTable },
             { typeof(Table), UnitType.Table },
             { typeof(Field), UnitType.Field },
             { typeof(Filter), UnitType.Filter },
             { typeof(AnalysisCategory), UnitType.AnalysisCategory },
             { typeof(AnalysisFunction), UnitType.AnalysisFunction },
             { typeof(Timeline), UnitType.Timeline },
             { typeof(AttributeList), UnitType.AttributeList },
             { typeof(Link), UnitType.Link },
             { typeof(Package), UnitType.Package },
             { typeof(AnalysisChartType), UnitType.AnalysisChartType },
             { typeof(LoginLanguage), UnitType.LoginLanguage },
             { typeof(DefaultUserSetting), UnitType.DefaultUserSetting },
             { typeof(ConfigurationInfo), UnitType.ConfigurationInfo },
             { typeof(User), UnitType.User },
             { typeof(Process), UnitType.Process },
             { typeof(ProcessStep), UnitType.ProcessStep },
             { typeof(LegacyForm), UnitType.FormLayout },
             { typeof(ClientDataModel), UnitType.ClientDataModel },
             { typeof(OfflineDataSet), UnitType.OfflineDataSet },
             { typeof(Login), UnitType.Login },
             { typeof(Setting), UnitType.Setting }
        };

        /// <summary>
        /// Gets a lookup of configuration entities. The lookup is populated with the provided options.
        /// </summary>
        /// <typeparam name="T">The type of entity to look for.</typeparam>
        /// <param name="config">The configuration.</param>
        /// <param name="options">The options used for looking up and loading the entities.</param>
        /// <returns>A lookup with entities of specified type.</returns>
        public static IEnumerable<T> Find<T>(this Configuration config, FindOptions<T> options = null) where T : EntityBase, new()
        {
            // The XML store is checked first, so if both storage settings are on, the database is
            // never used and the options argument is ignored.
            if (Settings.Current.ConfigurationFromXmlStorage)
            {
                // Configuration id -10 is not read from the XML cache as it stands; it is replaced
                // by the configuration that Configuration.Create derives from it with 0.
                if (config.Id == -10)
                {
                    config = Configuration.Create(config, 0);
                }

                // The root node name is the schema name plus "Collection", for example a table
                // schema named "Link" is read from the "LinkCollection" node. TryGetByType must
                // find a schema for T, or this line throws NullReferenceException.
                string entityName = DatabaseSchema.Instance.TryGetByType(typeof(T)).Name + "Collection";
                using (var reader = new XmlNodeReader(config.XmlCache.GetRootNode(entityName)))
                {
                    // Read is expected to materialize its result, because the reader is disposed
                    // as soon as this returns; a lazily evaluated sequence would be enumerated
                    // after disposal.
                    return EntityXmlTools.Read<T>(reader);
                }
            }
            else if (Settings.Current.ConfigurationFromDatabase)
            {
                return DaoTools.Find<T>(config, options);
            }
            else
            {
                // Reached when neither storage setting is on.
                throw new NotSupportedException("Unsupported data source for configuration data.");
            }
        }

        /// <summary>
        /// Performs explict loading of the specified entity.
        /// </summary>
        /// <typeparam name="T">The type of the entity.</typeparam>
        /// <param name="entity">The entity to load. If the entity is already loaded, this methodhas no effect.</param>
        /// <exception cref="NotSupportedException">We are loading from xml storage and this entity is not loaded in the lookup.</exception>
        public static void LoadEntity<T>(T entity) where T : EntityBase
        {
            // Entities that do not support lazy loading, and entities already loaded, are returned
            // unchanged, so this call is a no-op for them in any storage mode.
            var lazyLoaded = entity as ILazyLoadableEntity;
            if (lazyLoaded == null || lazyLoaded.IsLoaded)
            {
                return;
            }

            if (Settings.Current.ConfigurationFromDatabase)
            {
                DaoTools.LoadEntity(entity);
            }
            else
            {
                // With XML storage every entity is expected to arrive fully loaded, so an unloaded
                // lazy entity cannot be completed here.
                throw new NotSupportedException("Cannot lazy-load entities when we have no database.");
            }
        }

        /// <summary>
        /// Gets the update.Configuration.Contracts.UnitType for a given entity.
        /// </summary>
        /// <param name="entity">The update.Configuration.Entities entity.</param>
        /// <returns>The update.Configuration.Contracts.UnitType corresponding to the entity.</returns>
        public static UnitType ToUnitType(this IEntity entity)
        {
            UnitType unitType;
            // A null entity or an unmapped type yields default(UnitType) instead of throwing, so
            // callers cannot tell "unmapped" apart from the enum's zero value.
            return entity != null && _unitTypesByEntityType.TryGetValue(entity.GetType(), out unitType) ?
                unitType : default(UnitType);
        }

        /// <summary>
        /// Gets the update.Configuration.Entities entity type for a given update.Configuration.Contracts.UnitType.
        /// </summary>
        /// <param name="unitType">The update.Configuration.Contracts.UnitType.</param>
        /// <returns>The update.Configuration.Entities entity type, or null if none matches.</returns>
        public static Type ToEntityType(this UnitType unitType)
        {
            // Linear scan over the table; returns null when no entry carries this code.
            foreach (var pair in _unitTypesByEntityType)
            {
                if (pair.Value == unitType)
                {
                    return pair.Key;
                }
            }

            return null;
        }
    }
}
