using System;
using update.Crm.Contracts.BusinessObjects;
using update.Lib.Collections;
using update.Lib.Contracts.Annotations;

namespace update.Crm
{
	/// <summary>
	/// Encapsulates field values and tracks changes made to them.
	/// </summary>
	/// <seealso cref="FieldValues"/>
	internal sealed class FieldValuesWithChangeTracking:FieldValues
	{
		private readonly IndexedSet<FieldValue> _originalItems;

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldValuesWithChangeTracking"/> class.
		/// </summary>
		/// <param name="values">The values.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="values"/> is <c>null</c>.</exception>
		public FieldValuesWithChangeTracking([NotNull] FieldValues values):base(values)
		{
			if(values == null)
			{throw new ArgumentNullException("values");}
			UnderlyingValues = values;
			_originalItems = new IndexedSet<FieldValue>(200);
		}

		public FieldValues UnderlyingValues { get; private set; }

		/// <summary>
		/// Sets the specified field.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <param name="value">The value.</param>
		protected override void Set(FieldValue field, string value)
		{
			// Ordinal comparison, so a difference in case or culture counts as a change. Setting
			// the same value again leaves IsChanged untouched.
			var hasChanged = string.CompareOrdinal(field.Value, value) != 0;
			// The original is captured only on the first change since the last ApplyChanges,
			// while IsChanged is still false. A field that was
			// not set has no original, and Revert then clears it.
			if(hasChanged && field.IsSet && !field.IsChanged)
			{
				// This must run before base.Set, which overwrites field.Value.
				AssertOriginalField(field.FieldId).Value = field.Value;
			}
			base.Set(field, value);
			if(hasChanged)
			{
				field.IsChanged = true;
			}
		}

		/// <summary>
		/// Every branch ends with all IsChanged flags false and the originals discarded, so
		/// tracking starts over. An operation outside the three cases changes no item but still
		/// drops the originals.
		/// </summary>
		public void ApplyChanges(TrackChangesOperation operation)
		{
			switch(operation)
			{
				case TrackChangesOperation.Keep:
					foreach(FieldValue item in Items)
					{
						if(item.IsChanged)
						{
							item.IsChanged = false;
						}
					}
					break;
				case TrackChangesOperation.KeepAndDrop:
					foreach(FieldValue item in Items)
					{
						if(item.IsChanged)
						{
							item.IsChanged = false;
						}
						else
						{
							// KeepAndDrop leaves only the fields changed since the last apply, and
							// clears the rest.
							item.Clear();
						}
					}
					break;
				case TrackChangesOperation.Revert:
					foreach(FieldValue item in Items)
					{
						if(item.IsChanged)
						{
							item.IsChanged = false;
							var originalField = _originalItems[item.FieldId];
							// No original was recorded, so the field was unset before its first
							// change. Clearing restores that state.
							if(originalField == null)
							{
								item.Clear();
							}
							else
							{
								item.Value = originalField.Value;
							}
						}
					}
					break;
			}
			_originalItems.Clear();
		}

		[NotNull]
		private FieldValue AssertOriginalField(int fieldId)
		{
			var originalField = _originalItems[fieldId];
			if(originalField != null)
			{
				return originalField;
			}
			originalField = CreateField(fieldId);
			_originalItems[fieldId] = originalField;
			return originalField;
		}
	}
}
