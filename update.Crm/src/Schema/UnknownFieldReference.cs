/*
 * Gathers field names that could not be resolved, plus the types that referenced them, in lists
 * that start out empty.
 */
namespace update.Crm.Schema
{
	using System;
	using System.Collections.Generic;

	public class UnknownFieldReference
	{
		public IList<string> FieldNames { get { return _fieldNames; } set { _fieldNames = value; } }
		public IList<Type> Types { get { return _types; } set { _types = value; } }
		private IList<string> _fieldNames = new List<string>();
		private IList<Type> _types = new List<Type>();
	}

}
