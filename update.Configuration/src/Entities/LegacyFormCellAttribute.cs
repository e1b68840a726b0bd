using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using update.Configuration;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Represents a LegacyFormCellAttribute entity.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("LegacyFormCellAttribute")]
	internal class LegacyFormCellAttribute : EntityBase
	{
		#region Constructors

		public LegacyFormCellAttribute()
		{
		}

		#endregion

		#region Overriden protected properties

		protected override string XmlElementName
		{
			get { return "LegacyFormCellAttribute"; }
		}

		#endregion

		#region Overriden protected methods

		protected override object CreateClone()
		{
			return new LegacyFormCellAttribute(this);
		}

		/// <summary>
		/// Copy constructor. Constructs a new <see cref="LegacyFormCellAttribute"/> from an existing one.
		/// </summary>
		/// <param name="obj">The <see cref="LegacyFormCellAttribute"/> to clone.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected LegacyFormCellAttribute(LegacyFormCellAttribute obj) : base(obj)
		{
			if (obj == null) { throw new ArgumentNullException("obj"); }

		}

		#endregion
	}
}
