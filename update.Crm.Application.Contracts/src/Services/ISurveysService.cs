using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.DataContracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Graphs;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
    public interface ISurveysService
    {
        /// <summary>
        /// The generic overload and the Type overload both create commands; T must implement
        /// ICommand.
        /// </summary>
        T CreateCommand<T>() where T : ICommand;

        ICommand CreateCommand(Type type);

        [NotNull]
        Graph BuildGraph(RecordUid uid);

        [NotNull]
        Survey Read(RecordUid uid);

        [NotNull]
        ExternalSurvey BuildExternalSurvey(RecordUid uid);

        /// <summary>
        /// Returns one token for each uid, paired as key and value.
        /// </summary>
        [NotNull]
        IEnumerable<KeyValuePair<RecordUid, string>> IssueExternalSurveyTokens(RecordUid surveyUid, IList<RecordUid> uids);

        /// <exception cref="SurveysException">Thrown when the survey response could not be matched, e.g. when an unknown UID is passed in.</exception>
        [NotNull]
        IEnumerable<KeyValuePair<RecordUid, string>> IssueExternalSurveyTokens(RecordUid surveyUid, IList<RecordUid> uids, LinkRecordUid link);

        /// <exception cref="SurveysException">Thrown when the external survey response could not be matched against this uid.</exception>
        RecordUid RespondToExternalSurvey([NotNull] string token, [NotNull] ExternalSurveyResponse response);

        /// <summary>
        /// Takes a token, not a uid, as RespondToExternalSurvey does.
        /// </summary>
        bool HasRespondedToExternalSurvey([NotNull] string token);
    }
}
