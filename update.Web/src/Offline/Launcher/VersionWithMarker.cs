using System;
using System.Globalization;
using System.Linq;
using update.Lib.Contracts.Annotations;

namespace update.Web.Offline.Launcher
{
   public class VersionWithMarker
   {
      private readonly Version _version;
      private readonly string _marker;

      public VersionWithMarker([NotNull] Version version, [CanBeNull] string marker)
      {
         if (version == null)
         {
            throw new ArgumentNullException("version");
         }
         _version = version;

         // An empty marker is treated as absent and stored as null, so it equals and hashes like
         // an unmarked value.
         if (!string.IsNullOrEmpty(marker))
         {
            if (marker.Length != 1 || !char.IsLetter(marker[0]))
            {
               throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Marker '{0}' is not a single letter.", marker), "marker");
            }
            _marker = marker;
         }
      }

      public Version Version
      {
         get { return _version; }
      }

      public string Marker
      {
         get { return _marker; }
      }

      public static bool TryParse(string input, out VersionWithMarker result)
      {
         result = null;
         if (string.IsNullOrEmpty(input))
         {
            return false;
         }

         char lastChar = input.Last();
         string marker = null;
         if (char.IsLetter(lastChar))
         {
            marker = char.ToString(lastChar);
            input = input.Substring(0, input.Length - 1);
         }

         Version version;
         // Version.TryParse accepts two to four numeric components; anything else fails.
         if (!Version.TryParse(input, out version))
         {
            return false;
         }

         result = new VersionWithMarker(version, marker);
         return true;
      }

      public static VersionWithMarker Parse(string input)
      {
         VersionWithMarker result;
         if (!TryParse(input, out result))
         {
            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Input string was not in a correct format: {0}", input));
         }

         return result;
      }

      public override string ToString()
      {
         return string.Format("{0}{1}", _version, _marker);
      }

      public static bool operator ==(VersionWithMarker first, VersionWithMarker second)
      {
         if (ReferenceEquals(first, null))
         {
            return ReferenceEquals(second, null);
         }
         if (ReferenceEquals(second, null))
         {
            return false;
         }

         if (first.Version != second.Version)
         {
            return false;
         }
         if (string.IsNullOrEmpty(first.Marker))
         {
            return string.IsNullOrEmpty(second.Marker);
         }
         if (string.IsNullOrEmpty(second.Marker))
         {
            return false;
         }
         return first.Marker == second.Marker;
      }

      public static bool operator !=(VersionWithMarker first, VersionWithMarker second)
      {
         return !(first == second);
      }

      public static bool operator <(VersionWithMarker first, VersionWithMarker second)
      {
         if (ReferenceEquals(first, null))
         {
            return false;
         }
         if (ReferenceEquals(second, null))
         {
            return true;
         }

         if (first.Version < second.Version)
         {
            return true;
         }
         if (first.Version > second.Version)
         {
            return false;
         }

         if (string.IsNullOrEmpty(first.Marker))
         {
            return !string.IsNullOrEmpty(second.Marker);
         }
         if (string.IsNullOrEmpty(second.Marker))
         {
            return false;
         }
         return string.CompareOrdinal(first.Marker, second.Marker) < 0;
      }

      public static bool operator <=(VersionWithMarker first, VersionWithMarker second)
      {
         return first < second || first == second;
      }

      public static bool operator >(VersionWithMarker first, VersionWithMarker second)
      {
         return !(first <= second);
      }

      public static bool operator >=(VersionWithMarker first, VersionWithMarker second)
      {
         return !(first < second);
      }

      /// <summary>
      /// Returns -1, 1 or 0; a null argument counts as greater than any non-null value.
      /// </summary>
      public static int Compare(VersionWithMarker first, VersionWithMarker second)
      {
         if (first < second)
         {
            return -1;
         }

         return first > second ? 1 : 0;
      }

      protected bool Equals(VersionWithMarker other)
      {
         return this == other;
      }

      public override bool Equals(object obj)
      {
         if (obj == null)
         {
            return false;
         }

         if (ReferenceEquals(this, obj))
         {
            return true;
         }

         if (obj.GetType() != GetType())
         {
            return false;
         }

         return Equals((VersionWithMarker)obj);
      }

      public override int GetHashCode()
      {
         // Equal values share the same version and the same stored marker (an empty marker is
         // stored as null), so they get equal hashes.
         return ((_version != null ? _version.GetHashCode() : 0) * 397) ^ (_marker != null ? _marker.GetHashCode() : 0);
      }
   }
}
