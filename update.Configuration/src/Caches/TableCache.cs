/*
 * Caches the configuration's tables and translates between table ids, info area ids, designer
 * field ids and CRM field ids. Init loads the entities, and then BuildTables indexes the tables by
 * info area id and rewrites each field's associated CRM field id in place. Lookups go through the
 * two indexers and then through the table's field collection; the instance methods delegate to the
 * static GetFieldId and GetCrmFieldId once a table is found. Most misses yield null or -1, but
 * GetFieldId throws ConfigurationException when the info area or the CRM field cannot be resolved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Configuration.Entities;
using update.Configuration.Exceptions;
using update.Configuration.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Logging;

namespace update.Configuration.Caches
{
    internal class TableCache : EntityCache<Table>
    {
        /// <summary>
        /// Null until Init, and the string indexer treats that as a miss. Keys use the default,
        /// case-sensitive string comparer.
        /// </summary>
        private IDictionary<string, Table> _tablesByName;

        /// <summary>
        /// Gets the table cache of the current configuration.
        /// </summary>
        /// <value>The Tables config entity cache.</value>
        /// <exception cref="ConfigurationException">Table cache not hooked up.</exception>
        public static TableCache Current
        {
            get { return ConfigurationApplication.Current.GetEntityCache<Table, TableCache>(); }
        }

        /// <summary>
        /// Looks up the table id in Entities. Negative ids are rejected without a lookup, and any
        /// miss returns null.
        /// </summary>
        public Table this[int tableId]
        {
            get
            {
                Table table;
                if (tableId >= 0 && Entities.TryGetById(tableId, out table))
                    return table;
                return null;
            }
        }
        /// <summary>
        /// Unlike the id indexer, a null argument throws, while an unknown or not yet indexed info
        /// area returns null.
        /// </summary>
        public Table this[[NotNull]string infoAreaId]
        {
            get
            {
                if (infoAreaId == null)
                    throw new ArgumentNullException("infoAreaId");

                Table table = null; 
                if(_tablesByName != null)
                    _tablesByName.TryGetValue(infoAreaId, out table);

                return table;
            }
        }

        /// <summary>
        /// Init the entity cache.
        /// </summary>
        /// <param name="config">External configuration loader.</param>
        public override void Init(Configuration config)
        {
            base.Init(config);
            BuildTables();
        }

        /// <summary>
        /// This overload takes a CRM field id and resolves it through FromCrmId, exactly as
        /// GetFieldByCrmFieldId(string, int) does.
        /// </summary>
        [CanBeNull]
        public Field GetField(string infoAreaId, int crmFieldId)
        {
            Table table = this[infoAreaId];
            if (table == null)
                return null;

            return table.Fields.FromCrmId(crmFieldId);
        }

        /// <summary>
        /// This overload takes the designer field id and resolves it through FromId, unlike the
        /// string-keyed GetField.
        /// </summary>
        [CanBeNull]
        public Field GetField(int tableId, int fieldId)
        {
            Table table = this[tableId];
            if (table == null)
                return null;

            return table.Fields.FromId(fieldId);
        }

        [CanBeNull]
        public Field GetFieldByCrmFieldId(string infoAreaId, int crmFieldId)
        {
            Table table = this[infoAreaId];
            if (table == null)
                return null;

            return table.Fields.FromCrmId(crmFieldId);
        }

        [CanBeNull]
        public Field GetFieldByCrmFieldId(int tableId, int crmFieldId)
        {
            Table table = this[tableId];
            if (table == null)
                return null;

            return table.Fields.FromCrmId(crmFieldId);
        }

        /// <summary>
        /// Negative ids return null silently; a non-negative id with no table logs a warning and
        /// returns null.
        /// </summary>
        public string TableIdToInfoAreaId(int tableId)
        {
            if (tableId < 0)
                return null;
            var table = this[tableId];
            if (table == null)
            {
                if(tableId >= 0)
                    Log.Current.Warning(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Invalid table id {0}.", tableId));
                return null;
            }
            
            return table.InfoAreaId;
        }

        /// <summary>
        /// Null, empty and unknown info area ids all map to -1.
        /// </summary>
        public int InfoAreaIdToTableId(string infoAreaId)
        {
            if (String.IsNullOrEmpty(infoAreaId))
                return -1;

            var table = this[infoAreaId];
            if (table == null)
                return -1;

            return table.Id;
        }

        /// <summary>
        /// Only a null or empty info area returns -1. An unknown info area or an unknown CRM field
        /// throws ConfigurationException.
        /// </summary>
        public int GetFieldId(string infoAreaId, int crmFieldId)
        {
            if (String.IsNullOrEmpty(infoAreaId))
                return -1;

            var table = this[infoAreaId];
            if (table == null)
                throw new ConfigurationException(String.Format(CultureInfo.InvariantCulture, "Invalid infoarea {0}. Likely the data model has to be updated in CRM.designer!", infoAreaId));

            return GetFieldId(table, crmFieldId);
        }

        /// <summary>
        /// Falls back to -1 only for an unknown table. Once the table exists, an unknown CRM field
        /// still throws through the static GetFieldId.
        /// </summary>
        public int GetFieldIdOrDefault(int tableId, int crmFieldId)
        {
            var table = this[tableId];
            if (table != null)
                return GetFieldId(table, crmFieldId);
            return -1;
        }

        /// <summary>
        /// Every miss returns -1. An unknown table is silent, and an unknown field is logged by the
        /// static overload.
        /// </summary>
        public int GetCrmFieldId(string infoAreaId, int fieldId)
        {
            if (String.IsNullOrEmpty(infoAreaId))
                return -1;

            var table = this[infoAreaId];
            if (table == null)
                return -1;

            return GetCrmFieldId(table, fieldId);
        }

        public int GetCrmFieldId(int tableId, int fieldId)
        {
            var table = this[tableId];
            if (table == null)
                return -1;

            return GetCrmFieldId(table, fieldId);
        }

        /// <summary>
        /// A missing field collection or field gives -1, with a warning only when fieldId is
        /// non-negative, so -1 can be passed through as "no field" without a log entry.
        /// </summary>
        public static int GetCrmFieldId(Table table, int fieldId)
        {
            Field field = null;
            if(table.Fields != null)
                field = table.Fields.FromId(fieldId);

            if (field == null)
            {
                if(fieldId >= 0)
                    Log.Current.Warning(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Invalid designer field id {0} in infoarea {1}.", fieldId, table.InfoAreaId));
                return -1;
            }

            return field.CrmFieldId;
        }

        /// <summary>
        /// Strict counterpart of GetCrmFieldId: a missing field collection or field throws instead
        /// of returning -1.
        /// </summary>
        public static int GetFieldId(Table table, int crmFieldId)
        {
            Field field = null;
            if (table.Fields != null)
                field = table.Fields.FromCrmId(crmFieldId);
            
            if (field == null)
                throw new ConfigurationException(String.Format(CultureInfo.InvariantCulture, "Invalid crm field id {0} in infoarea {1}. The super user should update the web.designer datamodel", crmFieldId, table.InfoAreaId));
            
            return field.Id;
        }

        private void BuildTables()
        {
            _tablesByName = new Dictionary<string, Table>();
            foreach (Table table in Entities)
            {
                // A deleted table is indexed only if its info area has no entry yet, while a live
                // table always overwrites. So a live table wins over deleted ones in any order.
                // Among several live tables the last one wins, and among deleted ones only the
                // first.
                if (table.Deleted)
                {
                    if (!_tablesByName.ContainsKey(table.InfoAreaId))
                        _tablesByName[table.InfoAreaId] = table;
                }
                else
                    _tablesByName[table.InfoAreaId] = table;

                // Resolve Associated CrmFieldIds
                if (table.Fields != null)
                {
                    foreach (var field in table.Fields)
                    {
                        // Associated ids are stored as base CRM ids. Each is replaced by the
                        // CrmFieldId of the field whose base id matches and is left unchanged when
                        // none matches; the field entities are modified in place.
                        if (field.AssociatedCrmFieldId >= 0)
                        {
                            var baseField = table.Fields.FromCrmBaseId(field.AssociatedCrmFieldId);
                            if (baseField != null)
                                field.AssociatedCrmFieldId = baseField.CrmFieldId;
                        }
                    }
                }
            }
        }
    }
}
