using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// Contains information about field definitions that control the
	/// start date, start time, end date and end time fields. This is
	/// typically used with the activity info area for instance.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	public struct DateTimeIntervalFieldIds : IEquatable<DateTimeIntervalFieldIds>, IEnumerable<int>, ICloneable
	{
		/// <summary>
		/// Gets or sets the FieldId of the start date or -1 if unknown.
		/// </summary>
		public int StartDateFieldId { get; set; }
		/// <summary>
		/// Gets or sets the FieldId of the start time or -1 if unknown.
		/// </summary>
		public int StartTimeFieldId { get; set; }
		/// <summary>
		/// Gets or sets the FieldId of the end date or -1 if unknown.
		/// </summary>
		public int EndDateFieldId { get; set; }
		/// <summary>
		/// Gets or sets the FieldId of the end time or -1 if unknown.
		/// </summary>
		public int EndTimeFieldId { get; set; }

		#region Implementation of IEquatable<DateTimeIntervalFieldIds>

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals(DateTimeIntervalFieldIds other)
		{
			// All four ids must match, including any -1 values.
			return other.StartDateFieldId == StartDateFieldId &&
			       other.StartTimeFieldId == StartTimeFieldId &&
			       other.EndDateFieldId == EndDateFieldId &&
			       other.EndTimeFieldId == EndTimeFieldId;
		}

		/// <summary>
		/// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// true if the specified object  is equal to the current object; otherwise, false.
		/// </returns>
		/// <param name="obj">The object to compare with the current object. </param>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// The exact type check rejects boxed values of other types, including ones whose
			// fields hold the same ids.
			if (obj.GetType() != typeof (DateTimeIntervalFieldIds))
			{
				return false;
			}
			return Equals((DateTimeIntervalFieldIds) obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			// Overflow wraps around instead of throwing, even in checked builds.
			unchecked
			{
				// Multiplying by 397 makes the order of the fields matter; for example, ids
				// (1,2,0,0) and (2,1,0,0) give different hashes.
				int result = StartDateFieldId;
				result = (result*397) ^ StartTimeFieldId;
				result = (result*397) ^ EndDateFieldId;
				result = (result*397) ^ EndTimeFieldId;
				return result;
			}
		}

		/// <summary>
		/// Checks two instances for equality
		/// </summary>
		public static bool operator ==(DateTimeIntervalFieldIds left, DateTimeIntervalFieldIds right)
		{
			return left.Equals(right);
		}

		/// <summary>
		/// Checks two instances for inequality
		/// </summary>
		public static bool operator !=(DateTimeIntervalFieldIds left, DateTimeIntervalFieldIds right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// Clones the entire object
		/// </summary>
		/// <returns>A copy of the object</returns>
		public DateTimeIntervalFieldIds Clone()
		{
			// As a struct with only int fields, this gives the same result as a plain copy.
			return new DateTimeIntervalFieldIds
			       {
			       	StartDateFieldId = StartDateFieldId,
			       	StartTimeFieldId = StartTimeFieldId,
			       	EndDateFieldId = EndDateFieldId,
			       	EndTimeFieldId = EndTimeFieldId
			       };
		}

		/// <summary>
		/// Explicit implementation, so calls through ICloneable return a boxed copy.
		/// </summary>
		object ICloneable.Clone()
		{
			return Clone();
		}

		/// <summary>
		/// Returns an enumerator that iterates through the FieldIds, skipping -1 values.
		/// </summary>
		public IEnumerator<int> GetEnumerator()
		{
			// Yields ids in start-date, start-time, end-date, end-time order and skips every
			// negative value; for example, (5,-1,7,-1) yields 5 then 7.
			return new[]
			       {
			       	StartDateFieldId,
			       	StartTimeFieldId,
			       	EndDateFieldId,
			       	EndTimeFieldId
			       }.Where(fieldId => fieldId >= 0).GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
