#pragma warning disable 1591

namespace update.Configuration.Contracts
{
	/// <summary>
	/// One data area of a timeline: which area and date field it uses, an optional named or inline
	/// filter, display criteria, and two integer keys. It has no base class, so Equals, hashing and
	/// cloning cover only the fields shown here.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public  class TimelineInfoArea : global::System.IEquatable<TimelineInfoArea>, global::System.ICloneable
	{

		private string _infoAreaId;

		private int _dateFieldId;

		private string _filterName;

		private QueryDefinition _filter;

		private TimelineCriteria[] _criteria;

		private int _nr;

		private int _linkId;

		public TimelineInfoArea()
		{
		}

		/// <summary>
		/// Stores the given references as they are, without copying; the criteria array and the
		/// filter stay shared with the caller.
		/// </summary>
		public TimelineInfoArea(string infoAreaId, int dateFieldId, string filterName, QueryDefinition filter, TimelineCriteria[] criteria, int nr, int linkId)
		{
			_infoAreaId = infoAreaId;
			_dateFieldId = dateFieldId;
			_filterName = filterName;
			_filter = filter;
			_criteria = criteria;
			_nr = nr;
			_linkId = linkId;
		}

		#region CopyCtor

		/// <summary>
		/// Creates a copy of the specified <see cref="TimelineInfoArea" />.
		/// </summary>
		/// <param name="toClone">The <see cref="TimelineInfoArea" /> to copy.</param>
		public TimelineInfoArea (TimelineInfoArea toClone)
		{
			_infoAreaId = update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId);
			_dateFieldId = update.Lib.Contracts.ObjectTools.Clone(toClone._dateFieldId);
			_filterName = update.Lib.Contracts.ObjectTools.Clone(toClone._filterName);
			// The filter and the criteria are deep-copied, while the integers are copied by value.
			_filter = update.Lib.Contracts.ObjectTools.Clone<QueryDefinition>(toClone._filter);
			_criteria = update.Lib.Contracts.ObjectTools.Clone<TimelineCriteria>(toClone._criteria, update.Lib.Contracts.ObjectTools.Clone<TimelineCriteria>);
			_nr = update.Lib.Contracts.ObjectTools.Clone(toClone._nr);
			_linkId = update.Lib.Contracts.ObjectTools.Clone(toClone._linkId);
		}

		#endregion

#pragma warning disable 1591
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string InfoAreaId
		{
			get { return _infoAreaId; }
			set { _infoAreaId = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  int DateFieldId
		{
			get { return _dateFieldId; }
			set { _dateFieldId = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string FilterName
		{
			get { return _filterName; }
			set { _filterName = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  QueryDefinition Filter
		{
			get { return _filter; }
			set { _filter = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  TimelineCriteria[] Criteria
		{
			get { return _criteria; }
			set { _criteria = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  int Nr
		{
			get { return _nr; }
			set { _nr = value; }
		}
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  int LinkId
		{
			get { return _linkId; }
			set { _linkId = value; }
		}
#pragma warning restore 1591

		#region equals / GetHashCode

		/// <summary>
		/// Determines whether the specified <see cref="TimelineInfoArea"/> is equal to
		/// the current <see cref="TimelineInfoArea"/>.
		/// </summary>
		/// <param name="other">The <see cref="TimelineInfoArea"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="TimelineInfoArea"/> is
		/// equal to the current <see cref="TimelineInfoArea"/>; otherwise, <c>false</c>.
		/// </returns>
		/// <seealso cref="GetHashCode"/>
		public bool Equals(TimelineInfoArea other)
		{
			return ((object)this).Equals(other);
		}

		/// <summary>
		/// Does the equals check based on the deep property values of the instance of this class and <paramref name="other" />.
		/// </summary>
		/// <param name="other">The <see cref="TimelineInfoArea" /> to compare the values with.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="TimelineInfoArea" /> object equals current object; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsEquals(TimelineInfoArea other)
		{
			// The integers always take part in equality, so a zero value differs from any non-zero
			// value; there is no "unset" state for them.
			return update.Lib.Contracts.ObjectTools.Equals<string>(_infoAreaId, other._infoAreaId)
				&& update.Lib.Contracts.ObjectTools.Equals<int>(_dateFieldId, other._dateFieldId)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_filterName, other._filterName)
				&& update.Lib.Contracts.ObjectTools.Equals<QueryDefinition>(_filter, other._filter)
				&& update.Lib.Contracts.ObjectTools.Equals<TimelineCriteria>(_criteria, other._criteria, update.Lib.Contracts.ObjectTools.Equals<TimelineCriteria>)
				&& update.Lib.Contracts.ObjectTools.Equals<int>(_nr, other._nr)
				&& update.Lib.Contracts.ObjectTools.Equals<int>(_linkId, other._linkId);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="TimelineInfoArea"/>.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal
		/// to the current <see cref="System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			TimelineInfoArea c = obj as TimelineInfoArea;
			return c != null ? IsEquals(c) : false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// Summing the hashes is order-insensitive across fields, so records with swapped
			// values can collide; this affects only speed, never correctness.
			return update.Lib.Contracts.ObjectTools.GetHashCode<string>(_infoAreaId)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<int>(_dateFieldId)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_filterName)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<QueryDefinition>(_filter)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<TimelineCriteria>(_criteria, update.Lib.Contracts.ObjectTools.GetHashCode<TimelineCriteria>)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<int>(_nr)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<int>(_linkId);
		}

		#endregion
		#region IApplyable

		/// <summary>
		/// Applies all content from the specified <see cref="TimelineInfoArea" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get the values from.</param>
		public void Apply(TimelineInfoArea other)
		{
			_infoAreaId = other._infoAreaId;
			_dateFieldId = other._dateFieldId;
			_filterName = other._filterName;
			// Apply shares the filter and criteria references, unlike the copy constructor.
			_filter = other._filter;
			_criteria = other._criteria;
			_nr = other._nr;
			_linkId = other._linkId;
		}
		#endregion
		#region IApplyNonNulls

		/// <summary>
		/// Applies all non-null settings from the specified <see cref="TimelineInfoArea" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get non-null values from.</param>
		public void ApplyNonNulls(TimelineInfoArea other)
		{
			if (!object.Equals(other._infoAreaId, null))
				_infoAreaId = other._infoAreaId;
			// Integers cannot be null, so ApplyNonNulls always overwrites them; a zero in the
			// source replaces a set value here.
			_dateFieldId = other._dateFieldId;
			if (!object.Equals(other._filterName, null))
				_filterName = other._filterName;
			if (!object.Equals(other._filter, null))
				_filter = other._filter;
			if (!object.Equals(other._criteria, null))
				_criteria = other._criteria;
			_nr = other._nr;
			_linkId = other._linkId;
		}
		#endregion
		#region CloneRoundtripping

		/// <summary>
		/// Virtual so that a derived type can return its own copy through both Clone methods.
		/// </summary>
		protected virtual object MakeClone()
		{
			return new TimelineInfoArea(this);
		}

		/// <summary>
		/// Implements a strong type <see cref="global::System.ICloneable.Clone" /> method for <see cref="TimelineInfoArea" />.
		/// Creates a new <see cref="TimelineInfoArea" /> and initializes it as a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="TimelineInfoArea" /> that is a copy of this instance.</returns>
		public TimelineInfoArea Clone()
		{
			return (TimelineInfoArea)MakeClone();
		}

		/// <summary>
		/// The explicit ICloneable implementation shares MakeClone with the typed Clone, so both
		/// always give the same kind of copy.
		/// </summary>
		object global::System.ICloneable.Clone()
		{
			return MakeClone();
		}
		#endregion
	}
}
#pragma warning restore 1591
