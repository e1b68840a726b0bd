namespace update.Crm.Schema {
    #region Imports

    using System.Collections.Generic;


    #endregion

    /// <summary>
    /// Fields to mask per language code, in the order listed.
    /// </summary>
    public static class InfoAreaFieldsHidingHelper {
        /// <summary>Mask string </summary>
        public static readonly string HidingMask = "***";

        /// <summary> Complete list of fields that needs to be masked depending on the user language.</summary>
        public static readonly Dictionary<string, int[]> MaskedFields = new Dictionary<string, int[]> {
            // 47 PC01.PORTAL_PASSW => US
            {"US", new[] {47}},
            // 47 PC01.PORTAL_PASSW => ES
            {"ES", new[] {47}},
          };
    }
}
