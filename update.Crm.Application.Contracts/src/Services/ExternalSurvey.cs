/*
 * Shapes an externally answered survey: the survey with respond and has-responded URLs and its
 * sections, each pairing a section with its questions, plus a response made of question id and
 * answer string pairs.
 */
namespace update.Crm.Contracts.Services
{
    using System.Collections.Generic;

    public class ExternalSurvey
    {
        public string RespondUrl { get; set; }
        public string HasRespondedUrl { get; set; }
        public Survey Survey { get; set; }
        public IList<ExternalSurveySection> Sections { get; set; }
    }

    public class ExternalSurveySection
    {
        public SurveySection Section { get; set; }
        public IList<SurveyQuestion> Questions { get; set; }
    }

    public class ExternalSurveyResponse
    {
        public IList<ExternalSurveyResponseAnswer> Answers { get; set; }
    }

    public class ExternalSurveyResponseAnswer
    {
        public string QuestionId { get; set; }
        public string Answer { get; set; }
    }
}
