namespace update.Crm.Schema
{
    using update.Lib.Contracts;

    /// <t4GeneratorVersion>8.0</t4GeneratorVersion>
    [FieldIdsAttribute("D2")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.eight", "8.0")]
    public static class CustomerDocumentsCustomFieldIds
    {
        /// <summary>
        /// NuDokumSchl
        /// </summary>
        public static int DocumentKey;
    }
}
