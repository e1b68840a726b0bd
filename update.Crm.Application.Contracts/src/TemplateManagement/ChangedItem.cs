using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
    /// <summary>
    /// ChangedItem pairs the old id of an item with its new id.
    /// </summary>
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace = "http://schema.vendor.example/vendor.eight/data")]
    public class ChangedItem : IEquatable<ChangedItem>, ICloneable
    {
        string _oldId;
        string _newId;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ChangedItem()
        {
        }

        /// <summary>
        /// Fully initializing constructor
        /// </summary>
        public ChangedItem(string oldId,
                                         string newId)
        {
            _oldId = oldId;
            _newId = newId;
        }

        /// <summary>
        /// Clone constructor.  Performs a "deep" clone.  
        /// <param name="toClone">Caller's clone source. Can't be null. Instance of type <see cref="ChangedItem"/>.</param>
        /// </summary>
        public ChangedItem(ChangedItem toClone)
        {
            _oldId = ObjectTools.Clone(toClone._oldId);
            _newId = ObjectTools.Clone(toClone._newId);
        }

        /// <summary>
        /// oldId property.
        /// </summary>
        [DataMember]
        public string oldId
        {
            get { return _oldId; }
            set { _oldId = value; }
        }

        /// <summary>
        /// newId property.
        /// </summary>
        [DataMember]
        public string newId
        {
            get { return _newId; }
            set { _newId = value; }
        }

        #region IEquatable<ChangedItem> Implementation

        /// <summary>
        /// IEquatable[T].Equals(T) implementation
        /// </summary>
        public bool Equals(ChangedItem other)
        {
            return Equals((Object)other);
        }

        /// <summary>
        /// Internal instance comparer. 
        /// <param name="other">Other object to compare against.  Must be non-null</param>
        /// </summary>
        protected bool IsEquals(ChangedItem other)
        {
            return ObjectTools.Equals(_oldId, other._oldId)
                && ObjectTools.Equals(_newId, other._newId)
            ;
        }

        /// <summary>
        /// Ovewritten Equals() method
        /// </summary>
        public override bool Equals(object obj)
        {
            ChangedItem h = obj as ChangedItem;
            return h != null && IsEquals(h);
        }

        /// <summary>
        /// Overwritten GetHashCode() method
        /// </summary>
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_oldId)
                + ObjectTools.GetHashCode(_newId)
            ;
        }

        #endregion IEquatable<ChangedItem> implementation

        #region Cloning/Applying
        /// <summary>
        /// Copies all fields from the other item.
        /// </summary>
        /// <param name="other">Item to copy from.  Must be non-null</param>
        public void Apply(ChangedItem other)
        {
            _oldId = other._oldId;
            _newId = other._newId; 
        }
        public void ApplyNonNulls(ChangedItem other)
        {
            if (!Object.Equals(other._oldId, null))
            {
                _oldId = other._oldId;
            }
            if (!Object.Equals(other._newId, null))
            {
                _newId = other._newId;
            }
        }
        /// <summary>
        /// Type-safe clone method.  A wrapper for the constructor.
        /// </summary>
        protected virtual object MakeClone()
        {
            return new ChangedItem(this);
        }
        /// <summary>
        /// Type safe clone method.
        /// </summary>
        public ChangedItem Clone()
        {
            return (ChangedItem)MakeClone();
        }
        /// <summary>
        /// Interface clone method.
        /// </summary>
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion

    }
}
