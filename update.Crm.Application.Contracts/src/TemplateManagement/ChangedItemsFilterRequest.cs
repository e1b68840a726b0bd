using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
    /// <summary>
    /// Changedtype is the type of items to check. The options are Topics, TopicNotes, Sections, Transforms or Images
    /// Date is the date in MM/dd/yyyy format.
    /// Time is in hh:mm:ss
    /// </summary>
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace = "http://schema.vendor.example/vendor.eight/data")]
    public class ChangedItemsFilterRequest : IEquatable<ChangedItemsFilterRequest>, ICloneable
    {
        ChangedTemplateItemsState _changedType;
        string _date;
        string _time;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ChangedItemsFilterRequest()
        {
        }

        /// <summary>
        /// Fully initializing constructor
        /// </summary>
        public ChangedItemsFilterRequest(ChangedTemplateItemsState changedType,
                                     string date,
                                     string time)
        {
            _changedType = changedType;
            _date = date;
            _time = time;
        }

        /// <summary>
        /// Clone constructor.  Performs a "deep" clone.  
        /// <param name="toClone">Caller's clone source. Can't be null. Instance of type <see cref="ChangedItemsFilterRequest"/>.</param>
        /// </summary>
        public ChangedItemsFilterRequest(ChangedItemsFilterRequest toClone)
        {
            _changedType = ObjectTools.Clone(toClone._changedType);
            _date = ObjectTools.Clone(toClone._date);
            _time = ObjectTools.Clone(toClone._time);
        }

        /// <summary>
        /// ChangedType property.
        /// </summary>
        [DataMember]
        public ChangedTemplateItemsState ChangedType
        {
            get { return _changedType; }
            set { _changedType = value; }
        }

        /// <summary>
        /// Date property.
        /// </summary>
        [DataMember]
        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Time property.
        /// </summary>
        [DataMember]
        public string Time
        {
            get { return _time; }
            set { _time = value; }
        }

        #region IEquatable<ChangedItemsFilterRequest> Implementation

        /// <summary>
        /// IEquatable[T].Equals(T) implementation
        /// </summary>
        public bool Equals(ChangedItemsFilterRequest other)
        {
            return Equals((Object)other);
        }

        /// <summary>
        /// Internal instance comparer. 
        /// <param name="other">Other object to compare against.  Must be non-null</param>
        /// </summary>
        protected bool IsEquals(ChangedItemsFilterRequest other)
        {
            return ObjectTools.Equals(_changedType, other._changedType)
                && ObjectTools.Equals(_date, other._date)
                && ObjectTools.Equals(_time, other._time)
            ;
        }

        /// <summary>
        /// Ovewritten Equals() method
        /// </summary>
        public override bool Equals(object obj)
        {
            ChangedItemsFilterRequest h = obj as ChangedItemsFilterRequest;
            return h != null && IsEquals(h);
        }

        /// <summary>
        /// Overwritten GetHashCode() method
        /// </summary>
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_changedType)
                + ObjectTools.GetHashCode(_date)
                + ObjectTools.GetHashCode(_time)
            ;
        }

        #endregion IEquatable<ChangedItemsFilterRequest> implementation

        #region Cloning/Applying
        /// <summary>
        /// Copies all fields from the other item.
        /// </summary>
        /// <param name="other">Item to copy from.  Must be non-null</param>
        public void Apply(ChangedItemsFilterRequest other)
        {
            _changedType = other._changedType;
            _date = other._date;
            _time = other._time; 
        }
        public void ApplyNonNulls(ChangedItemsFilterRequest other)
        {
            if (!Object.Equals(other._changedType, null))
            {
                _changedType = other._changedType;
            }
            if (!Object.Equals(other._date, null))
            {
                _date = other._date;
            }
            if (!Object.Equals(other._time, null))
            {
                _time = other._time;
            }
        }
        /// <summary>
        /// Type-safe clone method.  A wrapper for the constructor.
        /// </summary>
        protected virtual object MakeClone()
        {
            return new ChangedItemsFilterRequest(this);
        }
        /// <summary>
        /// Type safe clone method.
        /// </summary>
        public ChangedItemsFilterRequest Clone()
        {
            return (ChangedItemsFilterRequest)MakeClone();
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
