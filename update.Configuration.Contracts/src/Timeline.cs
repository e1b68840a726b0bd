#pragma warning disable 1591

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Data contract for a timeline: a description plus the data areas it shows. Equality and
	/// hashing compare the areas array element by element.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	public  class Timeline : UnitBase, global::System.IEquatable<Timeline>
	{

		private string _description;

		private TimelineInfoArea[] _infoAreas;

		public Timeline()
		{
		}

		#region CopyCtor

		/// <summary>
		/// Creates a copy of the specified <see cref="Timeline" />.
		/// </summary>
		/// <param name="toClone">The <see cref="Timeline" /> to copy.</param>
		public Timeline (Timeline toClone)
			: base(toClone)
		{
			_description = update.Lib.Contracts.ObjectTools.Clone(toClone._description);
			// The areas array is copied element by element with each area cloned, so editing the
			// copy never reaches the source's areas.
			_infoAreas = update.Lib.Contracts.ObjectTools.Clone<TimelineInfoArea>(toClone._infoAreas, update.Lib.Contracts.ObjectTools.Clone<TimelineInfoArea>);
		}

		#endregion

#pragma warning disable 1591
		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute()]
		public  TimelineInfoArea[] InfoAreas
		{
			get { return _infoAreas; }
			set { _infoAreas = value; }
		}
#pragma warning restore 1591

		#region equals / GetHashCode

		/// <summary>
		/// Determines whether the specified <see cref="Timeline"/> is equal to
		/// the current <see cref="Timeline"/>.
		/// </summary>
		/// <param name="other">The <see cref="Timeline"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="Timeline"/> is
		/// equal to the current <see cref="Timeline"/>; otherwise, <c>false</c>.
		/// </returns>
		/// <seealso cref="GetHashCode"/>
		public bool Equals(Timeline other)
		{
			// Goes through Equals(object), so a null argument gives false rather than throwing.
			return ((object)this).Equals(other);
		}

		/// <summary>
		/// Does the equals check based on the deep property values of the instance of this class and <paramref name="other" />.
		/// </summary>
		/// <param name="other">The <see cref="Timeline" /> to compare the values with.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="Timeline" /> object equals current object; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsEquals(Timeline other)
		{
			// The areas arrays are compared element by element with the per-element equality, so
			// two separately built arrays with equal areas count as equal.
			return base.IsEquals(other)
				&& update.Lib.Contracts.ObjectTools.Equals<string>(_description, other._description)
				&& update.Lib.Contracts.ObjectTools.Equals<TimelineInfoArea>(_infoAreas, other._infoAreas, update.Lib.Contracts.ObjectTools.Equals<TimelineInfoArea>);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="Timeline"/>.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal
		/// to the current <see cref="System.Object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			Timeline c = obj as Timeline;
			return c != null ? IsEquals(c) : false;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
		public override int GetHashCode()
		{
			// The array hash is built from the element hashes, matching the element-wise equality
			// above.
			return base.GetHashCode()
				+ update.Lib.Contracts.ObjectTools.GetHashCode<string>(_description)
				+ update.Lib.Contracts.ObjectTools.GetHashCode<TimelineInfoArea>(_infoAreas, update.Lib.Contracts.ObjectTools.GetHashCode<TimelineInfoArea>);
		}

		#endregion
		#region IApplyable

		/// <summary>
		/// Applies all content from the specified <see cref="Timeline" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get the values from.</param>
		public void Apply(Timeline other)
		{
			base.Apply(other);
			_description = other._description;
			// Unlike the copy constructor, Apply shares the source's array reference; later
			// changes to that array show up in both records.
			_infoAreas = other._infoAreas;
		}
		#endregion
		#region IApplyNonNulls

		/// <summary>
		/// Applies all non-null settings from the specified <see cref="Timeline" /> onto the current instance.
		/// </summary>
		/// <param name="other">The object to get non-null values from.</param>
		public void ApplyNonNulls(Timeline other)
		{
			base.ApplyNonNulls(other);
			if (!object.Equals(other._description, null))
				_description = other._description;
			// Only a null array is skipped here; an empty array replaces the current areas.
			if (!object.Equals(other._infoAreas, null))
				_infoAreas = other._infoAreas;
		}
		#endregion
		#region CloneRoundtripping

		/// <summary>
		/// Returns a new <see cref="Timeline" /> that is a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="Timeline" /> that is a copy of this instance.</returns>
		protected override object MakeClone()
		{
			return new Timeline(this);
		}

		/// <summary>
		/// Implements a strong type <see cref="global::System.ICloneable" /> clone method for <see cref="Timeline" />.
		/// Creates a new <see cref="Timeline" /> and initializes it as a copy of the current instance.
		/// </summary>
		/// <returns>A new <see cref="Timeline" /> that is a copy of this instance.</returns>
		public Timeline Clone()
		{
			return (Timeline)MakeClone();
		}
		#endregion
	}
}
#pragma warning restore 1591
