using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    public static class FieldTabExtensions
    {
        /// <summary>
        /// Searchs and returns the zero-based index of a <see cref="FieldInfo"/> object that matches the specified
        /// <paramref name="infoAreaId"/>, <paramref name="linkId"/>, <paramref name="fieldId"/> and <paramref name="nr"/>
        /// key.
        /// </summary>
        /// <param name="panel">a <see cref="FieldPanel"/> object providing access to a <see cref="FieldInfo"/> collection</param>
        /// <param name="infoAreaId">the <see cref="FieldInfo.InfoAreaId">infoAreaId</see> key part</param>
        /// <param name="linkId">The <see cref="FieldInfo.LinkId"/> key part</param>
        /// <param name="fieldId">The <see cref="FieldInfo.FieldId"/> key part</param>
        /// <param name="nr">The <see cref="FieldInfo.Nr"/> key part</param>
        /// <returns>The index of a <see cref="FieldInfo"/> object in the <see cref="FieldPanel.Fields"/> collection
        /// or -1, if no field with the specified key could be found.</returns>
        public static int FieldIdToIndex(this FieldPanel panel, string infoAreaId, int linkId, int fieldId, int nr)
        {
            if (panel.Fields != null)
            {
                for (int fieldIndex = 0; fieldIndex < panel.Fields.Length; fieldIndex++)
                {
                    FieldInfo fieldInfo = panel.Fields[fieldIndex];

                    if (fieldInfo.FieldId == fieldId &&
                        fieldInfo.InfoAreaId == infoAreaId &&
                        fieldInfo.LinkId == linkId &&
                        fieldInfo.Nr == nr)
                    {
                        return fieldIndex;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Searchs and returns the zero-based index of a <see cref="FieldInfo"/> object that matches the specified
        /// <paramref name="alias"/> and <paramref name="fieldId"/> key.
        /// </summary>
        /// <param name="panel">a <see cref="FieldPanel"/> object providing access to a <see cref="FieldInfo"/> collection</param>
        /// <param name="alias">the alias key part</param>
        /// <param name="fieldId">The <see cref="FieldInfo.FieldId"/> key part</param>
        /// <returns>The index of a <see cref="FieldInfo"/> object in the <see cref="FieldPanel.Fields"/> collection
        /// or -1, if no field with the specified key could be found.</returns>
        public static int FieldIdToIndex(this FieldPanel panel, string alias, int fieldId)
        {
            if (panel.Fields != null)
            {
                for (int index = 0; index < panel.Fields.Length; index++)
                {
                    FieldInfo fieldInfo = panel.Fields[index];

                    // CompareOrdinal treats two null aliases as equal, so a null alias finds a
                    // field with no alias.
                    if (string.CompareOrdinal(fieldInfo.Alias, alias) == 0 &&
                        fieldInfo.FieldId == fieldId)
                    {
                        return index;
                    }
                }
            }

            return -1;
        }
    }
}
