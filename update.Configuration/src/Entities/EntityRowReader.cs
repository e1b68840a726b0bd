namespace update.Configuration.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using update.Configuration.Data;
    using update.Configuration.Schema;

    /// <summary>
    /// Reads data rows from a database table and converts them to entities.
    /// </summary>
    internal class EntityRowReader : IEntityRowReader
    {
        private readonly TableSchema _tableSchema;
        private readonly IList<IEntityRowReader> _children = new List<IEntityRowReader>();
        
        private int _column;
        private DataRow _row;

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityRowReader"/> class.
        /// </summary>
        /// <param name="tableSchema">The table schema.</param>
        public EntityRowReader(TableSchema tableSchema)
        {
            if (tableSchema == null)
            {
                throw new ArgumentNullException("tableSchema");
            }

            _tableSchema = tableSchema;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityRowReader"/> class.
        /// </summary>
        /// <param name="tableName">The name of the table.</param>
        public EntityRowReader(string tableName)
        {
            if (tableName == null)
            {
                throw new ArgumentNullException("tableName");
            }

            _tableSchema = DatabaseSchema.Instance.TryGetBySqlName(tableName);
        }

        /// <summary>
        /// Gets the table schema.
        /// </summary>
        public TableSchema TableSchema
        {
            get
            {
                return _tableSchema;
            }
        }

        /// <summary>
        /// Gets or sets the current row.
        /// </summary>
        public DataRow Row
        {
            get
            {
                return _row;
            }

            set
            {
                _row = value;
                _column = 0;
            }
        }

        /// <summary>
        /// Gets or sets the column mappings.
        /// </summary>
        public IList<EntityReaderColumnMapping> ColumnMapping { get; set; }

        /// <summary>
        /// Gets or sets the alias to be used for linked tables.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Reads the specified row of data and writes the entities using the specified entity writer.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="writer">The writer.</param>
        public void ReadToEntityWriter(DataRow row, IEntityWriter writer)
        {
            writer.WriteStartEntity(_tableSchema.Name);
            ReadBodyToEntityWriter(row, writer);

            writer.WriteEnd();
        }

        /// <summary>
        /// Reads only the body of the specified row of data (all columns except IX* and SX*) and writes the properties using the specified entity writer.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="writer">The writer.</param>
        public void ReadBodyToEntityWriter(DataRow row, IEntityWriter writer)
        {
            foreach (EntityReaderColumnMapping entry in ColumnMapping)
            {
                int columnIndex = entry.ColumnIndex;
                ColumnSchema column = entry.Column;

                object value = null;
                if (columnIndex >= 0)
                {
                    value = row[columnIndex];
                    var dbNull = value as string;
                    if (System.DBNull.Value == value)
                    {
                        value = null;
                    }
                    else if (dbNull != null && column.TrimTrailingBlanks)
                    {
                        value = dbNull.TrimEnd();
                    }
                }

                if (value == null && column.DefaultValue != null)
                {
                    value = column.DefaultValue;
                }

                if (value != null)
                {
                    writer.WriteValue(column.Name, value);
                }
            }
        }

        /// <summary>
        /// Gets the child readers for one-to-one linked tables.
        /// </summary>
        public IList<IEntityRowReader> Children
        {
            get
            {
                return _children;
            }
        }

        /// <summary>
        /// Creates the column mapping and the child readers for the specified data table.
        /// </summary>
        /// <param name="table">The table.</param>
        public void Create(DataTable table)
        {
            if (ColumnMapping == null)
            {
                ColumnMapping = BuildColumnMapping(_tableSchema, table);
            }

            CreateChildren(table);
        }

        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <returns>The data.</returns>
        public int ReadInt32()
        {
            return Convert.ToInt32(Read(), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <returns>The data.</returns>
        public string ReadString()
        {
            return Convert.ToString(Read(), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reads the data.
        /// </summary>
        /// <returns>The data.</returns>
        public DateTime ReadDateTime()
        {
            return Convert.ToDateTime(Read(), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Reads the current column and advances to the next column.
        /// </summary>
        /// <returns>The data in the current column.</returns>
        public object Read()
        {
            EntityReaderColumnMapping entry = ColumnMapping[_column++];
            if (entry.ColumnIndex < 0)
            {
                return entry.Column.DefaultValue;
            }

            object value = Row[entry.ColumnIndex];
            if (System.DBNull.Value == value)
            {
                return null;
            }

            return value;
        }
        
        private void CreateChildren(DataTable table)
        {
            _children.Clear();
            CreateChildren(table, TableSchema);
        }

        private void CreateChildren(DataTable table, TableSchema tableSchema)
        {
            if (tableSchema == null)
            {
                return;
            }

            if (tableSchema.BaseTableName != null)
            {
                CreateChildren(table, DatabaseSchema.Instance.TryGetByName(tableSchema.BaseTableName));
            }

            if (tableSchema.Children == null)
            {
                return;
            }

            foreach (TableChild tableChild in tableSchema.Children)
            {
                if (tableChild.LinkType == TableLinkType.OneToOne)
                {
                    TableSchema childTableSchema = DatabaseSchema.Instance.TryGetByName(tableChild.TableName);
                    if (childTableSchema != null)
                    {
                        var entityRowReader = new EntityRowReader(childTableSchema);
                        entityRowReader.Create(table);
                        _children.Add(entityRowReader);
                    }
                }
            }
        }

        private static void BuildBaseColumns(List<ColumnSchema> columns, TableSchema tableSchema)
        {
            if (tableSchema == null)
            {
                return;
            }

            if (tableSchema.BaseTableName != null)
            {
                BuildBaseColumns(columns, DatabaseSchema.Instance.TryGetByName(tableSchema.BaseTableName));
            }

            if (tableSchema.Columns != null)
            {
                columns.AddRange(tableSchema.Columns);
            }
        }

        private IList<EntityReaderColumnMapping> BuildColumnMapping(TableSchema tableSchema, DataTable table)
        {
            IList<ColumnSchema> columns = tableSchema.Columns;

            if (tableSchema.BaseTableName != null)
            {
                var columnsList = new List<ColumnSchema>();
                BuildBaseColumns(columnsList, tableSchema);
                columns = columnsList;
            }

            var columnMapping = new EntityReaderColumnMapping[columns.Count];
            var i = 0;
            foreach (ColumnSchema columnSchema in columns)
            {
                var columnIndex = -1;
                if (Alias != null)
                {
                    columnIndex = table.ToColumnIndex(string.Format(CultureInfo.CurrentCulture, "{0}_{1}", Alias, columnSchema.SqlName));
                }

                if (columnIndex < 0)
                {
                    columnIndex = table.ToColumnIndex(columnSchema.SqlName);
                }

                columnMapping[i++] = new EntityReaderColumnMapping { Column = columnSchema, ColumnIndex = columnIndex };
            }

            return columnMapping;
        }
    }

    /// <summary>
    /// Reads data rows from a database table and converts them to entities.
    /// </summary>
    /// <typeparam name="T">The type of entities to read.</typeparam>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    internal class EntityRowReader<T> : EntityRowReader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EntityRowReader&lt;T&gt;"/> class.
        /// </summary>
        public EntityRowReader()
            : base(DatabaseSchema.Instance.TryGetByType(typeof(T)))
        {
        }
    }
}
