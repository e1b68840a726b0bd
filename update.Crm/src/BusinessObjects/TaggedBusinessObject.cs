using System;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    ///     Represents a goodie class for bundling a business object with a tag of a given type.
    /// </summary>
    public class TaggedBusinessObject<T> : BusinessObjectBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="TaggedBusinessObject{T}" /> class.
        /// </summary>
        public TaggedBusinessObject(IBusinessObject underlying) : base(underlying) {}

        /// <summary>
        /// Private on purpose: only CreateInstance builds a bare instance from an info area, with
        /// no tag and no underlying record.
        /// </summary>
        private TaggedBusinessObject(IInfoAreaService infoArea) : base(infoArea) {}

        /// <inheritdoc />
        public override IBusinessObject CreateInstance() { return new TaggedBusinessObject<T>(InfoArea); }

        /// <summary>
        ///     Gets or sets the tag.
        /// </summary>
        public T Tag { get; set; }

        /// <inheritdoc />
        public override object Clone()
        {
            // Tag is a plain property, so the base clone does not carry it over and it is set
            // again below.
            var clone = (TaggedBusinessObject<T>)base.Clone();

            var tag = Tag;
            // A tag that implements ICloneable is deep-copied, and any other tag is shared by
            // reference between the original and the clone.
            var cloneable = tag as ICloneable;
            if (cloneable != null)
                tag = (T)cloneable.Clone();

            clone.Tag = tag;

            return clone;
        }
    }
}
