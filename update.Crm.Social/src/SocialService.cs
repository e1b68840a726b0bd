/*
 * Turns social engagement records into outbound actions: it loads the source message, calls an
 * external community or dispatcher created by name from settings, then writes CRM records
 * reflecting the result. Invitations take two steps: CreateInvitation asks the community for an
 * invitation URL and builds prefilled text, and SendInvitation sends the fields through the
 * dispatcher, stores an outbound message and marks the linked profile as invited. Feedback and
 * responses share one send path. Every external call goes through CallExternalSystem, where
 * failures may be converted and logged. Spam and stage changes write records directly, with twist
 * spam wrapped in one transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Configuration;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Social.Communities;
using update.Crm.Social.Dispatcher;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using static update.Lib.Csv;
using update.Lib.Extensions;
using update.Lib.Logging;
using update.Lib.Settings;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Social
{
  [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Instantiated by the service factory.")]
  [Export(typeof(ISocialService), Scope = "update/Session/CrmBase")]
  sealed class SocialService : ISocialService
  {
    /// <summary>
    /// Info area ids compared with uid.InfoAreaId: SE marks social messages, TW twists, and SC is
    /// the profile info area used to build link names.
    /// </summary>
    const string InfoAreaSocialEngagement = "SE";
    const string InfoAreaTwist = "TW";
    const string InfoAreaSocialProfile = "SC";
    /// <summary>
    /// Link id passed to GetLinkRecordUid to find the twist a message belongs to.
    /// </summary>
    const int LinkIdTwist = 30;
    /// <summary>
    /// Used as string keys "16" and "17" into the Fields dictionary of an invitation or response.
    /// </summary>
    const int FieldIdSocialMessageSubject = 16;
    const int FieldIdSocialMessageContent = 17;
    /// <summary>
    /// Written to the profile as the catalog code string "2", with catalog values encoded by value.
    /// </summary>
    const int OptInStatusInvited = 2;

    /// <summary>
    /// Source of every query, setting and service; a fresh dispatcher or community instance is
    /// created from it on each external call.
    /// </summary>
    readonly IServiceLocator _services;

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called by the service factory.")]
    public SocialService([NotNull] IServiceLocator services)
    {
      if (services == null)
        throw new ArgumentNullException("services");
      _services = services;
    }

    /// <summary>
    /// Produces invitation content without writing anything to the CRM; the caller can edit the
    /// returned fields before passing them to SendInvitation.
    /// </summary>
    public Invitation CreateInvitation(RecordUid uid, string target)
    {
      if (!uid.IsValid || uid.InfoAreaId != InfoAreaSocialEngagement)
        throw new ArgumentException("Failed to create invitation! Argument 'uid' must be a valid record uid from info area '{0}'.".Args(InfoAreaSocialEngagement), "uid");
      if (target == null)
        throw new ArgumentNullException("target");

      // Catalogs are returned as values so fields copied into the request carry codes rather than
      // display text; As yields null when the record is missing.
      var message = _services.From(uid).SelectAll().ReturnCatalogsAs(CatalogValueEncoding.Value).Execute().As<SocialMessage>();

      if (message == null)
        throw new RecordNotFoundException(uid);

      var twistUid = message.GetLinkRecordUid(LinkIdTwist);
      var twist = _services.From(twistUid).Select(6).Execute().As<Twist>();

      // The converter turns any non-corrupting failure, including one while creating the
      // community, into a FailedToCreateInvitation error that CallExternalSystem logs.
      var poco = CallCommunity(community =>
        community.CreateInvitation(new CommunityInvitationRequest
        {
          TwistGuid = twist.Guid,
          Author = message.Author,
          AuthorExtId = message.AuthorExtId,
          SourceExtId = message.SourceExtId,
          Site = message.Site,
          SiteExtId = message.SiteExtId,
          Source = message.Source,
          SourceUserId = message.SourceUserId,
          Guid = message.Guid,
          Target = target
        }),
        ex => new BusinessLogicException(ErrorUids.Community.FailedToCreateInvitation, "Failed to create invitation!", ex));

      dynamic texts = Configuration.Texts.For(_services);
      // A missing text resolves to an empty string, so FormatVar still runs and the content is
      // simply empty.
      var inviteText = (string)texts.TXT_SocialInbox_27 ?? string.Empty;
      // Keys available to the text template: the message author and the URL returned by the
      // community.
      var policyDict = new Dictionary<string, object>()
      {
        { "Author", message.Author },
        { "Url", poco.Url },
      };
      inviteText = inviteText.FormatVar(policyDict);
      return new Invitation()
      {
        Fields = new Dictionary<string, string>()
        {
          {"Content", inviteText},
        },
        Url = poco.Url,
      };
    }

    /// <summary>
    /// Sends edited invitation fields as a reply to the original message, then records the outbound
    /// message and updates the author's profile.
    /// </summary>
    public IBusinessObject SendInvitation(RecordUid uid, Invitation invitation)
    {
      if (!uid.IsValid || uid.InfoAreaId != InfoAreaSocialEngagement)
        throw new ArgumentException("Failed to send invitation! Argument 'uid' must be a valid record uid from info area '{0}'.".Args(InfoAreaSocialEngagement), "uid");
      if (invitation == null)
        throw new ArgumentNullException("invitation");

      var message = _services.From(uid).SelectAll().ReturnCatalogsAs(CatalogValueEncoding.Value).Execute().As<SocialMessage>();

      if (message == null)
        throw new RecordNotFoundException(uid);

      // The fields must contain the keys "16" and "17"; a missing key throws before anything is
      // sent.
      var subject = invitation.Fields[FieldIdSocialMessageSubject.ToString(CultureInfo.InvariantCulture)];
      var content = invitation.Fields[FieldIdSocialMessageContent.ToString(CultureInfo.InvariantCulture)];

      var request = new DispatcherInviteRequest
      {
        ReplyToId = message.Guid,
        Subject = subject,
        Text = content,
      };

      // A non-zero dispatcher status arrives as a BusinessLogicException and passes through
      // unchanged; only other exceptions become FailedToSendInvitation.
      var response = CallDispatcher(dispatcher => dispatcher.SendInvite(request),
        ex => new BusinessLogicException(ErrorUids.Dispatcher.FailedToSendInvitation, ex));

      // Invitation is passed where a Response is expected, so its fields are copied onto the
      // outbound record the same way as for replies.
      var responseMessage = CreateResponseMessage(message, invitation, response);

      // Update opt-in status of the related profile to "Invited". 
      var profile = message.GetLinkedBusinessObject(LinkTools.FormatLinkName(InfoAreaSocialProfile)).As<SocialProfile>();

      // A message without a linked profile skips the opt-in update; the invitation is already sent
      // and stored at this point.
      if (profile != null)
      {
        profile.OptInStatus = OptInStatusInvited.ToString(CultureInfo.InvariantCulture);
        profile.CatalogValueEncoding = CatalogValueEncoding.Value;
        profile.Update();
      }

      return responseMessage;
    }

    /// <summary>
    /// Feedback takes the same dispatcher and record path as a normal response; the uid check is
    /// repeated there.
    /// </summary>
    public IBusinessObject SendFeedback(RecordUid uid, Feedback feedback)
    {
      if (!uid.IsValid || uid.InfoAreaId != InfoAreaSocialEngagement)
        throw new ArgumentException("Failed to send feedback! Argument 'uid' must be a valid record uid from info area '{0}'.".Args(InfoAreaSocialEngagement), "uid");
      if (feedback == null)
        throw new ArgumentNullException("feedback");

      return SendResponse(uid, feedback);
    }

    public IBusinessObject SendResponse(RecordUid uid, Response response)
    {
      if (!uid.IsValid || uid.InfoAreaId != InfoAreaSocialEngagement)
        throw new ArgumentException("Failed to send response! Argument 'uid' must be a valid record uid from info area '{0}'.".Args(InfoAreaSocialEngagement), "uid");
      if (response == null)
        throw new ArgumentNullException("response");

      var message = _services.From(uid).SelectAll().ReturnCatalogsAs(CatalogValueEncoding.Value).Execute().As<SocialMessage>();

      if (message == null)
        throw new RecordNotFoundException(uid);

      var subject = response.Fields[FieldIdSocialMessageSubject.ToString(CultureInfo.InvariantCulture)];
      var content = response.Fields[FieldIdSocialMessageContent.ToString(CultureInfo.InvariantCulture)];

      // SendPrivate is forwarded so the dispatcher can choose a private reply channel.
      var request = new DispatcherReplyRequest
      {
        ReplyToId = message.Guid,
        Subject = subject,
        Text = content,
        SendPrivate = response.SendPrivate,
      };

      var dispatcherResponse = CallDispatcher(dispatcher => dispatcher.SendReply(request),
        ex => new BusinessLogicException(ErrorUids.Dispatcher.FailedToSendResponse, ex));

      return CreateResponseMessage(message, response, dispatcherResponse);
    }

    /// <summary>
    /// Writes without loading the record first: only Uid and ReadStatus are set before Update.
    /// </summary>
    public void MarkMessageAsRead(RecordUid uid, bool read = true)
    {
      if (!uid.IsValid || uid.InfoAreaId != InfoAreaSocialEngagement)
        throw new ArgumentException("Failed to mark a social message as read! Argument 'uid' must be a valid record uid from info area '{0}'.".Args(InfoAreaSocialEngagement), "uid");

      // The enum is stored as its integer code string, e.g. Read becomes "((int)ReadStatus.Read)"
      // as text.
      var numReadStatus = read ? ReadStatus.Read : ReadStatus.Unread; 

      var message = new SocialMessage(_services)
      {
        CatalogValueEncoding = CatalogValueEncoding.Value,
        Uid = uid,
        ReadStatus = ((int)numReadStatus).ToString(CultureInfo.InvariantCulture),
      };
      message.Update();
    }

    /// <summary>
    /// Stops at the first invalid uid, leaving earlier messages already updated; a null array
    /// throws NullReferenceException.
    /// </summary>
    public void MarkMessageAsRead(RecordUid[] uids, bool read = true)
    {
      foreach (var recordUid in uids)
        MarkMessageAsRead(recordUid, read);
    }

    /// <summary>
    /// Dispatches by info area: SE marks one message, TW marks a twist and all its linked messages;
    /// anything else throws.
    /// </summary>
    public void MarkAsSpam(RecordUid uid, bool spam = true)
    {
      if (!uid.IsValid)
        throw new ArgumentException("Failed to mark a social message or twist as spam! Argument 'uid' must be a valid record uid but was {0}.".Args(uid), "uid");

      if (uid.InfoAreaId == InfoAreaSocialEngagement)
      {
        MarkMessageAsSpam(uid, spam);
      }
      else if (uid.InfoAreaId == InfoAreaTwist)
      {
        MarkTwistAsSpam(uid, spam);
      }
      else
      {
        throw new ArgumentException("Failed to mark a social message or twist as spam! Argument 'uid' must be a valid record uid from info areas {0} but was {1}.".Args(
          new[] { InfoAreaTwist, InfoAreaSocialEngagement }.Join(", "), uid), "uid");
      }
    }

    /// <summary>
    /// Same partial-update behaviour as the read overload when an element fails.
    /// </summary>
    public void MarkAsSpam(RecordUid[] uids, bool spam = true)
    {
      foreach (var recordUid in uids)
        MarkAsSpam(recordUid, spam);
    }

    /// <summary>
    /// The stage enum is written as its integer code string; also called from MarkTwistAsSpam.
    /// </summary>
    public void MoveToStage(RecordUid uid, SocialStage stage)
    {
      if (!uid.IsValid || uid.InfoAreaId != InfoAreaTwist)
        throw new ArgumentException("Failed to move a twist to stage '{0}'! Argument 'uid' must be a valid record uid from info area '{1}'.".Args(stage, InfoAreaTwist), "uid");

      var twist = new Twist(_services)
      {
        CatalogValueEncoding = CatalogValueEncoding.Value,
        Uid = uid,
        Stage = ((int)stage).ToString(CultureInfo.InvariantCulture),
      };
      twist.Update();
    }

    /// <summary>
    /// Reads the available process ids from settings, keeps those known to the session, and pairs
    /// each with its aggregated state.
    /// </summary>
    public IList<SocialProcess> GetProcesses()
    {
      var processes = new List<SocialProcess>();
      var settingsManager = _services.Get<ISettingsManager>();
      var prt = _services.Get<ISession>().ProcessesAndRoles;

      // Get available processes and roles.
      var processesAndRoles = settingsManager.GetValueAs<string>(_services, "Social/Social_AvailableProcesses");
      if (!string.IsNullOrEmpty(processesAndRoles))
      {
        // Entries keep their configured order; ids unknown to the session are skipped rather than
        // reported.
        foreach (var processAndTarget in CommaSeparated.SplitKeyValuesOrdered(processesAndRoles))
        {
          var id = processAndTarget.Key;
          var process = prt.GetProcess(id);
          if (process == null)
            continue;
          var state = prt.GetAggregatedProcessState(new[] { id });
          processes.Add(new SocialProcess()
          {
            Id = id,
            Label = process.Label,
            Target = (string.IsNullOrEmpty(processAndTarget.Value) ? null : processAndTarget.Value) ?? id,
            State = state,
          });
        }
      }

      // Returns null instead of an empty list, so callers must check for null.
      return processes.Count > 0 ? processes : null;
    }

    /// <summary>
    /// Spam messages are always marked as read too, both when setting and when clearing the flag.
    /// </summary>
    private void MarkMessageAsSpam(RecordUid uid, bool spam = true)
    {
      var message = new SocialMessage(_services)
      {
        CatalogValueEncoding = CatalogValueEncoding.Value,
        Uid = uid,
        Spam = spam,
        ReadStatus = ((int)ReadStatus.Read).ToString(CultureInfo.InvariantCulture),
      };
      message.Update();
    }

    private void MarkTwistAsSpam(RecordUid uid, bool spam = true)
    {
      // Message and twist updates commit together; an exception before Commit leaves the
      // transaction disposed uncommitted.
      using (var transaction = _services.Get<ITransactionService>().BeginTransaction())
      {
        // Find related messages and mark them as spam.
        var messages = _services.FromInfoArea(InfoAreaSocialEngagement)
          .LinkedTo(uid.AsLink())
          .Execute();
        foreach (var message in messages)
          MarkMessageAsSpam(message.Uid, spam);

        // Also move twist to stage error.
        if (spam)
          MoveToStage(uid, SocialStage.Error);

        transaction.Commit();
      }
    }

    /// <summary>
    /// Creates the stored outbound copy of a sent reply, linked to the twist, the current user's
    /// person record and that person's social profile when each is valid.
    /// </summary>
    SocialMessage CreateResponseMessage(SocialMessage message, Response response, DispatcherResponse dispatcherResponse)
    {
      var twistUid = message.GetLinkRecordUid(LinkIdTwist);
      IBusinessObject owner = null;
      var sess = _services.Get<ICrmBaseSession>();
      var user = sess.User.Person;
      if (user != null)
      {
        if (user.Uid.IsValid)
        {
          owner = user.GetLinkedBusinessObject(LinkTools.FormatLinkName(InfoAreaSocialProfile));
        }
      }

      var responseMessage = new SocialMessage(_services)
      {
        CatalogValueEncoding = CatalogValueEncoding.Value,
        Guid = dispatcherResponse.CorrelationToken,
        GuidMsg = message.Guid,
        TopicExtId = message.TopicExtId,
        Topic = message.Topic,
        Type_ = ((int)SocialMessageType.Outbound).ToString(CultureInfo.InvariantCulture),
        Spam = false,
        IsOutbound = true,
        ReadStatus = ((int)ReadStatus.Read).ToString(CultureInfo.InvariantCulture),
        ContentType = message.ContentType,
      };
      // Field keys are converted through the schema, e.g. "16" to the subject field; these values
      // are set after the fixed properties and can overwrite them.
      foreach (var field in response.Fields)
      {
        var fieldId = responseMessage.InfoArea.Schema.ToFieldId(field.Key);
        responseMessage.Set(fieldId, field.Value);
      }
      var links = new List<IBusinessObjectLink>();
      if (twistUid.IsValid)
        links.Add(twistUid.AsLink());
      if (user != null)
      {
        if (user.Uid.IsValid)
          links.Add(user.AsLink());
      }
      if (owner != null)
      {
        if (owner.Uid.IsValid)
          links.Add(owner.AsLink());
      }
      // New creates the record with all collected links in one call.
      responseMessage.New(links);
      return responseMessage;
    }

    /// <summary>
    /// Maps the record's stage catalog code to its external key and asks the community to move the
    /// post; IA uses field 20, KM field 122, others throw.
    /// </summary>
    public bool MovePostToStage(IBusinessObject bo)
    {
      int fieldId;
      switch (bo.Uid.InfoAreaId)
      {
        case "IA":
          fieldId = 20;
          break;
        case "KM":
          fieldId = 122;
          break;
        default:
          throw new InvalidEnumArgumentException("The InfoArea \"{0}\" is not supported by this MovePostToStage.".Args(bo.Uid.InfoAreaId));
      }

      var catalogService = _services.Get<ICatalogsService>();

      var catalogValues = catalogService.GetValues(new FieldUid(bo.Uid.InfoAreaId, fieldId));
      // FromCode looks up the catalog entry for the stored integer code, and its ExternalKey is
      // what the community understands.
      var stageExternalKey = catalogValues.FromCode(bo.GetInt32(fieldId)).ExternalKey;

      // No converter is passed, so failures are rethrown unchanged and not logged.
      return CallCommunity(commnuity =>
      {
        var request = new MoveToStageRequest()
        {
          RecordId = bo.Uid.RecordId.ToInt64().ToString(CultureInfo.CurrentCulture),
          InfoAreaScope = bo.Uid.InfoAreaId,
          ExternalStageId = stageExternalKey,
        };
        return commnuity.MovePostToStage(request);
      });
    }

    /// <summary>
    /// Plain pass-through to the community; errors surface unconverted.
    /// </summary>
    public SocialResponse CreateChildPost(SocialResponseRequest request)
    {
      return CallCommunity(community => community.CreateChildPost(request));
    }

    public SocialResponse UpdateChildPost(SocialResponseRequest request)
    {
      return CallCommunity(community => community.UpdateChildPost(request));
    }

    /// <summary>
    /// Builds a service id such as "Social/Dispatcher/update" when the setting is absent, and
    /// creates a new instance through the service factory.
    /// </summary>
    ISocialDispatcher CreateDispatcher()
    {
      var settingsManager = _services.Get<ISettingsManager>();
      var dispatcherName = String.Concat("Social/Dispatcher/", settingsManager.GetValueAs<string>(_services, "Social.Dispatcher") ?? "update");
      var factory = _services.Get<IServiceFactory>();
      return (ISocialDispatcher)((IFactory<ServiceId>)factory).CreateInstance((ServiceId)dispatcherName, _services);
    }

    ISocialCommunity CreateCommunity()
    {
      var settingsManager = _services.Get<ISettingsManager>();
      // The setting value is appended to the prefix, falling back to the default community name
      // when unset.
      var communityName = String.Concat("Social/Community/", settingsManager.GetValueAs<string>(_services, "Social.Community") ?? "CRM.loop");
      var factory = _services.Get<IServiceFactory>();
      return (ISocialCommunity)((IFactory<ServiceId>)factory).CreateInstance((ServiceId)communityName, _services);
    }

    /// <summary>
    /// Turns a non-zero status into a BusinessLogicException: status 5 without a description gives
    /// "The social dispatcher failed with status code '5'."
    /// </summary>
    DispatcherResponse CallDispatcher(Func<ISocialDispatcher, DispatcherResponse> func, Func<Exception, Exception> error = null)
    {
      return CallExternalSystem(() =>
      {
        var dispatcher = CreateDispatcher();
        var response = func.Invoke(dispatcher);
        if (response.Status != DispatcherResponse.StatusSuccess)
        {
          var message = response.ErrorDescription ?? "The social dispatcher failed with status code '{0}'.".Args(response.Status);
          throw new BusinessLogicException(ErrorUids.Dispatcher.FromDispatcherCode(response.Status), message);
        }
        return response;
      }, ex => !(ex is BusinessLogicException) && error != null ? error.Invoke(ex) : ex);
    }

    /// <summary>
    /// Passes the caller's converter as is; with none, exceptions rethrow untouched.
    /// </summary>
    T CallCommunity<T>(Func<ISocialCommunity, T> func, Func<Exception, Exception> error = null)
    {
      return CallExternalSystem(() =>
      {
        var community = CreateCommunity();
        return func(community);
      }, error);
    }

    /// <summary>
    /// Single place where external failures are converted and logged; corrupting-state exceptions
    /// and calls without a converter rethrow with the original stack.
    /// </summary>
    static T CallExternalSystem<T>(Func<T> func, Func<Exception, Exception> error = null)
    {
      try
      {
        return func.Invoke();
      }
      catch (Exception ex)
      {
        if (!ex.IsCorruptingState() && error != null)
        {
          // Callers' converters wrap the original as inner exception, so the logged error still
          // carries the external cause.
          var convertedEx = error.Invoke(ex);
          Log.Current.Error(LogFacilities.Default, "A request to an external system failed with an exception.", convertedEx);
          throw convertedEx;
        }
        else
        {
          throw;
        }
      }
    }
  }
}
