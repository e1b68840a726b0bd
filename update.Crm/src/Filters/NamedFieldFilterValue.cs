namespace update.Crm.Filters
{
    using update.Crm.Contracts;
    using update.Crm.Contracts.Services;
    using update.Crm.Data;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Services;

    /// <summary>
    /// A <see cref="IFilterValue"/> that holds filter values mapped to fieldnames instead of field uids. This class cannot be inherited.
    /// </summary>
    public sealed class NamedFieldFilterValue : FieldIdFilterValue, INamedField, IPreparableField
    {
        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        /// <value>The name of the field.</value>
        public string FieldName { get; set; }

        /// <summary>
        /// Indicates whether the implementing instance has been prepared via a call to <see cref="IFilterValue.Prepare"/> or not.
        /// </summary>
        /// <value><c>true</c> if the instance has been prepared; otherwise, <c>false</c>.</value>
        public bool IsPrepared { get; set; }

        /// <summary>
        /// Creates a deep clone of a <see cref="IFilterValue"/> instance.
        /// </summary>
        /// <returns>A deep clone of another <see cref="IFilterValue"/> instance.</returns>
        public override object Clone()
        {
            // The clone starts unprepared; BuildClone copies only the base state and FieldName,
            // never IsPrepared.
            NamedFieldFilterValue clone = new NamedFieldFilterValue();
            this.BuildClone(clone);
            return clone;
        }

        /// <summary>
        /// Builds a deep clone of a <see cref="FieldIdFilterValue"/> instance.
        /// </summary>
        /// <param name="clone">A reference to build a deep clone into.</param>
        protected override void BuildClone(FieldIdFilterValue clone)
        {
            // The base part is copied first so the field name set afterwards is kept on the new
            // instance.
            base.BuildClone(clone);
            ((NamedFieldFilterValue)clone).FieldName = this.FieldName;
        }

        /// <summary>
        /// Formats this instance as a statement conforming with the page filter format.
        /// </summary>
        /// <returns>A <see cref="string"/> containing the statement of this instance.</returns>
        public override string ToString()
        {
            // Once prepared, the base output replaces the name form, so the statement text shifts
            // from a field name to the base form.
            if (this.IsPrepared)
            {
                return base.ToString();
            }

            if ((this.Function == FilterValueFunction.None))
            {
                // Without a function, the statement is the field name as returned by
                // FieldNames.Quoted.
                return FieldNames.Quoted(this.FieldName);
            }

            // With a function, the function's own format wraps the field name in place of the
            // field id.
            return this.Function.GetFunction().Format(this, this.FieldName);
        }
    }
}
