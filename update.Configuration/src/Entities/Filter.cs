/*
 * Registers Filter as a configuration entity that takes all of its data, XML reading and writing
 * from Query. It changes only the element name it uses and the type it clones to.
 */
namespace update.Configuration.Entities {
	using System;

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("Filter")]
	internal class Filter : Query {

		#region constructor

		public Filter() {
		}

		#endregion

		#region explicit implementation BUPersistence

		protected override string XmlElementName {
			get {
				return "Filter";
			}
		}

		#endregion

		#region ICloneable

		protected override object CreateClone()
		{
		    return new Filter(this);
		}

		/// <summary>
		/// Copies no fields of its own, because Filter declares none; Query's copy constructor
		/// copies all of the state.
		/// </summary>
		protected Filter(Filter obj) : base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

		}

		#endregion
	}
}
