/*
 * Describes how rows of one table are turned into entities in an IEntityWriter: how a row's key is
 * found (a column index or a builder function), which row reader converts the row, and how its
 * group of entities is bracketed. Write either hands the row to a custom Action or writes a start
 * entity, the row body, the children and an end. WriteGroupStart and WriteGroupEnd wrap the group
 * in a collection only when the link is not one-to-one. The generic subclass finds the table
 * schema from the entity type and creates a typed row reader.
 */
namespace update.Configuration.Entities
{
    using System;
    using System.Data;
    using update.Configuration.Entities;
    using System.Globalization;
    using update.Configuration.Schema;
    using update.Configuration.Caches;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
	using System.Configuration;

    internal class EntityReaderInfo
    {
        /// <summary>
        /// Defaults are no key column, a one-to-many link and automatic writing of child rows.
        /// </summary>
        public EntityReaderInfo()
        {
            this.KeyColumn = -1;
            this.LinkType = TableLinkType.OneToMany;
            this.AutoAddChildren = true;
        }
        public int KeyColumn { get; set; }
        public Func<DataRow, object> KeyBuilder { get; set; }
        public IEntityRowReader Reader { get; protected set; }
        public TableSchema TableSchema { get; set; }

        public Func<DataRow, DataRow, bool> Filter { get; set; }

        public Action<DataRow, IEntityRowReader, IEntityWriter> Action { get; set; }
        public TableLinkType LinkType { get; set; }
        public bool AutoAddChildren { get; set; }

        private string _alias;
        public string Alias
        {
            get { return _alias; }
            // Setting Alias after the reader exists forwards the value to the reader. The generic
            // constructor copies the alias at creation time, which is still unset then.
            set
            {
                _alias = value;
                if (this.Reader != null) { this.Reader.Alias = _alias; }
            }
        }
        public object Key { get; set; }
        public bool HasKey { get { return (this.KeyBuilder != null) || this.KeyColumn >= 0; } }

        public override string ToString()
        {
            return String.Format(CultureInfo.CurrentCulture, "Column {0} key of {1}", this.KeyColumn, this.TableSchema == null ? "???" : this.TableSchema.Name);
        }

        /// <summary>
        /// KeyBuilder takes precedence over KeyColumn. For example, with KeyColumn 2 and no
        /// builder, the result is row[2]. With neither set, the method throws, which matches HasKey
        /// being false.
        /// </summary>
        public object GetKey(DataRow row)
        {
            if (this.KeyBuilder != null) { return this.KeyBuilder(row); }
            if (this.KeyColumn >= 0) { return row[this.KeyColumn]; }
            throw new InvalidOperationException("Can't get a key if neither a column nor a key builder function is specified.");
        }

        /// <summary>
        /// When Action is set, needsWriteEnd stays false, so this method emits no WriteEnd and the
        /// Action itself handles any entity bracketing. Children are then written at whatever level
        /// the Action leaves the writer.
        /// </summary>
        public virtual void Write(IEntityWriter writer, DataRow row)
        {
            bool needsWriteEnd = false;
            if (this.Action != null)
            {
                this.Action(row, this.Reader, writer);
            }
            else
            {
                writer.WriteStartEntity(this.TableSchema.Name);
                needsWriteEnd = true;
                this.Reader.ReadBodyToEntityWriter(row, writer);
            }

            if (this.AutoAddChildren && this.Reader != null)
            {
                foreach (var child in this.Reader.Children)
                {
                    child.ReadToEntityWriter(row, writer);
                }
            }

            // The end is written after the children, so the child entities nest inside this row's
            // entity.
            if (needsWriteEnd)
            {
                writer.WriteEnd();
            }
        }

        /// <summary>
        /// WriteGroupStart and WriteGroupEnd use the same skip conditions, so each
        /// WriteStartCollection is matched by exactly one WriteEnd.
        /// </summary>
        public virtual void WriteGroupStart(IEntityWriter writer)
        {
            if (this.LinkType == TableLinkType.OneToOne) { return; }
            if (this.TableSchema == null) { return; }
            writer.WriteStartCollection(this.TableSchema.Name);
        }

        public virtual void WriteGroupEnd(IEntityWriter writer)
        {
            if (this.LinkType == TableLinkType.OneToOne || this.TableSchema == null) { return; }
            writer.WriteEnd();
        }
    }

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification="Reviewed. Suppression is OK here.")]
    internal class EntityReaderInfo<T> : EntityReaderInfo
        where T : class, IEntity, new()
    {
        /// <summary>
        /// Throws if DatabaseSchema has no table registered for T, so a missing mapping fails when
        /// the object is built rather than later during writing.
        /// </summary>
        public EntityReaderInfo()
        {
            this.TableSchema = Schema.DatabaseSchema.Instance.TryGetByType(typeof(T));
            if (this.TableSchema == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "No schema is associated with type '{0}'.", typeof(T).FullName));
            }
            this.Reader = new EntityRowReader<T> { Alias = this.Alias };
        }
    }
}
