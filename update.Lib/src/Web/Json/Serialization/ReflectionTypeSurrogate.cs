/*
 * Builds a default surrogate from reflection that lists every public, non-indexed property not
 * marked [Volatile], keyed by name with ordinal comparison. It creates instances through Activator
 * and reads and writes values through PropertyInfo. Abstract types and interfaces get an empty
 * property map.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Reflection;
using update.Lib.Contracts;

#endregion

namespace update.Lib.Web.Json.Serialization
{
	/// <summary>
	/// Represents a default serialization surrogate that serializes an object's public properties into JSON <see cref="JsonObject">objects</see>.
	/// </summary>
	public class ReflectionTypeSurrogate : TypeSurrogateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ReflectionTypeSurrogate"/> class.
		/// </summary>
		public ReflectionTypeSurrogate( Type type )
		{
			if ( type == null ) throw new ArgumentNullException( "type" );
			SurrogateType = type;
			// Ordinal keys make names case-sensitive, so "Name" and "name" are different entries.
			SurrogateProperties = new Dictionary<string, IPropertySurrogate>( StringComparer.Ordinal );
			if ( !SurrogateType.IsAbstract && !SurrogateType.IsInterface )
			{
				foreach ( var property in SurrogateType.GetProperties() )
				{
					// Indexers cannot be read without arguments and are skipped; unlike
					// NopTypeSurrogate, read-only properties are kept here.
					if ( property.GetIndexParameters().Length == 0 && property.GetCustomAttributes(typeof(VolatileAttribute), false ).Length == 0 )
					{
						SurrogateProperties.Add( property.Name, new PropertySurrogate( property ) );
					}
				}
			}
		}

		/// <summary>
		/// Creates an instance for deserialization.
		/// </summary>
		/// <returns>The instance.</returns>
		public override object CreateInstance()
		{
			// Requires a public parameterless constructor or a value type; otherwise Activator
			// throws MissingMethodException.
			return Activator.CreateInstance( SurrogateType );
		}

		private class PropertySurrogate : PropertySurrogateBase
		{
			public PropertySurrogate( PropertyInfo propertyInfo )
				: base( propertyInfo )
			{
			}

			/// <summary>
			/// Sets the value of the property on the specified object.
			/// </summary>
			/// <param name="instance">The object to set the value on.</param>
			/// <param name="value">The value to set.</param>
			public override void SetValue(ref Object instance, object value)
			{
				// For a value type the instance is a box, and the property is set on that same
				// box, so the reference held by the caller stays valid.
				PropertyInfo.SetValue( instance, value, null );
			}

			/// <summary>
			/// Gets the value of the property from the specified object.
			/// </summary>
			/// <param name="instance">The object to get the value from.</param>
			/// <returns>The property value.</returns>
			public override object GetValue( object instance )
			{
				return PropertyInfo.GetValue( instance, null );
			}
		}
	}
}
