using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using update.Configuration;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Represents a LegacyFormType entity.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("LegacyFormType")]
	internal class LegacyFormType : EntityBase
	{
		#region Constructors

		public LegacyFormType()
		{
		}

		#endregion

		#region Overriden protected properties

		protected override string XmlElementName
		{
			get { return "LegacyFormType"; }
		}

		#endregion

		#region Overriden protected methods

		protected override object CreateClone()
		{
			return new LegacyFormType(this);
		}

		/// <summary>
		/// Copy constructor. Constructs a new <see cref="LegacyFormType"/> from an existing one.
		/// </summary>
		/// <param name="obj">The <see cref="LegacyFormType"/> to clone.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected LegacyFormType(LegacyFormType obj) : base(obj)
		{
			if (obj == null) { throw new ArgumentNullException("obj"); }

		}

		#endregion
	}
}
