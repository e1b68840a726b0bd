/*
 * Builds a surrogate that lists only the type's writable public properties, each wrapped in the
 * base PropertySurrogateBase; creation and the remaining behaviour come from TypeSurrogateBase.
 */
#region Imports

using System;
using System.Linq;
using System.Reflection;

#endregion

namespace update.Lib.Web.Json.Serialization
{
	/// <summary>
	/// Represents an <see cref="ITypeSurrogate"/> for custom serialization.
	/// </summary>
	public class NopTypeSurrogate : TypeSurrogateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NopTypeSurrogate"/> class.
		/// </summary>
		public NopTypeSurrogate( Type type )
		{
			if ( type == null ) throw new ArgumentNullException( "type" );
			SurrogateType = type;
			var properties = SurrogateType.GetProperties();
			// Read-only properties are left out, so they are neither found on deserialization nor
			// listed for writing.
			SurrogateProperties = properties.Where( p => p.CanWrite ).ToDictionary( p => p.Name, p => (IPropertySurrogate)new PropertySurrogateBase( p ) );
		}
	}
}
