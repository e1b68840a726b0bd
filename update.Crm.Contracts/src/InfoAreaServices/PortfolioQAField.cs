/*
 * Pairs a question field ID with an answer field ID; the constructor sets both, and either can be
 * changed afterwards.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Contracts.InfoAreaServices
{

    [SuppressMessage("update.FxCop.NamingRules", "NC1004:ClassNaming")]
    public class PortfolioQAField
	{
		public PortfolioQAField(int questionFieldId, int answerFieldId)
		{
			QuestionFieldId = questionFieldId;
			AnswerFieldId = answerFieldId;
		}

		public int QuestionFieldId { get; set; }

		public int AnswerFieldId { get; set; }
	}
}
