/*
 * Holds one named argument of a UrlAction, with a value and a type. The constructors that take a
 * value throw ArgumentNullException for a null name, while the name-only constructor accepts any
 * name. The copy constructor returns early on null, leaving Name and Value null and Type at its
 * default. Name cannot change after construction, but Value and Type can.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Annotations;

namespace update.Mobile.Models
{
	/// <summary>
	/// UrlActionArgument
	/// </summary>
	public class UrlActionArgument
	{
		public UrlActionArgument( string name )
		{
			Name = name;
		}

		public UrlActionArgument( UrlActionArgument argument )
		{
			if ( argument == null )
			{
				return;
			}
			Name = argument.Name;
			Value = argument.Value;
			Type = argument.Type;
		}

		public UrlActionArgument( [NotNull] string name, object value )
		{
			if ( name == null )
			{
				throw new ArgumentNullException( "name" );
			}
			Name = name;
			Value = value;
		}

		public UrlActionArgument( [NotNull] string name, object value, UrlActionArgumentType type )
		{
			if ( name == null )
			{
				throw new ArgumentNullException( "name" );
			}
			Name = name;
			Value = value;
			Type = type;
		}
		public string Name { get; private set; }
		public object Value { get; set; }

		[SuppressMessage( "Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods" )]
		public UrlActionArgumentType Type { get; set; }
	}
}
