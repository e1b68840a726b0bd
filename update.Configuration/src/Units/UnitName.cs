/*
 * Creates IUnitName values, each holding a unit type, a name and an optional sub-name. The values
 * are backed by a private class whose properties are settable. Each Create overload fills only the
 * fields it takes and leaves the rest at their defaults, meaning the enum's default value and null
 * strings. None is one shared instance that has every field at its default. The copy overload
 * takes a snapshot of another IUnitName, so later changes to the source do not affect the copy.
 */
using System;
using System.Diagnostics;
using update.Configuration.Contracts;

namespace update.Configuration.Units
{
    public static class UnitName
    {
        #region Static fields and constants

        /// <summary>
        /// None is built once and is the same object on every access.
        /// </summary>
        public static readonly IUnitName None = new UnitNameImplementation();

        #endregion

        #region Construction
        
        [DebuggerStepThrough]
        public static IUnitName Create(string unitName)
        {
            return new UnitNameImplementation
            {
                UnitName = unitName
            };
        }
        [DebuggerStepThrough]
        public static IUnitName Create(string unitName, string unitSubName)
        {
            return new UnitNameImplementation
            {
                UnitName = unitName,
                UnitSubName = unitSubName
            };
        }
        [DebuggerStepThrough]
        public static IUnitName Create(UnitType unitType, string unitName)
        {
            return new UnitNameImplementation
            {
                UnitType = unitType,
                UnitName = unitName
            };
        }

        [DebuggerStepThrough]
        public static IUnitName Create(UnitType unitType, string unitName, string unitSubName)
        {
            return new UnitNameImplementation
            {
                UnitType = unitType,
                UnitName = unitName,
                UnitSubName = unitSubName
            };
        }

        [DebuggerStepThrough]
        public static IUnitName Create(UnitType unitType, params string[] unitNames)
        {
            // Only the first two elements are used, and any extra ones are ignored. (t, "A") gives
            // name "A" with a null sub-name, and (t) alone leaves both null. Passing an explicit
            // null array fails on Length.
            return new UnitNameImplementation
            {
                UnitType = unitType,
                UnitName = unitNames.Length > 0 ? unitNames[0] : null,
                UnitSubName = unitNames.Length > 1 ? unitNames[1] : null
            };
        }

        [DebuggerStepThrough]
        public static IUnitName Create(IUnitName other)
        {
            // A null input returns null instead of throwing, so the argument check in the copy
            // constructor is only reached when the class is constructed directly.
            if (other != null)
            {
                return new UnitNameImplementation(other);
            }
            return null;
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// The properties use public setters so that the Create overloads can fill them with object
        /// initializers.
        /// </summary>
        private class UnitNameImplementation: IUnitName
        {
            [DebuggerStepThrough]
            public UnitNameImplementation() { }

            [DebuggerStepThrough]
            public UnitNameImplementation(IUnitName other)
            {
                if (other == null)
                {
                    throw new ArgumentNullException("other");
                }
                UnitType = other.UnitType;
                UnitName = other.UnitName;
                UnitSubName = other.UnitSubName;
            }
            
            public UnitType UnitType { get; set; }
            public string UnitName { get; set; }
            public string UnitSubName { get; set; }
        }
        #endregion
    }
}
