using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Graphs;
using update.Lib.Contracts.Services;
using BusinessObject = update.Crm.BusinessObjects.BusinessObject;
using Filter = update.Crm.Filters.Filter;

namespace update.Crm.Services
{
    /// <summary>
    /// The surveys: a survey is a questionnaire (F1) with its questions (F2, in the order of QuestNo; a question with
    /// Newsection begins a section named by its Additionalinfo; QuestionsStatNo/SeqNo name the question that follows,
    /// AnswerStatNo/SeqNo its default answer) and their answers (F3, QuestionsStatNo2/SeqNo2 name the question an answer
    /// leads to). A question's id is its QuestNo, an answer's id its AnswNo. A conducted survey is a record U1 linked to
    /// the questionnaire and to the company or person asked, with one U2 record for each answer given. An external
    /// respondent gets a U1 record of its own whose field Token holds the token the respondent answers with.
    /// Init must run before any other member is used.
    /// </summary>
    [Export(typeof(ISurveysService), Scope = "update/Session/CrmBase")]
    internal sealed class SurveysService : ISurveysService, IInitAndDisposableService
    {
        /// <summary>The prefix of the external survey's answer parameters (the view's inputs are named "F2_" + question id).</summary>
        private const string ExternalQuestionPrefix = "F2_";
        private const string TokenFieldName = "Token";
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public T CreateCommand<T>() where T : ICommand
        {
            return (T)CreateCommand(typeof(T));
        }

        public ICommand CreateCommand(Type type)
        {
            if (type == typeof(ISurveyConductCommand))
            {
                return new SurveyConductCommand(this);
            }
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                "Failed to create the command {0}! The surveys have no such command.", type == null ? null : type.Name));
        }

        public Survey Read(RecordUid uid)
        {
            return ReadSurvey(QuestionnaireUid(uid));
        }

        /// <summary>
        /// The survey vertex leads to the first question, a question to each of its answers (or, with none, to the question
        /// that follows), an answer to the question it leads to or else to the one that follows its question.
        /// </summary>
        public Graph BuildGraph(RecordUid uid)
        {
            Survey survey = Read(uid);
            var vertices = new List<Vertex>();
            var edges = new List<Edge>();
            var data = new Dictionary<string, object>();
            Action<string, SurveyGraphVertex> addVertex = (id, vertex) =>
            {
                vertices.Add(new Vertex { Id = id, Width = 200, Height = 40 });
                data[id] = vertex;
            };
            Action<string, string> addEdge = (source, questionId) =>
            {
                if (questionId != null)
                {
                    edges.Add(new Edge { Id = "e" + (edges.Count + 1).ToString(CultureInfo.InvariantCulture), Source = source, Target = "Q" + questionId });
                }
            };

            addVertex("S", new SurveyGraphVertex { Type = "Survey", Text = survey.Text ?? survey.SurveyName });
            addEdge("S", survey.Questions.Select(q => q.Id).FirstOrDefault());
            foreach (SurveyQuestion question in survey.Questions)
            {
                string questionVertex = "Q" + question.Id;
                addVertex(questionVertex, new SurveyGraphVertex { Type = "Question", Text = question.Text, IsMandatory = question.IsMandatory });
                string following = SurveyConductCommand.FollowingQuestionId(survey, question);
                if (question.Answers.Count == 0)
                {
                    addEdge(questionVertex, following);
                }
                foreach (SurveyQuestionAnswer answer in question.Answers)
                {
                    string answerVertex = questionVertex + "A" + answer.Id;
                    addVertex(answerVertex, new SurveyGraphVertex { Type = "Answer", Text = answer.Text, IsDefault = answer.Id == question.DefaultAnswerId });
                    edges.Add(new Edge { Id = "e" + (edges.Count + 1).ToString(CultureInfo.InvariantCulture), Source = questionVertex, Target = answerVertex });
                    addEdge(answerVertex, answer.NextQuestionId ?? following);
                }
            }

            return new Graph { Vertices = vertices.ToArray(), Edges = edges.ToArray(), Data = data };
        }

        /// <summary>
        /// The survey with its shown questions grouped by section (questions before the first section in a section of
        /// their own, whose Section is null).
        /// </summary>
        public ExternalSurvey BuildExternalSurvey(RecordUid uid)
        {
            Survey survey = Read(uid);
            return new ExternalSurvey
            {
                Survey = survey,
                Sections = survey.Questions
                    .Where(q => q.IsVisible)
                    .GroupBy(q => q.SectionId)
                    .Select(g => new ExternalSurveySection { Section = survey.Sections.FirstOrDefault(s => s.Id == g.Key), Questions = g.ToList() })
                    .ToList()
            };
        }

        public IEnumerable<KeyValuePair<RecordUid, string>> IssueExternalSurveyTokens(RecordUid surveyUid, IList<RecordUid> uids)
        {
            return IssueExternalSurveyTokens(surveyUid, uids, null);
        }

        /// <summary>
        /// Creates a conducted survey (U1) for each company or person, linked to it (and to the link, if given), holding a
        /// new token.
        /// </summary>
        public IEnumerable<KeyValuePair<RecordUid, string>> IssueExternalSurveyTokens(RecordUid surveyUid, IList<RecordUid> uids, LinkRecordUid link)
        {
            Survey survey = Read(surveyUid);
            if (uids == null)
            {
                throw new ArgumentNullException("uids");
            }
            foreach (RecordUid uid in uids)
            {
                if (!uid.IsValid || (uid.InfoAreaId != InfoAreaIds.Company && uid.InfoAreaId != InfoAreaIds.Person)
                    || !_services.GetInfoAreaService(uid.InfoAreaId).Exists(uid.RecordId))
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        "Failed to issue survey tokens! '{0}' is no existing company (FI) or person (KP).", uid), "uids");
                }
            }

            IInfoAreaService surveys = _services.GetInfoAreaService(InfoAreaIds.Survey);
            int tokenFieldId = FieldId(surveys, TokenFieldName);
            var tokens = new List<KeyValuePair<RecordUid, string>>();
            foreach (RecordUid uid in uids)
            {
                string token = Guid.NewGuid().ToString("N");
                NewHeader(surveys, survey, uid, tokenFieldId, token, link);
                tokens.Add(new KeyValuePair<RecordUid, string>(uid, token));
            }
            return tokens;
        }

        /// <summary>
        /// Sets the answers (a question's parameter name is "F2_" and its id; a chosen answer is given by its id, a free
        /// answer by its text) and saves the response finalized. Each token answers once.
        /// </summary>
        public RecordUid RespondToExternalSurvey(string token, ExternalSurveyResponse response)
        {
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }
            IBusinessObject header = FindByToken(token);
            if (Flag(header, SurveyFieldIds.Finalized))
            {
                throw new InvalidOperationException("Failed to respond to the survey! The survey of this token has already been answered.");
            }

            var command = new SurveyConductCommand(this);
            command.Execute(header.Uid);
            foreach (var group in (response.Answers ?? new List<ExternalSurveyResponseAnswer>())
                .Where(a => a != null && a.QuestionId != null)
                .GroupBy(a => a.QuestionId.StartsWith(ExternalQuestionPrefix, StringComparison.Ordinal) ? a.QuestionId.Substring(ExternalQuestionPrefix.Length) : a.QuestionId))
            {
                SurveyQuestion question = command.Survey.Questions.FirstOrDefault(q => q.Id == group.Key);
                bool free = question != null && (question.Type == QuestionType.Free || question.Type == QuestionType.Field);
                command.SetAnswer(group.Key, group
                    .Where(a => !string.IsNullOrEmpty(a.Answer))
                    .Select(a => new SurveyResponseAnswer { QuestionId = group.Key, AnswerId = free ? null : a.Answer, Value = free ? a.Answer : null })
                    .ToList());
            }
            command.Save(new SurveySaveOptions { Finalize = true });
            return header.Uid;
        }

        public bool HasRespondedToExternalSurvey(string token)
        {
            return Flag(FindByToken(token), SurveyFieldIds.Finalized);
        }

        #region Records

        internal IServiceLocator Services
        {
            get { return _services; }
        }

        /// <summary>
        /// The questionnaire (F1) of the uid: the uid itself or the questionnaire of a conducted survey (U1).
        /// </summary>
        internal RecordUid QuestionnaireUid(RecordUid uid)
        {
            IBusinessObject header;
            return QuestionnaireUid(uid, out header);
        }

        /// <summary>
        /// The questionnaire (F1) of the uid, with the conducted survey (U1) that was read for it (null when the uid is
        /// no conducted survey).
        /// </summary>
        internal RecordUid QuestionnaireUid(RecordUid uid, out IBusinessObject header)
        {
            header = null;
            if (uid.IsValid && uid.InfoAreaId == InfoAreaIds.Survey)
            {
                header = _services.From(uid).SelectAll().Execute();
                if (header != null)
                {
                    return LinkedUid(header, InfoAreaIds.Questionnaire);
                }
            }
            if (!uid.IsValid || uid.InfoAreaId != InfoAreaIds.Questionnaire || !_services.GetInfoAreaService(uid.InfoAreaId).Exists(uid.RecordId))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "Failed to read the survey! '{0}' is no questionnaire (F1) or conducted survey (U1).", uid), "uid");
            }
            return uid;
        }

        internal RecordUid FindQuestionnaire(int fieldId, string value)
        {
            IFindCommand find = _services.GetInfoAreaService(InfoAreaIds.Questionnaire).Find().Select(fieldId);
            find.Filter = Filter.Equals(fieldId, value);
            IBusinessObject questionnaire = find.ExecuteSingle();
            if (questionnaire == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to conduct the survey! There is no questionnaire '{0}'.", value));
            }
            return questionnaire.Uid;
        }

        internal Survey ReadSurvey(RecordUid uid)
        {
            IBusinessObject questionnaire = _services.From(uid).SelectAll().Execute();
            if (questionnaire == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read the survey! There is no questionnaire '{0}'.", uid), "uid");
            }

            var survey = new Survey
            {
                Uid = uid,
                SurveyName = questionnaire.Get(QuestionnaireFieldIds.Questionnaire),
                Text = questionnaire.Get(QuestionnaireFieldIds.Text),
                Type = questionnaire.GetInt32(QuestionnaireFieldIds.Type),
                DescriptionPotential = questionnaire.Get(QuestionnaireFieldIds.DescriptionPotential),
                DescriptionCustomerFocus = questionnaire.Get(QuestionnaireFieldIds.DescriptionCustomerFocus),
                Questions = new List<SurveyQuestion>(),
                Sections = new List<SurveySection>()
            };

            List<IBusinessObject> questions = FindLinked(InfoAreaIds.Questions, uid).OrderBy(bo => bo.GetInt32(QuestionsFieldIds.QuestNo)).ToList();
            Dictionary<string, string> questionIds = questions.ToDictionary(bo => Key(bo, QuestionsFieldIds.StatNo, QuestionsFieldIds.SeqNo), bo => bo.Get(QuestionsFieldIds.QuestNo));
            string sectionId = null;
            foreach (IBusinessObject bo in questions)
            {
                var question = new SurveyQuestion
                {
                    Id = bo.Get(QuestionsFieldIds.QuestNo),
                    Text = bo.Get(QuestionsFieldIds.Question),
                    Weight = bo.GetDouble(QuestionsFieldIds.Weighting, 1.0),
                    NextQuestionId = Lookup(questionIds, bo, QuestionsFieldIds.QuestionsStatNo, QuestionsFieldIds.QuestionsSeqNo),
                    IsVisible = !Flag(bo, QuestionsFieldIds.Donotdisplay),
                    IsMandatory = Flag(bo, QuestionsFieldIds.MandatoryAnswer),
                    IsLast = Flag(bo, QuestionsFieldIds.LastQuestion),
                    AllowMultipleAnswers = Flag(bo, QuestionsFieldIds.MultipleAnsw),
                    AnswerIsEditable = Flag(bo, QuestionsFieldIds.EditAnswer),
                    PortfolioAxis = (QuestionPortfolioAxis)bo.GetInt32(QuestionsFieldIds.PortfolioAxis)
                };
                if (Flag(bo, QuestionsFieldIds.Newsection))
                {
                    sectionId = question.Id;
                    survey.Sections.Add(new SurveySection { Id = sectionId, Text = bo.Get(QuestionsFieldIds.Additionalinfo) });
                }
                question.SectionId = sectionId;

                List<IBusinessObject> answers = FindLinked(InfoAreaIds.Answer, bo.Uid).OrderBy(a => a.GetInt32(AnswerFieldIds.AnswNo)).ToList();
                question.Answers = answers.Select(a => new SurveyQuestionAnswer
                {
                    Id = a.Get(AnswerFieldIds.AnswNo),
                    Text = a.Get(AnswerFieldIds.Answer),
                    Points = a.GetDouble(AnswerFieldIds.Points),
                    NextQuestionId = Lookup(questionIds, a, AnswerFieldIds.QuestionsStatNo2, AnswerFieldIds.QuestionsSeqNo2)
                }).ToList();
                question.DefaultAnswerId = Lookup(answers.ToDictionary(a => Key(a, AnswerFieldIds.StatNo, AnswerFieldIds.SeqNo), a => a.Get(AnswerFieldIds.AnswNo)),
                    bo, QuestionsFieldIds.AnswerStatNo, QuestionsFieldIds.AnswerSeqNo);
                question.IsBranchQuestion = question.Answers.Any(a => a.NextQuestionId != null);
                survey.Questions.Add(question);
            }
            return survey;
        }

        /// <summary>
        /// A new response to the survey of the company or person (the link), with the questionnaire's highest points.
        /// </summary>
        internal SurveyResponse NewResponse(Survey survey, RecordUid link)
        {
            IBusinessObject questionnaire = _services.From(survey.Uid).SelectAll().Execute();
            return new SurveyResponse
            {
                SurveyUid = survey.Uid,
                Answers = new List<SurveyResponseAnswer>(),
                AccountUid = AccountUid(link),
                MaxPointsX = questionnaire.GetDouble(QuestionnaireFieldIds.MaxPointsPotential),
                MaxPointsY = questionnaire.GetDouble(QuestionnaireFieldIds.MaxPointsCustomerFocus)
            };
        }

        /// <summary>
        /// The conducted survey (U1) with its answers (U2); the header is the conducted survey as read just before, or
        /// null to read it.
        /// </summary>
        internal SurveyResponse ReadResponse(Survey survey, RecordUid uid, IBusinessObject header)
        {
            header = header ?? _services.From(uid).SelectAll().Execute();
            if (header == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read the survey response! There is no conducted survey '{0}'.", uid), "uid");
            }
            RecordUid account = LinkedUid(header, InfoAreaIds.Company);
            SurveyResponse response = NewResponse(survey, account.IsValid ? account : LinkedUid(header, InfoAreaIds.Person));
            response.Uid = uid;
            response.Date = header.GetDate(SurveyFieldIds.Date);
            response.IsFinalized = Flag(header, SurveyFieldIds.Finalized);
            response.Answers = FindLinked(InfoAreaIds.SurveyResponse, uid)
                .OrderBy(bo => bo.GetInt32(SurveyResponseFieldIds.QuestNo))
                .Select(bo => new SurveyResponseAnswer
                {
                    Uid = bo.Uid,
                    QuestionId = bo.Get(SurveyResponseFieldIds.QuestNo),
                    AnswerId = Empty(bo.Get(SurveyResponseFieldIds.AnswNo)),
                    Value = Empty(bo.Get(SurveyResponseFieldIds.Text))
                })
                .ToList();
            return response;
        }

        /// <summary>The newest conducted survey of the questionnaire for the record that is not finalized, or invalid.</summary>
        internal RecordUid FindOpenResponse(RecordUid questionnaireUid, RecordUid link)
        {
            return FindLinked(InfoAreaIds.Survey, link)
                .Where(bo => !Flag(bo, SurveyFieldIds.Finalized) && LinkedUid(bo, InfoAreaIds.Questionnaire) == questionnaireUid)
                .Select(bo => bo.Uid)
                .LastOrDefault();
        }

        /// <summary>
        /// Writes the response: the conducted survey (U1, new ones linked to the questionnaire and the link) with its date,
        /// points and finalized flag, and one U2 record for each of the answers (those before are deleted).
        /// </summary>
        internal void SaveResponse(Survey survey, SurveyResponse response, IList<SurveyQuestion> questions, bool finalize, LinkRecordUid link)
        {
            IInfoAreaService surveys = _services.GetInfoAreaService(InfoAreaIds.Survey);
            IBusinessObject header;
            if (response.Uid.IsValid)
            {
                header = _services.From(response.Uid).SelectAll().Execute();
                if (header == null)
                {
                    throw new InvalidOperationException("Failed to save the survey response! Its conducted survey no longer exists.");
                }
            }
            else
            {
                header = NewHeader(surveys, survey, RecordUid.Invalid, 0, null, link);
            }

            var given = response.Answers.Where(a => questions.Any(q => q.Id == a.QuestionId)).ToList();
            response.Date = DateTime.Today;
            response.IsFinalized = response.IsFinalized || finalize;
            header.Set(SurveyFieldIds.Date, response.Date);
            header.Set(SurveyFieldIds.Finalized, response.IsFinalized);
            header.Set(SurveyFieldIds.PointsAttained, given.Sum(a => Points(questions, a)));
            header.Set(SurveyFieldIds.MaxPoints, questions.Sum(q => q.Weight * MaxPoints(q)));
            header.Update();
            response.Uid = header.Uid;
            if (!response.AccountUid.IsValid)
            {
                RecordUid account = LinkedUid(header, InfoAreaIds.Company);
                response.AccountUid = AccountUid(account.IsValid ? account : LinkedUid(header, InfoAreaIds.Person));
            }

            foreach (IBusinessObject old in FindLinked(InfoAreaIds.SurveyResponse, header.Uid))
            {
                old.Delete();
            }
            IInfoAreaService responses = _services.GetInfoAreaService(InfoAreaIds.SurveyResponse);
            foreach (SurveyResponseAnswer answer in given)
            {
                SurveyQuestion question = questions.First(q => q.Id == answer.QuestionId);
                SurveyQuestionAnswer chosen = question.Answers.FirstOrDefault(a => a.Id == answer.AnswerId);
                var bo = new BusinessObject(responses);
                bo.Set(SurveyResponseFieldIds.Questionnaire, survey.SurveyName);
                bo.Set(SurveyResponseFieldIds.QuestNo, question.Id);
                bo.Set(SurveyResponseFieldIds.Question, question.Text);
                bo.Set(SurveyResponseFieldIds.PortfolioAxis, ((int)question.PortfolioAxis).ToString(CultureInfo.InvariantCulture));
                bo.Set(SurveyResponseFieldIds.Weighting, question.Weight);
                if (chosen != null)
                {
                    bo.Set(SurveyResponseFieldIds.AnswNo, chosen.Id);
                    bo.Set(SurveyResponseFieldIds.Answer, chosen.Text);
                    bo.Set(SurveyResponseFieldIds.Points, chosen.Points);
                }
                if (answer.Value != null)
                {
                    bo.Set(SurveyResponseFieldIds.Text, Convert.ToString(answer.Value, CultureInfo.InvariantCulture));
                }
                answer.Uid = responses.New(bo, false, new[] { header.Uid.AsLink() }).BusinessObject.Uid;
            }
        }

        /// <summary>
        /// Writes a new conducted survey (U1) of the questionnaire, linked to it, to the company or person asked (when
        /// valid) and to the link (when given), holding the token (when given).
        /// </summary>
        private static IBusinessObject NewHeader(IInfoAreaService surveys, Survey survey, RecordUid respondent, int tokenFieldId, string token, LinkRecordUid link)
        {
            var bo = new BusinessObject(surveys);
            bo.Set(SurveyFieldIds.Questionnaire, survey.SurveyName);
            if (token != null)
            {
                bo.Set(tokenFieldId, token);
            }
            var links = new List<IBusinessObjectLink> { survey.Uid.AsLink() };
            if (respondent.IsValid)
            {
                links.Add(respondent.AsLink());
            }
            if (link != null && link.IsValid)
            {
                links.Add(link.AsLink());
            }
            return surveys.New(bo, false, links).BusinessObject;
        }

        /// <summary>The most points that a question's answers give: its best answer, or all answers with points where several may be chosen.</summary>
        internal static double MaxPoints(SurveyQuestion question)
        {
            if (question.Answers.Count == 0)
            {
                return 0.0;
            }
            return question.AllowMultipleAnswers ? question.Answers.Where(a => a.Points > 0).Sum(a => a.Points) : question.Answers.Max(a => a.Points);
        }

        private static double Points(IList<SurveyQuestion> questions, SurveyResponseAnswer answer)
        {
            SurveyQuestion question = questions.First(q => q.Id == answer.QuestionId);
            SurveyQuestionAnswer chosen = question.Answers.FirstOrDefault(a => a.Id == answer.AnswerId);
            return chosen == null ? 0.0 : question.Weight * chosen.Points;
        }

        /// <summary>The company of a company or person (its linked company), or invalid.</summary>
        private RecordUid AccountUid(RecordUid uid)
        {
            if (!uid.IsValid || (uid.InfoAreaId != InfoAreaIds.Company && uid.InfoAreaId != InfoAreaIds.Person))
            {
                return RecordUid.Invalid;
            }
            if (uid.InfoAreaId == InfoAreaIds.Company)
            {
                return uid;
            }
            IBusinessObject person = _services.From(uid).SelectAll().Execute();
            return person == null ? RecordUid.Invalid : LinkedUid(person, InfoAreaIds.Company);
        }

        private IBusinessObject FindByToken(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                throw new ArgumentNullException("token");
            }
            IInfoAreaService surveys = _services.GetInfoAreaService(InfoAreaIds.Survey);
            IFindCommand find = surveys.Find().Select(SurveyFieldIds.Finalized);
            find.Filter = Filter.Equals(FieldId(surveys, TokenFieldName), token);
            IBusinessObject header = find.ExecuteSingle();
            if (header == null)
            {
                throw new ArgumentException("Failed to find the survey! The token is unknown.", "token");
            }
            return _services.From(header.Uid).SelectAll().Execute();
        }

        /// <summary>The records of the info area linked to the record, with all their fields.</summary>
        private IEnumerable<IBusinessObject> FindLinked(string infoAreaId, RecordUid uid)
        {
            IFindCommand find = _services.GetInfoAreaService(infoAreaId).Find().LinkedTo(uid.AsLink());
            find.LimitTo(-1).Execute();
            return find.Results.Select(bo => _services.From(bo.Uid).SelectAll().Execute()).Where(bo => bo != null).ToList();
        }

        private static RecordUid LinkedUid(IBusinessObject bo, string infoAreaId)
        {
            ILinkSchema link = bo.InfoArea.Schema.GetLinkedInfoArea(infoAreaId);
            return link == null ? RecordUid.Invalid : bo.GetLinkRecordUid(link);
        }

        private static string Key(IBusinessObject bo, int statNoFieldId, int seqNoFieldId)
        {
            return bo.Get(statNoFieldId) + "-" + bo.Get(seqNoFieldId);
        }

        private static string Lookup(Dictionary<string, string> ids, IBusinessObject bo, int statNoFieldId, int seqNoFieldId)
        {
            string id;
            return ids.TryGetValue(Key(bo, statNoFieldId, seqNoFieldId), out id) ? id : null;
        }

        /// <summary>A flag is set when its value begins with 1, t or y (as the core reads a boolean).</summary>
        internal static bool Flag(IBusinessObject bo, int fieldId)
        {
            string value = bo.Get(fieldId);
            return !string.IsNullOrEmpty(value) && "1tTyY".IndexOf(value[0]) >= 0;
        }

        private static string Empty(string value)
        {
            return string.IsNullOrEmpty(value) ? null : value;
        }

        private static int FieldId(IInfoAreaService infoArea, string fieldName)
        {
            int fieldId;
            if (!infoArea.Schema.TryGetFieldId(fieldName, out fieldId))
            {
                throw new InvalidOperationException("The data model lacks the field " + infoArea.Schema.InfoAreaId + "." + fieldName + ".");
            }
            return fieldId;
        }

        #endregion
    }
}
