using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using update.Lib.Extensions;
using update.Lib.Web.Json.Serialization;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts;

namespace update.Web.Channels;

#region ExternalSurveysChannel

/// <summary>
/// Provides CRM.NET external survey API.
/// </summary>
[Channel]
public class ExternalSurveysChannel : Channel, IAllowAnonymousAccess
{
    #region + Methods

    #region Respond

    /// <summary>
    /// Responds to an external survey. An anonymous session is created if the user is not authenticated.
    /// </summary>
    [ChannelMethod]
    public RecordUid Respond(string token)
    {
        // Parameters are read before the anonymous login, so building the response does not depend
        // on a session.
        var response = ParametersToResponse();
        AssertAuthenticated();
        return Services.Get<ISurveysService>().RespondToExternalSurvey(token, response);
    }

    /// <summary>
    /// Also logs in anonymously if needed, so checking a token can itself create a session.
    /// </summary>
    [ChannelMethod]
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    public bool HasResponded(string token)
    {
        AssertAuthenticated();
        return Services.Get<ISurveysService>().HasRespondedToExternalSurvey(token);
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Constructs an external survey response from the HTTP request parameters.
    /// Only the parameters answering the survey questions are considered.
    /// </summary>
    private ExternalSurveyResponse ParametersToResponse()
    {
        // Get question ids and values from request
        var answers = new List<ExternalSurveyResponseAnswer>();
        foreach (var parameter in RequestParameters)
        {
            var name = parameter.Key;
            var value = parameter.Value;
            // Only parameters prefixed "F2_" are answers; all others, including the token, are
            // ignored.
            if (!name.StartsWith("F2_"))
                continue;

            // Each entry of the object yields its own answer with the same question id; an empty
            // object adds none.
            if (value is JsonObject jsonObject)
            {
                // Multiselection: the value is a JSON object holding the checked choices.
                // Each entry's value becomes a separate ExternalSurveyResponseAnswer.
                answers.AddRange(jsonObject.Select(jsonPair => new ExternalSurveyResponseAnswer
                {
                    QuestionId = name,
                    Answer = (string)jsonPair.Value
                }));
            }
            else if (value is string stringValue)
            {
                // Values that are neither a JSON object nor a string are dropped silently.
                answers.Add(new ExternalSurveyResponseAnswer
                {
                    QuestionId = name,
                    Answer = stringValue
                });
            }
        }

        // Create response
        var response = new ExternalSurveyResponse
        {
            Answers = answers
        };
        return response;
    }

    private void AssertAuthenticated()
    {
        // Logs in only when not authenticated, so an existing user session is reused for the
        // response.
        var session = Services.Get<ICrmBaseSession>();

        // Anonymous login
        if (!session.IsAuthenticated())
        {
            // Creates a special default session instead of failing, which lets anonymous callers
            // respond.
            session.Login(new LoginRequest
            {
                LoginName = "Special:Default",
                Options = LoginOptions.CreateSpecialSession
            });
        }
    }

    #endregion

    #endregion
}

#endregion
