namespace update.Configuration.UnitServices
{
    using System;
    using update.Configuration.Contracts;

    /// <summary>
    /// Defines the <see cref="UnitServiceAttribute" /> class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    internal sealed class UnitServiceAttribute : System.Attribute
    {
        /// <summary>
        /// The three values must match the ones the factory registers. The enum value and the unit
        /// class should name the same kind of unit.
        /// </summary>
        public UnitServiceAttribute(Type contractType, Type unitTypeType, UnitType unitType)
        {
            ContractType = contractType;
            UnitType = unitType;
            UnitTypeType = unitTypeType;
        }

        /// <summary>
        /// Gets or sets the type of the contract.
        /// </summary>
        /// <value>The type of the contract.</value>
        public Type ContractType { get; set; }

        /// <summary>
        /// Gets or sets the type of the unit.
        /// </summary>
        /// <value>The type of the unit.</value>
        public Type UnitTypeType { get; set; }

        /// <summary>
        /// Gets or sets the unit type.
        /// </summary>
        /// <value>The unit type.</value>
        public UnitType UnitType { get; set; }
    }
}
