/*
 * Reads the portfolio field ids of an info area, either as all ids in a fixed order or as the
 * question and answer fields of one target.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.InfoAreaServices;

namespace update.Crm.Extensions
{
    public static class PortfolioInfoAreaExtensions
    {
        public static IEnumerable<int> AllPortfolioFieldIds(this IPortfolioInfoArea infoArea)
        {
            // The order is the type field when it is set, then each A pair as question then
            // answer, then the B pairs. For example, type 5 and one A pair (10, 11) gives 5, 10,
            // 11.
            if (infoArea.PortfolioTypeFieldId.HasValue)
            {
                yield return infoArea.PortfolioTypeFieldId.Value;
            }

            foreach (PortfolioQAField field in infoArea.TargetAFields)
            {
                yield return field.QuestionFieldId;
                yield return field.AnswerFieldId;
            }

            foreach (PortfolioQAField field in infoArea.TargetBFields)
            {
                yield return field.QuestionFieldId;
                yield return field.AnswerFieldId;
            }
        }

        public static IList<PortfolioQAField> GetTargetFields(this IPortfolioInfoArea infoArea, string targetId)
        {
            // Target ids are compared with exact, case-sensitive string equality. Anything other
            // than "A" or "B", null included, throws ArgumentException.
            if (targetId == "A")
            {
                return infoArea.TargetAFields;
            }
            if (targetId == "B")
            {
                return infoArea.TargetBFields;
            }

            throw new ArgumentException("Failed to get portfolio target fields! Invalid target id.", "targetId");
        }
    }
}
