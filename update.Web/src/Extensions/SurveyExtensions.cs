/*
 * Writes survey definitions, responses and the navigation state of a survey-conduct command. Feed
 * writes the survey, the response and the state. FeedView writes a "view" element with visible
 * sections, the command's actual questions and progress counts, followed by the response. Most
 * booleans and optional fields are written only when they differ from false or null. Readers must
 * therefore treat a missing key as that default, with one exception: isVisible is written only
 * when false.
 */
using System;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using SurveyResponse = update.Crm.Contracts.Services.SurveyResponse;
using Survey = update.Crm.Contracts.Services.Survey;

namespace update.Web.Extensions
{
	static class SurveyExtensions
	{
		public static void Feed(this ISurveyConductCommand command, IChannelWriter writer)
		{
			// Survey and response are each optional here, but the state fields are always written.
			if (command.Survey != null)
				command.Survey.Feed(writer);

			if (command.Response != null)
				command.Response.Feed(writer);

			command.FeedState(writer);
		}

		public static void FeedView(this ISurveyConductCommand command, IChannelWriter writer)
		{
			// Unlike Feed, this path dereferences Survey without a check, so the command must
			// carry a survey.
			var survey = command.Survey;

			writer.WriteElementStart("view");

			// Keeps the survey's own section order and drops sections whose ids are not in the
			// visible set.
			var sections = survey.Sections.Where(section => command.VisibleSectionIds.Contains(section.Id));
			// Adds a placeholder section with no id when the visible questions mix sectioned and
			// unsectioned ones. For example, visible questions with section ids null, S1 and S1
			// give the distinct set {true, false}, a count of 2, so the placeholder is added
			// first.
			if (survey.Questions.Where(q => q.IsVisible).Select(q => q.SectionId == null).Distinct().Count() > 1)
				sections = update.Lib.Extensions.EnumerableExtensions.Prepend(sections, new SurveySection());

			// The lambda passes the command along so each section can mark whether it is current
			// and work out where it moves to.
			writer.WriteArray("sections", sections, (s, w) => s.FeedView(command, w));

			writer.WriteArray("questions", command.GetActualQuestions(), Feed);

			if (survey.IsOverview)
				writer.Write("isOverview", survey.IsOverview);
			if (survey.MandatoryOnly)
				writer.Write("mandatoryOnly", survey.MandatoryOnly);

			command.FeedStatus(writer);

			writer.WriteElementEnd();

			if (command.Response != null)
				command.Response.Feed(writer);
		}

		public static void FeedState(this ISurveyConductCommand command, IChannelWriter writer)
		{
			writer.Write("currentQuestionId", command.CurrentQuestionId);
			writer.Write("currentSectionId", command.CurrentSectionId);
			writer.Write("nextQuestionId", command.NextQuestionId);
			writer.Write("nextSectionQuestionId", command.NextSectionQuestionId);
			writer.Write("nextMandatoryQuestionId", command.NextMandatoryQuestionId);
			writer.Write("previousQuestionId", command.PreviousQuestionId);
			writer.Write("previousSectionQuestionId", command.PreviousSectionQuestionId);
			writer.Write("previousMandatoryQuestionId", command.PreviousMandatoryQuestionId);
			// The id sets are copied to arrays before writing, so the output is a snapshot of the
			// command's state at this moment.
			writer.WriteArray("visibleQuestionIds", command.VisibleQuestionIds.ToArray());
			writer.WriteArray("visibleSectionIds", command.VisibleSectionIds.ToArray());
		}

		public static void FeedStatus(this ISurveyConductCommand command, IChannelWriter writer)
		{
			writer.Write("currentTotalMandatoryQuestions", command.CurrentTotalMandatoryQuestions);
			writer.Write("currentAnsweredMandatoryQuestions", command.CurrentAnsweredMandatoryQuestions);
			writer.Write("currentTotalQuestions", command.CurrentTotalQuestions);
			writer.Write("currentAnsweredQuestions", command.CurrentAnsweredQuestions);
		}

		/// <summary>
		/// With feedContent false, only the uid, name, text and type are written; questions and
		/// sections are skipped.
		/// </summary>
		public static void Feed(this Survey survey, IChannelWriter writer, bool feedContent = true)
		{
			writer.WriteElementStart("survey");

			survey.Uid.FeedIfValid(writer);
			writer.Write("surveyName", survey.SurveyName);
			writer.Write("text", survey.Text);
			writer.Write("type", survey.Type);

			if (feedContent)
				writer.WriteArray("questions", survey.Questions, Feed);

			if (feedContent)
				writer.WriteArray("sections", survey.Sections, Feed);

			writer.WriteElementEnd();
		}

		public static void Feed(this SurveyQuestion question, IChannelWriter writer)
		{
			writer.WriteElementStart("question");
			writer.Write("id", question.Id);
			// The type is written as the enum's name, not its number.
			writer.Write("type", question.Type.ToString());
			if (question.Text != null)
				writer.Write("text", question.Text);
			if (question.DefaultAnswerId != null)
				writer.Write("defaultAnswerId", question.DefaultAnswerId);
			if (question.NextQuestionId != null)
				writer.Write("nextQuestionId", question.NextQuestionId);
			// The default here is visible, so the key appears only for hidden questions.
			if (!question.IsVisible)
				writer.Write("isVisible", question.IsVisible);
			if (question.IsMandatory)
				writer.Write("isMandatory", question.IsMandatory);
			if (question.AnswerIsEditable)
				writer.Write("answerIsEditable", question.AnswerIsEditable);
			if (question.AllowMultipleAnswers)
				writer.Write("allowMultipleAnswers", question.AllowMultipleAnswers);
			if (question.AllowAddingComments)
				writer.Write("allowAddingComments", question.AllowAddingComments);
			if (question.Comments != null)
				writer.Write("comments", question.Comments);
			if (question.SectionId != null)
				writer.Write("sectionId", question.SectionId);
			if (question.DefaultFieldValue != null)
				writer.Write("defaultFieldValue", question.DefaultFieldValue);
			if (question.IsBranchQuestion)
				writer.Write("isBranchQuestion", question.IsBranchQuestion);

			if (question.Field.IsValid)
				question.Field.Feed(writer);

			writer.WriteArray("answers", question.Answers, Feed);
			writer.WriteElementEnd();
		}

		public static void Feed(this SurveySection section, IChannelWriter writer)
		{
			writer.WriteElementStart("section");
			writer.Write("sectionId", section.Id);
			writer.Write("text", section.Text);
			writer.Write("additionalInfo", section.AdditionalInfo);
			writer.WriteElementEnd();
		}

		public static void FeedView(this SurveySection section, ISurveyConductCommand command, IChannelWriter writer)
		{
			writer.WriteElementStart("section");
			// The placeholder section has a null id, so it counts as current exactly when
			// CurrentSectionId is null.
			writer.Write("isCurrent", section.Id == command.CurrentSectionId);
			// For the id-less placeholder, the move target falls back to the survey's first
			// question, which requires the survey to have at least one question.
			writer.Write("moveTo", section.Id ?? command.Survey.Questions[0].Id);
			writer.Write("text", section.Text);
			writer.Write("additionalInfo", section.AdditionalInfo);
			writer.WriteElementEnd();
		}

		public static void Feed(this SurveyQuestionAnswer answer, IChannelWriter writer)
		{
			writer.WriteElementStart("questionAnswer");
			writer.Write("id", answer.Id);
			if (answer.Text != null)
				writer.Write("text", answer.Text);
			if (answer.NextQuestionId != null)
				writer.Write("nextQuestionId", answer.NextQuestionId);
			writer.WriteElementEnd();
		}

		public static void Feed(this SurveyResponse response, IChannelWriter writer)
		{
			writer.WriteElementStart("response");
			response.Uid.FeedIfValid(writer);
			// An unset date (DateTime's default) is left out.
			if (response.Date != default(DateTime))
				writer.Write("date", response.Date);
			response.AccountUid.FeedIfValid(writer, "accountUid");
			if (response.IsFinalized)
				writer.Write("isFinalized", true);

			// The rights check runs only for finalized responses because of short-circuiting. If
			// it returns any entries for Update, the response is marked read-only.
			if (response.IsFinalized && new BusinessObject(response.Uid).CheckConditionalRights(new CheckConditionalRightsOptions { Flags = CheckRightsFlags.Update }, null).Any())
				writer.Write("isReadOnly", true);

			writer.WriteArray("answers", response.Answers, Feed);
			writer.WriteElementEnd();
		}

		public static void Feed(this SurveyResponseAnswer answer, IChannelWriter writer)
		{
			writer.WriteElementStart("answer");
			writer.Write("questionId", answer.QuestionId);
			if (answer.AnswerId != null)
				writer.Write("answerId", answer.AnswerId);
			// The value is written with WriteObject, so answers can hold values of any type.
			if (answer.Value != null)
				writer.WriteObject("value", answer.Value);
			writer.WriteElementEnd();
		}
	}
}
