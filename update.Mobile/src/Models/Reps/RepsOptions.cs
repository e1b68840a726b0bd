/*
 * Holds the parameters of a rep search and writes them as arguments of a UrlAction, aimed at
 * reps/search unless another href is given. The default constructor sets MaxRows to 5 and
 * CanSelectReps to true, and the copy constructor copies all eight properties. ToAction calls the
 * virtual BuildActionArguments on the new action's arguments, so derived types can extend the
 * list.
 */
using System.Collections.Generic;
using update.Mobile.Extensions;

namespace update.Mobile.Models.Reps
{
	/// <summary>
	/// Optionen für die Rep-Suche
	/// </summary>
	public class RepsOptions
	{
		#region Constructors

		public RepsOptions()
		{
			MaxRows = 5;
			CanSelectReps = true;
		}

		public RepsOptions( RepsOptions options )
		{
			Term = options.Term;
			MaxRows = options.MaxRows;
			SkipRows = options.SkipRows;
			MultiSelect = options.MultiSelect;
			Tag = options.Tag;
			CanSelectReps = options.CanSelectReps;
			CanSelectGroups = options.CanSelectGroups;
			CanSelectResources = options.CanSelectResources;
		}

		#endregion

		#region Properties

		public string Term { get; set; }
		public int MaxRows { get; set; }
		public int SkipRows { get; set; }
		public bool MultiSelect { get; set; }
		public string Tag { get; set; }
		public bool CanSelectReps { get; set; }
		public bool CanSelectResources { get; set; }
		public bool CanSelectGroups { get; set; }

		#endregion

		#region ...

		public virtual UrlAction ToAction( string href = null )
		{
			var result = new UrlAction { Url = href ?? "reps/search" };
			BuildActionArguments( result.Arguments );
			return result;
		}

		/// <summary>
		/// Numbers are written only when above 0, term and tag only when not null or empty, and
		/// multiSelect only when true. The three canSelect flags are always written. With defaults
		/// this gives maxRows 5, canSelectReps true, canSelectResources false and canSelectGroups
		/// false.
		/// </summary>
		protected virtual void BuildActionArguments( IList<UrlActionArgument> arguments )
		{
			if ( SkipRows > 0 )
			{
				arguments.Add( "skipRows", SkipRows );
			}
			if ( MaxRows > 0 )
			{
				arguments.Add( "maxRows", MaxRows );
			}
			if ( !string.IsNullOrEmpty(Term))
			{
				arguments.Add( "term", Term );
			}
			if ( MultiSelect )
			{
				arguments.Add( "multiSelect", true );
			}
			if ( !string.IsNullOrEmpty( Tag ) )
			{
				arguments.Add( "tag", Tag );
			}
			arguments.Add( "canSelectReps", CanSelectReps );
			arguments.Add( "canSelectResources", CanSelectResources );
			arguments.Add( "canSelectGroups", CanSelectGroups );
		}


		#endregion
	}
}
