using System;
using System.ComponentModel;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Mobile.Extensions
{
	/// <summary>
	/// Identifies a catalog value. 
	/// </summary>
	[TypeConverter(typeof (CatalogValueUidTypeConverter))]
	public struct CatalogValueUid : IComparable, IEquatable<CatalogValueUid>
	{
		/// <summary>
		/// A default(CatalogValueUid) leaves this false, so Code and ParentCode report -1 and
		/// ToString gives an empty string.
		/// </summary>
		private readonly bool _initialized;
		private readonly int _code;
        private readonly int _parentCode;

        /// <summary>
        /// Represents an invalid catalog value uid.
        /// </summary>
        public static readonly CatalogValueUid Invalid = new CatalogValueUid(-1, -1);

		#region Implicit conversion operators
		
		/// <summary>
		/// Any string assigned to this type goes through Parse, so a malformed string throws during
		/// the assignment.
		/// </summary>
		public static implicit operator CatalogValueUid(string value)
		{
			return Parse(value);
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="CatalogValueUid" /> struct.
		/// </summary>
		/// <param name="code">The value uid.</param>
		/// <param name="parentCode">The parent value uid.</param>
		public CatalogValueUid(int code, int parentCode = -1)
		{
			_initialized = true;
			_code = code;
			_parentCode = parentCode;
		}

		/// <summary>
		/// Gets the value code.
		/// </summary>
		public int Code
		{
			get
			{
				if (_initialized == false)
					return -1;

				return _code;
			}
		}

		/// <summary>
		/// Gets the parent value code.
		/// </summary>
		public int ParentCode
		{
			get
			{
				if (_initialized == false)
					return -1;

				return _parentCode;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this the value uid is valid.
		/// </summary>
		[Volatile]
		public bool IsValid
		{
			get { return _initialized && _code >= 0; }
		}

		/// <summary>
		/// Returns the string representation of the value uid.
		/// </summary>
		/// <returns>
		/// The codes prefixed with '#', the parent code first, or an empty string if the value uid is not initialized.
		/// </returns>
		public override string ToString()
		{
			// Examples: code 5 with no parent gives "#5"; code 5 under parent 2 gives "#2~#5".
			// Parse reads both forms back.
			return _initialized==false
				? string.Empty
				: _parentCode >= 0
					? "#" + _parentCode + "~#" + _code
					: "#" + _code;
		}

		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <returns>
		/// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
		/// </returns>
		/// <param name="other">An object to compare with this object.</param>
		public bool Equals(CatalogValueUid other)
		{
			// An uninitialized value equals only another uninitialized one, even though both
			// report the same -1 codes.
			if (_initialized != other._initialized)
				return false;
			if (other.Code == Code)
				return other.ParentCode.Equals(ParentCode);

			return false;
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(CatalogValueUid))
				return false;
			return Equals((CatalogValueUid) obj);
		}

		public override int GetHashCode()
		{
			return Code*397 ^ ParentCode.GetHashCode();
		}

		/// <summary>
		/// Orders by parent code and then by code. Uninitialized values sort after all initialized
		/// ones, and a non-CatalogValueUid argument compares as less.
		/// </summary>
		public int CompareTo(object obj)
		{
			if ((obj is CatalogValueUid) == false)
				return -1;
			var other = (CatalogValueUid) obj;

			if (_initialized == false && other._initialized == false)
				return 0;
			if (_initialized == false)
				return 1;
			if (other._initialized == false)
				return -1;
			if (ParentCode < other.ParentCode)
				return -1;
			if (ParentCode > other.ParentCode)
				return 1;
			if (Code < other.Code)
				return -1;
			if (Code > other.Code)
				return 1;
			return 0;
		}

		public static bool operator ==(CatalogValueUid left, CatalogValueUid right)
		{
			return left.Equals(right);
		}

		public static bool operator <(CatalogValueUid left, CatalogValueUid right)
		{
			return left.CompareTo(right) < 0;
		}

		public static bool operator >(CatalogValueUid left, CatalogValueUid right)
		{
			return left.CompareTo(right) > 0;
		}

		public static bool operator !=(CatalogValueUid left, CatalogValueUid right)
		{
			return !left.Equals(right);
		}

		/// <summary>
		/// Parsed the specified string into a catalog value url.
		/// </summary>
		/// <param name="uid">The string to parse.</param>
		/// <returns>The <see cref="CatalogValueUid"/> resulting from parsing the parameter.</returns>
		public static CatalogValueUid Parse(string uid)
		{
			// A null or empty string gives Invalid. A number without '#' parses too, for example
			// "7" gives code 7.
			if (string.IsNullOrEmpty(uid))
				return Invalid;
			var hC = uid.Split(new[] { '~' });
			if (hC.Length < 2)
				return new CatalogValueUid(HashedCodeToNumber(hC[0]), -1 );
			// In "#2~#5" the text before '~' is the parent (2) and the text after it is the code
			// (5). Any part after a second '~' is ignored.
			return new CatalogValueUid(HashedCodeToNumber(hC[1]), HashedCodeToNumber(hC[0]));
		}

		private static int HashedCodeToNumber(string hashedCode)
		{
			// Int32.Parse uses the current culture and throws FormatException or OverflowException
			// on bad input.
			return Int32.Parse(hashedCode.TrimStart('#'));
		}

		/// <summary>
		/// Creates a catalog value url for the specified catalog value.
		/// </summary>
		/// <param name="catalogValue">The catalog value.</param>
		/// <returns>The <see cref="CatalogValueUid"/> representing the parameter.</returns>
        public static CatalogValueUid From(Crm.Contracts.Catalogs.ICatalogValue catalogValue)
		{
			return new CatalogValueUid(catalogValue.Code, catalogValue.ParentCode);
		}

		/// <summary>
		/// Creates a catalog value url for the specified catalog value.
		/// </summary>
		/// <param name="code">The catalog value identifier.</param>
		/// <returns>The <see cref="CatalogValueUid"/> representing the parameter.</returns>
		public static CatalogValueUid From(int code)
		{
			return new CatalogValueUid(code);
		}

        /// <summary>
        /// Creates a catalog value url for the specified catalog value.
        /// </summary>
        /// <param name="code">The catalog value identifier.</param>
        /// <returns>The <see cref="CatalogValueUid"/> representing the parameter.</returns>
        public static CatalogValueUid From(Enum code)
        {
            if (code == null)
                return Invalid;
            // Converts the enum to its underlying integral value. The cast to int then throws
            // InvalidCastException unless that type is int.
            var numeric = Convert.ChangeType(code, code.GetTypeCode());
            if (numeric == null)
                return Invalid;
            return new CatalogValueUid((int) numeric);
        }

		/// <summary>
		/// Creates a catalog value url for the specified catalog value.
		/// </summary>
		/// <param name="code">The catalog value identifier.</param>
		/// <param name="parentCode">The parent catalog value code.</param>
		/// <returns>The <see cref="CatalogValueUid"/> representing the parameters.</returns>
		public static CatalogValueUid From(int code, int parentCode)
		{
			return new CatalogValueUid(code, parentCode);
		}
	}
}
