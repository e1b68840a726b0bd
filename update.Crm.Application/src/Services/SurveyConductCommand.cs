using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Schema;

namespace update.Crm.Services
{
    /// <summary>
    /// Conducts a survey of <see cref="SurveysService"/>. The route through the survey starts at its first question and
    /// goes from each question to the question that its chosen answer leads to, else to the question it names, else to
    /// the next one in order, and ends after a last question. The shown questions are the route's questions that are not
    /// hidden; the page holds all of them in the overview mode, the mandatory ones in the mandatory-only mode, and else
    /// those of the current question's section. Answers stay in the command until Save writes them.
    /// </summary>
    internal sealed class SurveyConductCommand : ISurveyConductCommand
    {
        private const string OverviewMode = "Overview";
        private const string MandatoryOnlyMode = "MandatoryOnly";
        private const string NormalMode = "Normal";

        private readonly SurveysService _service;
        private RecordUid _link = RecordUid.Invalid;
        private string _currentQuestionId;

        public SurveyConductCommand(SurveysService service)
        {
            _service = service;
        }

        public Survey Survey { get; set; }

        public SurveyResponse Response { get; set; }

        public SurveyProvideType ProvideType { get; set; }

        public string CurrentQuestionId
        {
            get { return _currentQuestionId; }
        }

        public string CurrentSectionId
        {
            get
            {
                SurveyQuestion current = Question(_currentQuestionId);
                return current == null ? null : current.SectionId;
            }
        }

        public int CurrentTotalQuestions
        {
            get { return Questions.Count(q => q.IsVisible); }
        }

        public int CurrentAnsweredQuestions
        {
            get { return Shown().Count(IsAnswered); }
        }

        public int CurrentTotalMandatoryQuestions
        {
            get { return Shown().Count(q => q.IsMandatory); }
        }

        public int CurrentAnsweredMandatoryQuestions
        {
            get { return Shown().Count(q => q.IsMandatory && IsAnswered(q)); }
        }

        public IEnumerable<string> VisibleQuestionIds
        {
            get { return GetActualQuestions().Select(q => q.Id).ToList(); }
        }

        public IEnumerable<string> VisibleSectionIds
        {
            get { return Shown().Where(q => q.SectionId != null).Select(q => q.SectionId).Distinct().ToList(); }
        }

        public IEnumerable<SurveyQuestion> GetActualQuestions()
        {
            List<SurveyQuestion> shown = Shown();
            if (Survey == null || Survey.IsOverview)
            {
                return shown;
            }
            if (Survey.MandatoryOnly)
            {
                return shown.Where(q => q.IsMandatory).ToList();
            }
            string sectionId = CurrentSectionId;
            return Survey.Sections.Count == 0 ? shown : shown.Where(q => q.SectionId == sectionId).ToList();
        }

        public string NextQuestionId
        {
            get { return Step(1, q => true); }
        }

        public string PreviousQuestionId
        {
            get { return Step(-1, q => true); }
        }

        public string NextSectionQuestionId
        {
            get
            {
                string sectionId = CurrentSectionId;
                return Step(1, q => q.SectionId != sectionId);
            }
        }

        /// <summary>The first question of the section before the current one.</summary>
        public string PreviousSectionQuestionId
        {
            get
            {
                string sectionId = CurrentSectionId;
                string last = Step(-1, q => q.SectionId != sectionId);
                if (last == null)
                {
                    return null;
                }
                string previousSectionId = Question(last).SectionId;
                return Shown().First(q => q.SectionId == previousSectionId).Id;
            }
        }

        public string NextMandatoryQuestionId
        {
            get { return Step(1, q => q.IsMandatory); }
        }

        public string PreviousMandatoryQuestionId
        {
            get { return Step(-1, q => q.IsMandatory); }
        }

        public void MoveTo(string questionId)
        {
            AssertExecuted();
            if (Question(questionId) == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to move to question '{0}'! The survey has no such question.", questionId), "questionId");
            }
            _currentQuestionId = questionId;
        }

        /// <summary>
        /// Replaces the question's answers: one answer of the question's answers for a single choice, any of them for a
        /// multiple choice, a value for a free answer. No answer clears the question's answer.
        /// </summary>
        public void SetAnswer(string questionId, IEnumerable<SurveyResponseAnswer> answers)
        {
            AssertExecuted();
            SurveyQuestion question = Question(questionId);
            if (question == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to set the answer! The survey has no question '{0}'.", questionId), "questionId");
            }
            List<SurveyResponseAnswer> given = (answers ?? Enumerable.Empty<SurveyResponseAnswer>()).Where(a => a != null).ToList();
            bool choice = question.Type == QuestionType.Single || question.Type == QuestionType.Multiple;
            if (choice && given.Any(a => question.Answers.All(x => x.Id != a.AnswerId)))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to set the answer! Question '{0}' has no such answer.", questionId), "answers");
            }
            if (question.Type != QuestionType.Multiple && given.Count > 1)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to set the answer! Question '{0}' takes one answer only.", questionId), "answers");
            }

            ClearAnswer(questionId);
            foreach (SurveyResponseAnswer answer in given)
            {
                Response.Answers.Add(new SurveyResponseAnswer { QuestionId = questionId, AnswerId = choice ? answer.AnswerId : null, Value = choice ? null : answer.Value });
            }
        }

        public void ClearAnswer(string questionId)
        {
            AssertExecuted();
            if (Response == null)
            {
                Response = _service.NewResponse(Survey, _link);
            }
            foreach (SurveyResponseAnswer answer in Response.Answers.Where(a => a.QuestionId == questionId).ToList())
            {
                Response.Answers.Remove(answer);
            }
        }

        /// <summary>
        /// Sets the answers of the questions on the page, in the order of the survey (an answer can change the route and so
        /// the page); answers of other questions are left out.
        /// </summary>
        public void SetAnswersToActualVisibleQuestions(IEnumerable<SurveyResponseAnswer> answers)
        {
            AssertExecuted();
            List<SurveyResponseAnswer> given = (answers ?? Enumerable.Empty<SurveyResponseAnswer>()).Where(a => a != null).ToList();
            foreach (SurveyQuestion question in Questions)
            {
                if (given.Any(a => a.QuestionId == question.Id) && GetActualQuestions().Contains(question))
                {
                    SetAnswer(question.Id, given.Where(a => a.QuestionId == question.Id));
                }
            }
        }

        /// <summary>Conducts the first questionnaire of the survey type (the questionnaire's Type).</summary>
        public void Execute(int surveyCatalogCode)
        {
            Execute(_service.FindQuestionnaire(QuestionnaireFieldIds.Type, surveyCatalogCode.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Conducts the questionnaire (F1) with a new response, or continues the conducted survey (U1) with its answers.
        /// </summary>
        public void Execute(RecordUid uid)
        {
            Execute(uid, RecordUid.Invalid);
        }

        /// <summary>
        /// Conducts the questionnaire for the company or person (the link uid), continuing its survey that is not yet
        /// finalized, if there is one.
        /// </summary>
        public void Execute(RecordUid uid, RecordUid linkUid)
        {
            IBusinessObject header;
            RecordUid questionnaireUid = _service.QuestionnaireUid(uid, out header);
            Survey = _service.ReadSurvey(questionnaireUid);
            _link = linkUid;
            RecordUid responseUid = uid.InfoAreaId == InfoAreaIds.Survey ? uid
                : linkUid.IsValid ? _service.FindOpenResponse(questionnaireUid, linkUid) : RecordUid.Invalid;
            // A conducted survey given as the uid was read for its questionnaire already (the survey's reads write nothing).
            Response = responseUid.IsValid ? _service.ReadResponse(Survey, responseUid, responseUid == uid ? header : null) : null;
            List<SurveyQuestion> shown = Shown();
            _currentQuestionId = shown.Count > 0 ? shown[0].Id : null;
        }

        /// <summary>Conducts the questionnaire of the name (its field Questionnaire).</summary>
        public void Execute(string surveyName)
        {
            Execute(_service.FindQuestionnaire(QuestionnaireFieldIds.Questionnaire, surveyName));
        }

        /// <summary>Conducts the survey set before anew.</summary>
        public void Execute()
        {
            AssertExecuted();
            Execute(Response != null && Response.Uid.IsValid ? Response.Uid : Survey.Uid, _link);
        }

        [Obsolete("Use the overload with argument 'SurveySaveOptions' instead.")]
        public void Save(bool finalize)
        {
            Save(new SurveySaveOptions { Finalize = finalize });
        }

        /// <summary>
        /// Saves the answers of the route's questions; a finalized survey needs an answer to each mandatory question of
        /// the route.
        /// </summary>
        public void Save(SurveySaveOptions options)
        {
            AssertExecuted();
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            List<SurveyQuestion> route = Route();
            SurveyQuestion missing = route.FirstOrDefault(q => q.IsMandatory && q.IsVisible && !IsAnswered(q));
            if (options.Finalize && missing != null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
                    "Failed to finalize the survey! The mandatory question '{0}' has no answer.", missing.Id));
            }
            if (Response == null)
            {
                Response = _service.NewResponse(Survey, _link);
            }
            _service.SaveResponse(Survey, Response, route, options.Finalize, options.Link ?? (_link.IsValid ? new LinkRecordUid(_link) : null));
        }

        /// <summary>Modes: "Overview" (all shown questions on one page), "MandatoryOnly" or "Normal".</summary>
        public void ChangeMode(string mode)
        {
            AssertExecuted();
            if (string.Equals(mode, OverviewMode, StringComparison.OrdinalIgnoreCase))
            {
                Survey.IsOverview = true;
                Survey.MandatoryOnly = false;
            }
            else if (string.Equals(mode, MandatoryOnlyMode, StringComparison.OrdinalIgnoreCase))
            {
                Survey.IsOverview = false;
                Survey.MandatoryOnly = true;
            }
            else if (string.Equals(mode, NormalMode, StringComparison.OrdinalIgnoreCase))
            {
                Survey.IsOverview = false;
                Survey.MandatoryOnly = false;
            }
            else
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unknown survey mode '{0}'! Use Overview, MandatoryOnly or Normal.", mode), "mode");
            }
        }

        /// <summary>The question that follows the question with no answer chosen: the one it names, else the next in order; none after a last question.</summary>
        internal static string FollowingQuestionId(Survey survey, SurveyQuestion question)
        {
            if (question.IsLast)
            {
                return null;
            }
            if (question.NextQuestionId != null)
            {
                return question.NextQuestionId;
            }
            int index = survey.Questions.IndexOf(question);
            return index + 1 < survey.Questions.Count ? survey.Questions[index + 1].Id : null;
        }

        private IList<SurveyQuestion> Questions
        {
            get { return Survey == null ? new List<SurveyQuestion>() : Survey.Questions; }
        }

        private SurveyQuestion Question(string questionId)
        {
            return questionId == null ? null : Questions.FirstOrDefault(q => q.Id == questionId);
        }

        private IEnumerable<SurveyResponseAnswer> AnswersOf(SurveyQuestion question)
        {
            return Response == null ? Enumerable.Empty<SurveyResponseAnswer>() : Response.Answers.Where(a => a.QuestionId == question.Id);
        }

        private bool IsAnswered(SurveyQuestion question)
        {
            return AnswersOf(question).Any(a => a.AnswerId != null || (a.Value != null && Convert.ToString(a.Value, CultureInfo.InvariantCulture).Length > 0));
        }

        /// <summary>The questions of the route, each once.</summary>
        private List<SurveyQuestion> Route()
        {
            var route = new List<SurveyQuestion>();
            SurveyQuestion question = Questions.FirstOrDefault();
            while (question != null && !route.Contains(question))
            {
                route.Add(question);
                SurveyQuestionAnswer chosen = AnswersOf(question)
                    .Select(a => question.Answers.FirstOrDefault(x => x.Id == a.AnswerId))
                    .FirstOrDefault(x => x != null && x.NextQuestionId != null);
                question = question.IsLast ? null : Question(chosen != null ? chosen.NextQuestionId : FollowingQuestionId(Survey, question));
            }
            return route;
        }

        private List<SurveyQuestion> Shown()
        {
            return Route().Where(q => q.IsVisible).ToList();
        }

        /// <summary>The nearest shown question after (+1) or before (-1) the current one that passes the test.</summary>
        private string Step(int direction, Func<SurveyQuestion, bool> test)
        {
            List<SurveyQuestion> shown = Shown();
            int index = shown.FindIndex(q => q.Id == _currentQuestionId);
            if (index < 0)
            {
                return null;
            }
            for (int i = index + direction; i >= 0 && i < shown.Count; i += direction)
            {
                if (test(shown[i]))
                {
                    return shown[i].Id;
                }
            }
            return null;
        }

        private void AssertExecuted()
        {
            if (Survey == null)
            {
                throw new InvalidOperationException("The survey has not been conducted yet! Call Execute first.");
            }
        }
    }
}
