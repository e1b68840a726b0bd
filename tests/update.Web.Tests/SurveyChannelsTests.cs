/*
 * Runs the sample questionnaire through the survey, external-survey and portfolio channels.
 * begin-conduct opens a process and answers its id. Every later set-answers-and-move-to,
 * save-response and portfolio call names that id, so the process holds the answers and the current
 * question between calls. External respondents get tokens from issue-external-survey-tokens and
 * answer through form posts, and the results are checked in the host's data file. Refusals come
 * back as answers whose error.type names the exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static update.Web.Tests.WebHost;

namespace update.Web.Tests
{
    /// <summary>
    /// The Surveys, ExternalSurveys and Portfolio channels of update.Web on update.Crm.Application's surveys service, after a login as SU/crm on the
    /// core stand-in's sample data: questionnaire F1 x0000000100000001 "Customer satisfaction" asks 1 "Are you a
    /// customer?" (mandatory; answer 2 "No" leads to question 3), 2 "How satisfied?" (mandatory, default answer 2),
    /// 3 "Which products?" (multiple, section "Interests") and 4 a free last question.
    /// </summary>
    public class SurveyChannelsTests
    {
        private const string Survey = "{\"infoAreaId\":\"F1\",\"recordId\":\"x0000000100000001\"}";
        private const string Nordwind = "{\"infoAreaId\":\"FI\",\"recordId\":\"x0000000100000002\"}";
        private const string Berger = "{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000100000001\"}";
        /// <summary>
        /// Content type of the external-survey posts, whose bodies are URL-encoded form fields.
        /// </summary>
        private const string Form = "application/x-www-form-urlencoded";

        private static string Begin(WebHost host, string options) => (string)host.Post("surveys/begin-conduct", "[" + options + "]")["processId"];

        /// <summary>
        /// Sends [processId, options]. The options may carry one QuestionId with its answers, a
        /// list of answers that each name their question, a MoveTo target or a ChangeMode.
        /// </summary>
        private static Dictionary<string, object> Answer(WebHost host, string processId, string options) =>
            host.Post("surveys/set-answers-and-move-to", "[\"" + processId + "\"," + options + "]");

        /// <summary>
        /// The response is always saved with Finalize set, which refuses a route with unanswered
        /// mandatory questions.
        /// </summary>
        private static Dictionary<string, object> Save(WebHost host, string processId) =>
            host.Post("surveys/save-response", "[\"" + processId + "\",{\"Finalize\":true}]");

        private static string[] Ids(object items) => ((object[])items).Select(i => (string)Value(i, "id")).ToArray();

        [Fact]
        public void ConductAnswersAndSavesTheResponse()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // LinkUid ties the response to Nordwind, which later shows as the response's
                // accountUid.
                var begun = host.Post("surveys/begin-conduct", "[{\"Uid\":" + Survey + ",\"LinkUid\":" + Nordwind + "}]");
                string processId = (string)begun["processId"];
                // Answer 2 ("No") to question 1 leads to question 3, so nextQuestionId becomes
                // "3".
                var answered = Answer(host, processId, "{\"QuestionId\":\"1\",\"Answers\":[{\"AnswerId\":\"2\"}]}");
                // Both answers to the multiple-answer question 3 are stored. After moving to 3,
                // the previous question is 1, because question 2 is not on this route.
                var moved = Answer(host, processId, "{\"QuestionId\":\"3\",\"Answers\":[{\"AnswerId\":\"1\"},{\"AnswerId\":\"2\"}],\"MoveTo\":\"3\"}");
                var saved = Save(host, processId);
                // Beginning with the saved response's uid reopens it. Its answers are question 1's
                // single answer and question 3's two, which makes 3.
                var again = host.Post("surveys/begin-conduct", "[{\"Uid\":" + Value(saved, "response", "uid").ToJson() + "}]");

                Assert.Equal("1", begun["currentQuestionId"]);
                Assert.Equal("2", begun["nextQuestionId"]);
                Assert.Equal("3", answered["nextQuestionId"]);
                Assert.Equal("1", moved["previousQuestionId"]);
                Assert.Equal("U1", Value(saved, "response", "uid", "infoAreaId"));
                Assert.Equal(true, Value(saved, "response", "isFinalized"));
                Assert.Equal("x0000000100000002", Value(saved, "response", "accountUid", "recordId"));
                // Saving wrote the text "Consulting" into the data file as an element value.
                Assert.Contains(">Consulting<", File.ReadAllText(host.DataFile));
                Assert.Equal(3, ((object[])Value(again, "response", "answers")).Length);
            }
        }

        [Fact]
        public void FinalizingNeedsAnAnswerToEachMandatoryQuestionOfTheRoute()
        {
            using (var host = new WebHost())
            {
                host.Login();
                string processId = Begin(host, "{\"Uid\":" + Survey + "}");
                // Answer 1 ("Yes") keeps question 2, which is mandatory, on the route.
                var answered = Answer(host, processId, "{\"QuestionId\":\"1\",\"Answers\":[{\"AnswerId\":\"1\"}]}");

                Assert.Equal("2", answered["nextMandatoryQuestionId"]);
                // Finalizing while question 2 is unanswered fails, and the process stays usable
                // for the calls that follow.
                Assert.Equal("InvalidOperationException", Value(Save(host, processId), "error", "type"));
                // Answer id 9 does not exist for question 2. The next line gives two answers to a
                // question that is not Multiple, and the line after it moves to an unknown
                // question. All three are refused with ArgumentException.
                Assert.Equal("ArgumentException", Value(Answer(host, processId, "{\"QuestionId\":\"2\",\"Answers\":[{\"AnswerId\":\"9\"}]}"), "error", "type"));
                Assert.Equal("ArgumentException", Value(Answer(host, processId, "{\"QuestionId\":\"2\",\"Answers\":[{\"AnswerId\":\"1\"},{\"AnswerId\":\"2\"}]}"), "error", "type"));
                Assert.Equal("ArgumentException", Value(Answer(host, processId, "{\"MoveTo\":\"9\"}"), "error", "type"));
                Answer(host, processId, "{\"QuestionId\":\"2\",\"Answers\":[{\"AnswerId\":\"1\"}]}");
                // Once question 2 is answered, the route is complete and the response is
                // finalized.
                Assert.Equal(true, Value(Save(host, processId), "response", "isFinalized"));
                Assert.Equal("ArgumentException", Value(host.Post("surveys/begin-conduct", "[{\"SurveyName\":\"Unknown\"}]"), "error", "type"));
            }
        }

        [Fact]
        public void TheViewShowsTheCurrentSectionOrTheWholeRouteInTheOverview()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // ProvideType View adds a view of the current section's page, which holds
                // questions 1 and 2.
                var begun = host.Post("surveys/begin-conduct", "[{\"Uid\":" + Survey + ",\"ProvideType\":\"View\"}]");
                string processId = (string)begun["processId"];
                // The answer to question 3 (not on the page of section "About you") is left out.
                var overview = Answer(host, processId, "{\"Answers\":[{\"QuestionId\":\"1\",\"AnswerId\":\"2\"},{\"QuestionId\":\"3\",\"AnswerId\":\"1\"}],\"ChangeMode\":\"Overview\"}");

                Assert.Equal(new[] { "1", "2" }, Ids(Value(begun, "view", "questions")));
                // In Overview mode the view lists the whole route. Answer 2 to question 1 skips
                // question 2, which gives 1, 3 and 4.
                Assert.Equal(new[] { "1", "3", "4" }, Ids(Value(overview, "view", "questions")));
                Assert.Equal(new[] { "1" }, ((object[])Value(overview, "response", "answers")).Select(a => (string)Value(a, "questionId")).ToArray());
                // An unknown ChangeMode is refused.
                Assert.Equal("ArgumentException", Value(Answer(host, processId, "{\"ChangeMode\":\"Everything\"}"), "error", "type"));
            }
        }

        [Fact]
        public void GetSurveyReadsTheQuestionsAnswersAndSections()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var survey = host.Post("surveys/get-survey", "[" + Survey + "]");
                var questions = (object[])survey["questions"];

                Assert.Equal(new[] { "1", "2", "3", "4" }, Ids(questions));
                // The second answer of question 1 points to question 3.
                Assert.Equal("3", Value(((object[])Value(questions[0], "answers"))[1], "nextQuestionId"));
                Assert.Equal("2", Value(questions[1], "defaultAnswerId"));
                Assert.Equal("Multiple", Value(questions[2], "type"));
                // sections index 1 is the second section, "Interests".
                Assert.Equal("Interests", Value(((object[])survey["sections"])[1], "text"));
                // A uid that is not a questionnaire is refused.
                Assert.Equal("ArgumentException", Value(host.Post("surveys/get-survey", "[" + Nordwind + "]"), "error", "type"));
            }
        }

        [Fact]
        public void GetGraphLeadsEachAnswerToItsNextQuestion()
        {
            using (var host = new WebHost())
            {
                host.Login();
                var graph = host.Post("surveys/get-graph", "[" + Survey + "]");
                // Each edge becomes "source>target". The vertex ids take the form Q<n> for
                // questions and Q<n>A<m> for answers.
                var edges = ((object[])graph["edges"]).Select(e => Value(e, "source") + ">" + Value(e, "target")).ToList();

                Assert.Equal(12, ((object[])graph["vertices"]).Length);
                Assert.Contains("Q1A1>Q2", edges);
                Assert.Contains("Q1A2>Q3", edges);
                // Question 4 is the last question, so no edge starts from it.
                Assert.DoesNotContain(edges, e => e.StartsWith("Q4", StringComparison.Ordinal));
                // The data map marks Q2A2, question 2's default answer, as isDefault.
                Assert.Equal(true, Value(graph, "data", "Q2A2", "isDefault"));
            }
        }

        [Fact]
        public void AnExternalRespondentAnswersOnceByToken()
        {
            using (var host = new WebHost())
            {
                host.Login();
                // The arguments are [survey, persons, null], and one token is issued per person.
                // Send returns raw text, so it is parsed here.
                var tokens = (object[])WebHost.Parse(host.Send("POST", "/api/surveys/issue-external-survey-tokens", "application/json", "[" + Survey + ",[" + Berger + "],null]"));
                string token = (string)Value(tokens[0], "value");

                Assert.Equal("false", host.Send("POST", "/api/external-surveys/has-responded", Form, "token=" + token));
                // The form fields F2_<question> carry answer ids, repeated for a multiple-answer
                // question. F2_4 carries question 4's free text. The answer text names the U1
                // response.
                Assert.Contains("\"U1\"", host.Send("POST", "/api/external-surveys/respond", Form, "token=" + token + "&F2_1=1&F2_2=1&F2_3=1&F2_3=2&F2_4=Fine"));
                // Both answers of the multiple-answer question 3 count, and so does its maximum.
                var response = Records(host, "U1").Last();
                // Fields 7 and 6 of the last U1 record both hold 40.
                Assert.Equal(new[] { "40", "40" }, new[] { Field(response, 7), Field(response, 6) });
                Assert.Equal("true", host.Send("POST", "/api/external-surveys/has-responded", Form, "token=" + token));
                Assert.Contains(">Fine<", File.ReadAllText(host.DataFile));
                // A token that has already been answered cannot respond again.
                Assert.Contains("InvalidOperationException", host.Send("POST", "/api/external-surveys/respond", Form, "token=" + token + "&F2_1=1"));
                // An unknown token is refused, even for has-responded.
                Assert.Contains("ArgumentException", host.Send("POST", "/api/external-surveys/has-responded", Form, "token=unknown"));
                // A KP record id that is not in the data gets no token.
                Assert.Contains("ArgumentException", host.Send("POST", "/api/surveys/issue-external-survey-tokens", "application/json",
                    "[" + Survey + ",[{\"infoAreaId\":\"KP\",\"recordId\":\"x0000000900000009\"}],null]"));
            }
        }

        [Fact]
        public void PortfolioCalculatesThePositionOfTheAnswers()
        {
            using (var host = new WebHost())
            {
                host.Login();
                string processId = Begin(host, "{\"Uid\":" + Survey + "}");
                Answer(host, processId, "{\"QuestionId\":\"1\",\"Answers\":[{\"AnswerId\":\"1\"}]}");
                Answer(host, processId, "{\"QuestionId\":\"2\",\"Answers\":[{\"AnswerId\":\"2\"}]}");
                // portfolio/calculate reads the answers held by the open process; it needs no
                // saved response.
                var result = host.Post("portfolio/calculate", "[\"" + processId + "\"]");

                // X: question 1's 10 points of 20 (questions 1 and 3, whose two answers may both be chosen); Y: 5 points of 10
                // (question 2, weight 2).
                Assert.Equal(50.0, Convert.ToDouble(result["x"]), 2);
                // The third argument compares to two decimal places, so small rounding differences
                // in the calculation pass.
                Assert.Equal(50.0, Convert.ToDouble(result["y"]), 2);
                // read-chart-info answers the axis labels for the same process.
                Assert.Equal("Customer focus", host.Post("portfolio/read-chart-info", "[\"" + processId + "\"]")["labelYAxis"]);
            }
        }
    }
}
