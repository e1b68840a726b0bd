using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;

using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.Commands;
using update.Lib;
using update.Lib.Contracts.Export;
using update.Lib.Contracts.Graphs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Contracts;
using update.Web.Extensions;
using update.Web.Mvc;

namespace update.Web.Channels
{
    [Channel]
    public class SurveysChannel : Channel
    {
        #region Channel Methods

        [ChannelMethod]
        public void BeginConduct(IChannelWriter writer, BeginConductOptions options)
        {
            var command = Services.Get<ISurveysService>().CreateCommand<ISurveyConductCommand>();

            if (options.SurveyName != null)
            {
                command.Execute(options.SurveyName);
            }
            else if (options.Uid.IsValid)
            {
                command.Execute(options.Uid, options.LinkUid);
            }
            else
            {
                throw new ArgumentException("Failed to conduct survey! One of the properties 'SurveyCatalogCode', 'SurveyName', or 'Uid' must be set.", "options");
            }
		
            command.ProvideType = options.ProvideType;
            if (command.ProvideType == SurveyProvideType.View)
            {
                command.Survey.Feed(writer, false);
                command.FeedView(writer);
            }
            else
            {
                command.Feed(writer);
            }

            string processId = String.Format("/Survey/{0}", Guid.NewGuid());
            Services.Get<IProcessService>().CreateProcess(processId, command);
            writer.Write("processId", processId);
        }

        [ChannelMethod]
        public void SetAnswersAndMoveTo(IChannelWriter writer, string processId, SetAnswerAndMoveToOptions options)
        {
            var command = (ISurveyConductCommand)Services.Get<IProcessService>().TryGetProcess(processId);

            if (options.QuestionId != null)
            {
                command.SetAnswer(options.QuestionId, options.Answers.Select(answer => CreateSurveyResponseAnswer(answer, options.QuestionId)));
            }
            else if (options.Answers != null)
            {
                command.SetAnswersToActualVisibleQuestions(options.Answers.Select(a => CreateSurveyResponseAnswer(a, a.QuestionId)));
            }

            if (!String.IsNullOrEmpty(options.ChangeMode))
            {
                command.ChangeMode(options.ChangeMode);
            }

            if (options.MoveTo != null)
            {
                command.MoveTo(options.MoveTo);
            }

            if (command.ProvideType == SurveyProvideType.View)
            {
                // FeedView writes the response itself.
                command.FeedView(writer);
            }
            else
            {
                command.FeedState(writer);
                if (command.Response != null)
                {
                    command.Response.Feed(writer);
                }
            }
        }

        [ChannelMethod]
        public void SaveResponse(IChannelWriter writer, string processId, SaveResponseOptions options)
        {
            var command = (ISurveyConductCommand)Services.Get<IProcessService>().TryGetProcess(processId);
            command.Save(new SurveySaveOptions
            {
                Finalize = options.Finalize,
                Link = options.Link
            });

            if (command.Response != null)
            {
                command.Response.Feed(writer);
            }
        }

        [ChannelMethod]
        public Graph GetGraph(RecordUid uid)
        {
            return Services.Get<ISurveysService>().BuildGraph(uid);
        }

        [ChannelMethod]
        public Survey GetSurvey(RecordUid uid)
        {
            return Services.Get<ISurveysService>().Read(uid);
        }

        [ChannelMethod]
        public void CreateExternalSurveyHtml(IOutput output, CreateExternalSurveyHtmlOptions options)
        {
            if (options == null)
            {
                options = new CreateExternalSurveyHtmlOptions();
            }

            var external = Services.Get<ISurveysService>().BuildExternalSurvey(options.Uid);

            var view = options.View ?? "crm/survey.cshtml";
            if (!StaysInsideFolder(view))
            {
                throw new ArgumentException(String.Format("Invalid survey view '{0}'!", view), "options");
            }

            var viewPath = "~/data/surveys/" + view;

            var uri = options.ApplicationUri ?? WebRequest.Current.ApplicationUri;

            var respond = UriTools.Combine(uri, "/api/externalSurveys/Respond");
            var hasResponded = UriTools.Combine(uri, "/api/externalSurveys/HasResponded");

            external.RespondUrl = respond;
            external.HasRespondedUrl = hasResponded;

            if (options.Download)
            {
                string fileName = (external.Survey.SurveyName ?? "external_survey").ToFileName('_') + ".html";
                output.Headers["Content-Disposition"] = MimeTools.EncodeContentDisposition("attachment", fileName);
            }

            output.ContentType = "text/html";
            using (var writer = new StreamWriter(output.GetOutputStream()))
            {
                try
                {
                    MvcTools.RenderView(writer, viewPath, external);
                }
                catch (Exception e)
                {
                    if (e.IsCorruptingState())
                    {
                        throw;
                    }
                    throw new update.Lib.Contracts.Exceptions.BusinessLogicException(ErrorUids.Default.Unspecified, String.Format("Failed to render survey '{0}'! Please make sure that the file exists and is valid.", viewPath), e);
                }
                writer.Flush();
            }
        }

        [ChannelMethod]
        public System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<RecordUid, string>> IssueExternalSurveyTokens(RecordUid surveyUid, System.Collections.Generic.IList<RecordUid> uids, LinkRecordUid link)
        {
            return Services.Get<ISurveysService>().IssueExternalSurveyTokens(surveyUid, uids, link);
        }
        #endregion // Channel Methods

        #region Auxiliaries

        static bool StaysInsideFolder(string relativePath)
        {
            return relativePath
                .Split('/', '\\')
                .All(segment => segment.Length <= 1 || segment.Trim('.', ' ').Length > 0);
        }

        static SurveyResponseAnswer CreateSurveyResponseAnswer(Answer answer, string questionId)
        {
            return new SurveyResponseAnswer
            {
                AnswerId = answer.AnswerId,
                QuestionId = questionId,
                Value = answer.Value
            };
        }

        #endregion
		
        #region Other Objects

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class Answer
        {
            public string QuestionId { get; set; }
            public string AnswerId { get; set; }
            public object Value { get; set; }
        }
        
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class BeginConductOptions
        {
            public string SurveyName { get; set; }
            public RecordUid Uid { get; set; }
            public RecordUid LinkUid { get; set; }
            public SurveyProvideType ProvideType { get; set; }
        }
        
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SetAnswerAndMoveToOptions
        {
            public string QuestionId { get; set; }
            public Answer[] Answers { get; set; }
            public string MoveTo { get; set; }
            public string ChangeMode { get; set; }
        }
        
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class SaveResponseOptions
        {
            public bool Finalize { get; set; }
            public LinkRecordUid Link { get; set; }
        }
        
        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class CreateExternalSurveyHtmlOptions
        {
            public RecordUid Uid { get; set; }
            public string View { get; set; }
            public string ApplicationUri { get; set; }
            public bool Download { get; set; }
        }

        #endregion
    }
}
