/*
 * Immutable latitude/longitude pair with value equality. ToString writes both with the round-trip
 * format in invariant culture, so TryParse reads back the same doubles.
 */
using System;
using System.Globalization;

namespace update.Lib.Contracts.Geolocation {
    /// <summary>
    /// A geographic position. The string form is "lat,lng" (invariant culture).
    /// </summary>
    [Serializable]
    public struct Location : IEquatable<Location> {
        /// <summary>The position 0,0.</summary>
        public static readonly Location Zero = new Location(0, 0);

        private readonly double _lat;
        private readonly double _lng;

        public Location(double lat, double lng) {
            _lat = lat;
            _lng = lng;
        }
        /// <summary>Gets the latitude.</summary>
        public double Lat {
            get { return _lat; }
        }
        /// <summary>Gets the longitude.</summary>
        public double Lng {
            get { return _lng; }
        }
        /// <summary>Parses the string form "lat,lng".</summary>
        public static bool TryParse(string value, out Location location) {
            // On any failure location is Zero, so without the return value a failed parse can't be
            // told apart from the text "0,0".
            location = Zero;
            if (string.IsNullOrEmpty(value)) {
                return false;
            }
            var parts = value.Split(',');
            double lat, lng;
            // Exactly one comma is allowed and each side is trimmed: " 48.1, 11.5 " parses, while
            // "48,1,11,5" gives four parts and fails.
            if (parts.Length != 2
                || !double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                || !double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out lng)) {
                return false;
            }
            location = new Location(lat, lng);
            return true;
        }
        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R}", _lat, _lng);
        }
        public bool Equals(Location other) {
            // double.Equals treats NaN as equal to NaN, so a location holding NaN still equals
            // itself.
            return _lat.Equals(other._lat) && _lng.Equals(other._lng);
        }
        public override bool Equals(object obj) {
            return obj is Location && Equals((Location)obj);
        }
        public override int GetHashCode() {
            // Multiplying the longitude hash by 397 means swapping latitude and longitude usually
            // changes the hash.
            return _lat.GetHashCode() ^ (_lng.GetHashCode() * 397);
        }
    }
}
