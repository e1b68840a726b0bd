using System.CodeDom.Compiler;
using update.Lib.Contracts;
using update.Crm.Schema;

namespace update.Crm.Bb.Schema {
    /// <summary >
    /// Field Identifiers for EventCriteria Area
    /// </summary>
    [FieldIds("I7", Vertical = VerticalType.Bb)]
    /* auto generated */
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    public static class EventCriteriaFieldIds {

        public const int MainInterests = 3;
        public const int Interests = 4;
    }
}
