/*
 * Names the reserved station numbers and sorts a station number into the customer, base, base
 * development, vertical development and partner ranges. Every number below 10000, including zero
 * and negative numbers, counts as a customer station; the reserved numbers start at 10000.
 * TryToVerticalType maps the three vertical stations to their vertical type and treats base
 * stations as having no specific vertical.
 */
using update.Lib.Contracts;

namespace update.Crm
{
    public static class StationIds
    {
        public const int BaseStationNumber = 10000;
        public const int VerticalBbStationNumber = 10001;
        public const int VerticalBcStationNumber = 10002;
        public const int VerticalFsStationNumber = 10003;
        public const int BaseDevStationNumber1 = 10010;
        public const int BaseDevStationNumber2 = 10011;
        public const int BaseDevStationNumber3 = 10012;
        public const int BaseDevStationNumber4 = 10013;
        public const int BaseDevStationNumber5 = 10014;

        public const int VerticalDevStationNumber1 = 10020;
        public const int VerticalDevStationNumber2 = 10021;
        public const int VerticalDevStationNumber3 = 10022;
        public const int VerticalDevStationNumber4 = 10023;
        public const int VerticalDevStationNumber5 = 10024;

        public const int PartnerStationNumber1 = 10100;
        public const int PartnerStationNumber2 = 10101;
        public const int PartnerStationNumber3 = 10102;
        public const int PartnerStationNumber4 = 10103;
        public const int PartnerStationNumber5 = 10104;

        public static bool IsBaseStation(int stationNumber)
        {
            // Covers 10000 and the base development range 10010–10014, but not the vertical
            // stations 10001–10003.
            return stationNumber == BaseStationNumber || IsBaseDevStation(stationNumber);
        }

        public static bool IsVerticalDevStation(int stationNumber)
        {
            // The ranges are inclusive. For example, 10022 is a vertical development station,
            // while 10025 falls in none of the classes here.
            return stationNumber >= VerticalDevStationNumber1 && stationNumber <= VerticalDevStationNumber5;
        }

        public static bool IsBaseDevStation(int stationNumber)
        {
            return stationNumber >= BaseDevStationNumber1 && stationNumber <= BaseDevStationNumber5;
        }

        public static bool IsPartnerStation(int stationNumber)
        {
            return stationNumber >= PartnerStationNumber1 && stationNumber <= PartnerStationNumber5;
        }

        public static bool IsCustomerStation(int stationNumber)
        {
            return stationNumber < BaseStationNumber;
        }

        public static bool TryToVerticalType(int stationNumber, out VerticalType verticalType)
        {
            // verticalType stays Unknown unless one of the three vertical stations matches. Base
            // stations return true with Unknown. Every other number, including vertical
            // development and partner stations, returns false.
            verticalType = VerticalType.Unknown;

            if (stationNumber == VerticalBbStationNumber)
            {
                verticalType = VerticalType.Fst;
                return true;
            }

            if (stationNumber == VerticalBcStationNumber)
            {
                verticalType = VerticalType.FstSales;
                return true;
            }

            if (stationNumber == VerticalFsStationNumber)
            {
                verticalType = VerticalType.Fs;
                return true;
            }

            return IsBaseStation(stationNumber);
        }
    }
}
