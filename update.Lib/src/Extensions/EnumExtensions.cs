namespace update.Lib.Extensions
{
    using System;

    public static class EnumExtensions
    {
        /// <summary>
        /// True when the value has at least one of the bits of <paramref name="flags"/>.
        /// </summary>
        public static bool HasAnyFlag(this Enum value, Enum flags)
        {
            return (Convert.ToUInt64(value) & Convert.ToUInt64(flags)) != 0;
        }
    }
}
