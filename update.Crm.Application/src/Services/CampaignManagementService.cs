/*
 * Manages marketing campaigns: it copies and deletes campaign trees, builds their statistics, tree
 * and designer graph, fills target groups, executes and resets activities, handles approval, quick
 * campaigns, responses, calendar items and documentation formats. Every record is read through
 * Read or Linked. Both select only the field list of the record's info area and return catalog
 * values as their codes, so a field read from a record that was not read here may be empty. An
 * activity's state lives in its first execution record: the status field holds one of the three
 * execution constants, and an actual generation date marks it as executed. The only state is the
 * service locator, which Init sets once, and no other member may run before it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement;
using update.Crm.Contracts.CampaignManagement.CampaignDesigner;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Formats;
using update.Crm.Lib;
using update.Crm.Processes;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Graphs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using FieldAndValue = update.Crm.Core.Contracts.FieldAndValue;

namespace update.Crm.Services
{
    /// <summary>
    /// Campaign management on the CRM base. A campaign (CM) holds activities (AK, linked by their campaign fields); an
    /// activity has its execution record (AD: execution type, format, target-group query, dates), its target group (AG:
    /// the companies and persons it addresses, with their response) and its responses (AN); a response may lead to a
    /// follow-up activity (the response's follow-up fields), which makes the campaign a tree: campaign, activities,
    /// responses, follow-up activities. Executing an activity writes a mailing (BR) for each active target-group member.
    /// Approval and verification are the campaign's approval/verification fields.
    /// </summary>
    [Export(typeof(ICampaignManagementService), Scope = "update/Session/CrmBase")]
    internal sealed class CampaignManagementService : ICampaignManagementService, IInitAndDisposableService
    {
        // Activity execution status (AD field Status).
        private const int ExecutionIdle = 0;
        /// <summary>
        /// Target-group pending (1) and activity pending (2) are the states in which an abort is
        /// permitted and a start is refused. StatusOf maps a missing execution to idle (0).
        /// </summary>
        private const int ExecutionTargetGroupPending = 1;
        private const int ExecutionActivityPending = 2;

        /// <summary>
        /// The channel written on each mailing when ExecuteActivity is not asked to set the contact
        /// type. It is also the only channel that the channel and format infos report.
        /// </summary>
        private const string MailingChannel = "Letter";

        /// <summary>
        /// Set once by Init and never cleared, because Dispose does nothing. Every record access
        /// goes through it.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            // A second Init throws, so each instance is bound to one locator for its whole life.
            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }
            _services = services;
        }

        public void Dispose()
        {
        }

        #region Records

        private IInfoAreaService Area(string infoAreaId)
        {
            return _services.GetInfoAreaService(infoAreaId);
        }

        /// <summary>
        /// The uid must be valid and of the expected area, or ArgumentException follows. A valid
        /// uid whose record is missing gives RecordNotFoundException. Public members call this
        /// first, so they fail before anything is written.
        /// </summary>
        private IBusinessObject ReadRequired(RecordUid uid, string infoAreaId)
        {
            if (!uid.IsValid || uid.InfoAreaId != infoAreaId)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "A valid {0} record uid must be given, not '{1}'.", infoAreaId, uid), "uid");
            }
            IBusinessObject bo = Read(infoAreaId, uid.RecordId);
            if (bo == null)
            {
                throw new RecordNotFoundException(uid);
            }
            return bo;
        }

        /// <summary>
        /// Builds a uid from a stat-no/seq-no pair of link fields. A seq no of zero or less means
        /// no link. For example, stat 3 with seq 0 gives Invalid, and stat 3 with seq 7 gives the
        /// uid of 3/7 in the given area.
        /// </summary>
        private static RecordUid Key(string infoAreaId, IBusinessObject bo, int statNoField, int seqNoField)
        {
            int statNo = bo.GetInt32(statNoField), seqNo = bo.GetInt32(seqNoField);
            return seqNo <= 0 ? RecordUid.Invalid : RecordUid.From(infoAreaId, RecordId.FromStatNoSeqNo(statNo, seqNo));
        }

        /// <summary>
        /// An invalid uid clears both fields with empty strings, which removes the link when the
        /// record is updated.
        /// </summary>
        private static void SetKey(IBusinessObject bo, int statNoField, int seqNoField, RecordUid uid)
        {
            if (uid.IsValid)
            {
                bo.SetLinkRecordUid(statNoField, seqNoField, uid);
            }
            else
            {
                bo.Set(statNoField, string.Empty);
                bo.Set(seqNoField, string.Empty);
            }
        }

        /// <summary>
        /// Invalid when the activity has no campaign link.
        /// </summary>
        private static RecordUid CampaignOf(IBusinessObject activity)
        {
            return Key("CM", activity, ActivityFieldIds.CampaignStatNo, ActivityFieldIds.CampaignSeqNo);
        }

        /// <summary>
        /// Invalid when the response leads to no follow-up activity. The activity it names may
        /// still be missing, so callers check it with ReadActivity.
        /// </summary>
        private static RecordUid FollowUpOf(IBusinessObject response)
        {
            return Key("AK", response, ActivityResponseFieldIds.FollowupActStatNo, ActivityResponseFieldIds.FollowupActNo);
        }

        // The fields that this service reads from the records it reads and finds.
        private static readonly int[] CampaignFields =
        {
            CampaignFieldIds.CampType, CampaignFieldIds.CampName, CampaignFieldIds.RepID, CampaignFieldIds.CampStart, CampaignFieldIds.CampEnd,
            CampaignFieldIds.TargetGrpSizeTarg, CampaignFieldIds.CampStatus, CampaignFieldIds.ApprovalRequired, CampaignFieldIds.ApprovedByID,
            CampaignFieldIds.ApprovalDate, CampaignFieldIds.VerificationRequired, CampaignFieldIds.VerifiedByID, CampaignFieldIds.VerificationDate
        };

        private static readonly int[] ActivityFields =
        {
            ActivityFieldIds.Activity, ActivityFieldIds.Level, ActivityFieldIds.Date, ActivityFieldIds.ActName, ActivityFieldIds.CampaignStatNo,
            ActivityFieldIds.CampaignSeqNo, ActivityFieldIds.ActCampStart, ActivityFieldIds.ActCampEnd, ActivityFieldIds.RepID
        };

        private static readonly int[] ResponseFields =
        {
            ActivityResponseFieldIds.ActivityStatNo, ActivityResponseFieldIds.ActivitySeqNo, ActivityResponseFieldIds.ActResponse,
            ActivityResponseFieldIds.CampaignStatNo, ActivityResponseFieldIds.CampaignSeqNo, ActivityResponseFieldIds.Code,
            ActivityResponseFieldIds.FollowupActStatNo, ActivityResponseFieldIds.FollowupActNo, ActivityResponseFieldIds.TargetNumber
        };

        /// <summary>
        /// Inactive filters the members that count, and Executed marks those that already have
        /// their mailing from ExecuteActivity.
        /// </summary>
        private static readonly int[] TargetGroupFields =
        {
            ActivityTargetGroupFieldIds.CoGrp, ActivityTargetGroupFieldIds.CoNo, ActivityTargetGroupFieldIds.PeGrp, ActivityTargetGroupFieldIds.PeNo,
            ActivityTargetGroupFieldIds.ActResponse, ActivityTargetGroupFieldIds.Inactive, ActivityTargetGroupFieldIds.Executed
        };

        /// <summary>
        /// Includes both documentation format names, which are read by LoadDocumentation and
        /// GetActivityExecutionFormatInfo.
        /// </summary>
        private static readonly int[] ExecutionFields =
        {
            ActivityExecutionFieldIds.ActivityStatNo, ActivityExecutionFieldIds.ActivitySeqNo,
            ActivityExecutionFieldIds.ExecutionType, ActivityExecutionFieldIds.ActivityFormat, ActivityExecutionFieldIds.Status,
            ActivityExecutionFieldIds.StartSelection, ActivityExecutionFieldIds.DateTargGrpGen, ActivityExecutionFieldIds.GenDateActual,
            ActivityExecutionFieldIds.ContactDefValueFormat, ActivityExecutionFieldIds.MailingDefValueFormat
        };

        /// <summary>
        /// Any area not listed, AD among them, gets the execution fields.
        /// </summary>
        private static int[] FieldsOf(string infoAreaId)
        {
            switch (infoAreaId)
            {
                case "CM": return CampaignFields;
                case "AK": return ActivityFields;
                case "AN": return ResponseFields;
                case "AG": return TargetGroupFields;
                default: return ExecutionFields;
            }
        }

        /// <summary>Finds the info area's records linked to the record: the fields that this service uses, catalog values as their codes.</summary>
        private IFindCommand Linked(string infoAreaId, RecordUid uid)
        {
            // The results hold only the FieldsOf fields, with catalog values as codes. This is why
            // responses and target-group answers compare as codes.
            return Area(infoAreaId).Find().LinkedTo(uid.AsLink()).ReturnCatalogsAs(CatalogValueEncoding.Code).Select(FieldsOf(infoAreaId));
        }

        private IList<IBusinessObject> Activities(RecordUid campaignUid)
        {
            return Linked("AK", campaignUid).Execute().ToList();
        }

        /// <summary>The responses of the activity, or of all the campaign's activities.</summary>
        private IList<IBusinessObject> Responses(RecordUid activityOrCampaignUid)
        {
            // With a campaign uid, the result holds every response that carries the campaign link.
            // NewResponse writes that link, so responses of all the campaign's activities are
            // found.
            return Linked("AN", activityOrCampaignUid).Execute().ToList();
        }

        private IList<IBusinessObject> TargetGroup(RecordUid activityUid, bool activeOnly)
        {
            // The inactive filter runs in memory on the found records. With activeOnly false,
            // every member is returned.
            return Linked("AG", activityUid).Execute()
                .Where(m => !activeOnly || !m.GetBoolean(ActivityTargetGroupFieldIds.Inactive)).ToList();
        }

        internal IBusinessObject Execution(RecordUid activityUid)
        {
            // Only the first execution found is used. Callers that need all of them, as
            // DeleteActivityTree does, run the find themselves.
            return Linked("AD", activityUid).LimitTo(1).Execute().FirstOrDefault();
        }

        /// <summary>The mailings (BR) that the activity's execution wrote.</summary>
        private IFindResultsCollection Mailings(RecordUid activityUid)
        {
            // No field list is selected, because the mailings are only counted or deleted.
            return Area("BR").Find().LinkedTo(activityUid.AsLink()).Execute();
        }

        internal IBusinessObject ReadActivity(RecordUid activityUid)
        {
            // An invalid uid gives null without a read, so the result of FollowUpOf can be passed
            // in directly.
            return activityUid.IsValid ? Read("AK", activityUid.RecordId) : null;
        }

        /// <summary>Reads the record's fields that this service uses, catalog values as their codes; null when it does not exist.</summary>
        private IBusinessObject Read(string infoAreaId, RecordId recordId)
        {
            // Returns null when the record does not exist, which ReadRequired turns into an
            // exception.
            return Area(infoAreaId).From(recordId).ReturnCatalogsAs(CatalogValueEncoding.Code).Select(FieldsOf(infoAreaId)).Execute();
        }

        internal IBusinessObject GetOrCreateExecution(RecordUid activityUid)
        {
            // The find for the activity's execution runs here, so callers that have already read
            // the execution use the private overload to avoid a second find.
            return GetOrCreateExecution(activityUid, Execution(activityUid));
        }

        /// <summary>The activity's execution as already read (null when it has none), created when it has none.</summary>
        private IBusinessObject GetOrCreateExecution(RecordUid activityUid, IBusinessObject execution)
        {
            if (execution == null)
            {
                // New is given the link to the activity. Callers then set fields on the object and
                // call Update on it.
                execution = new BusinessObject(Area("AD"));
                execution.New(activityUid.AsLink());
            }
            return execution;
        }

        /// <summary>The activities that follow a response of the campaign.</summary>
        private ISet<RecordUid> FollowUps(RecordUid campaignUid)
        {
            // Every valid follow-up uid of the campaign's responses. The tree builder and campaign
            // copy skip these activities at the top level, because they are reached again through
            // their responses.
            return new HashSet<RecordUid>(Responses(campaignUid).Select(FollowUpOf).Where(u => u.IsValid));
        }

        /// <summary>The company or person that a target-group member addresses (the person when it has one).</summary>
        private static RecordUid MemberOf(IBusinessObject member)
        {
            // A member with both a company and a person yields the person. The company is used
            // only when the member has no person link.
            RecordUid person = Key("KP", member, ActivityTargetGroupFieldIds.PeGrp, ActivityTargetGroupFieldIds.PeNo);
            return person.IsValid ? person : Key("FI", member, ActivityTargetGroupFieldIds.CoGrp, ActivityTargetGroupFieldIds.CoNo);
        }

        private int RepId
        {
            // The current session user's rep id. It is written when the user approves, verifies or
            // creates a campaign.
            get { return _services.Get<ICrmBaseSession>().User.RepId; }
        }

        private TableCaptionResultItem Caption(RecordUid uid, string tableCaptionName)
        {
            // With no caption name given, the default table caption of the record is built.
            return string.IsNullOrEmpty(tableCaptionName) ? TableCaptionTools.Build(_services, uid) : TableCaptionTools.Build(_services, uid, tableCaptionName);
        }

        #endregion

        #region Copy and delete

        public RecordUid CopyCampaign(RecordUid source, CampaignCopyOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            // An activity uid is copied as a single activity tree into options.Parent, and the
            // campaign fields below are not used.
            if (source.InfoAreaId == "AK")
            {
                return CopyActivity(source, options.Parent, options.NewStart);
            }

            IBusinessObject campaign = ReadRequired(source, "CM");
            DateTime start = campaign.GetDate(CampaignFieldIds.CampStart);
            // Every date of the copy moves by this whole-day shift. For example, with a start of
            // day 1 and a new start of day 10 the offset is 9 days, so an end on day 31 becomes
            // day 40.
            TimeSpan offset = options.NewStart.Date - start.Date;
            var copy = new BusinessObject(Area("CM"));
            // Fields are copied only when set. Approval and verification results, campaign status
            // and dates are not copied, so the copy needs approval again.
            foreach (int fieldId in new[]
                {
                    CampaignFieldIds.CampType, CampaignFieldIds.CampName, CampaignFieldIds.RepID, CampaignFieldIds.TargetGrpSizeTarg,
                    CampaignFieldIds.ApprovalRequired, CampaignFieldIds.VerificationRequired
                })
            {
                if (!campaign.IsEmpty(fieldId))
                {
                    copy.Set(fieldId, campaign.Get(fieldId));
                }
            }
            copy.Set(CampaignFieldIds.CampStart, options.NewStart.Date);
            if (!campaign.IsEmpty(CampaignFieldIds.CampEnd))
            {
                copy.Set(CampaignFieldIds.CampEnd, campaign.GetDate(CampaignFieldIds.CampEnd) + offset);
            }
            // Written as the catalog code with a leading "#", as SaveAsCampaign does, so every
            // copy starts planned.
            copy.Set(CampaignFieldIds.CampStatus, "#" + (int)CampaignState.Planned);
            // The campaign is created before its activities, so that its uid exists for their
            // campaign links.
            copy.New();

            ISet<RecordUid> followUps = FollowUps(source);
            // Only activities that follow no response are copied here. Follow-up activities are
            // copied inside CopyActivityTree along with the response that leads to them, so each
            // is copied once.
            foreach (IBusinessObject activity in Activities(source).Where(a => !followUps.Contains(a.Uid)))
            {
                CopyActivityTree(activity, copy.Uid, offset);
            }
            return copy.Uid;
        }

        public RecordUid CopyActivity(RecordUid activityUid, RecordUid campaignUid, DateTime newStart)
        {
            IBusinessObject activity = ReadRequired(activityUid, "AK");
            if (!campaignUid.IsValid)
            {
                // Without a target campaign, the activity is copied into its own campaign.
                campaignUid = CampaignOf(activity);
            }
            // The target campaign must exist. An activity without a campaign link and no parent
            // given fails here.
            ReadRequired(campaignUid, "CM");
            // The shift comes from the activity's date. For example, an activity on day 5 copied
            // to day 8 moves all its dates, and those of its follow-ups, by 3 days.
            return CopyActivityTree(activity, campaignUid, newStart.Date - activity.GetDate(ActivityFieldIds.Date).Date);
        }

        /// <summary>Copies the activity, its execution and its responses with their follow-up activities.</summary>
        private RecordUid CopyActivityTree(IBusinessObject activity, RecordUid campaignUid, TimeSpan offset)
        {
            var copy = new BusinessObject(Area("AK"));
            foreach (int fieldId in new[] { ActivityFieldIds.Activity, ActivityFieldIds.Level, ActivityFieldIds.ActName, ActivityFieldIds.RepID })
            {
                if (!activity.IsEmpty(fieldId))
                {
                    copy.Set(fieldId, activity.Get(fieldId));
                }
            }
            foreach (int fieldId in new[] { ActivityFieldIds.Date, ActivityFieldIds.ActCampStart, ActivityFieldIds.ActCampEnd })
            {
                if (!activity.IsEmpty(fieldId))
                {
                    copy.Set(fieldId, activity.GetDate(fieldId) + offset);
                }
            }
            // The copy's level is taken over unchanged, because it stays at the same depth in the
            // tree.
            copy.New(campaignUid.AsLink());

            // Only the execution type, format and query are copied. Status, target-group date,
            // actual generation date and documentation formats are not, so the copy starts
            // unexecuted with an empty target group.
            IBusinessObject execution = Execution(activity.Uid);
            if (execution != null)
            {
                var executionCopy = new BusinessObject(Area("AD"));
                foreach (int fieldId in new[] { ActivityExecutionFieldIds.ExecutionType, ActivityExecutionFieldIds.ActivityFormat, ActivityExecutionFieldIds.StartSelection })
                {
                    if (!execution.IsEmpty(fieldId))
                    {
                        executionCopy.Set(fieldId, execution.Get(fieldId));
                    }
                }
                executionCopy.New(copy.Uid.AsLink());
            }

            foreach (IBusinessObject response in Responses(activity.Uid))
            {
                // Every response copy carries the new campaign's link, so Responses of the new
                // campaign finds it.
                var responseCopy = NewResponse(campaignUid, response.Get(ActivityResponseFieldIds.ActResponse), response.GetInt32(ActivityResponseFieldIds.Code));
                if (!response.IsEmpty(ActivityResponseFieldIds.TargetNumber))
                {
                    responseCopy.Set(ActivityResponseFieldIds.TargetNumber, response.Get(ActivityResponseFieldIds.TargetNumber));
                }
                // The follow-up activity is copied recursively before the response copy is
                // written, so that the copy's follow-up key points to the new activity rather than
                // the old one.
                RecordUid followUp = FollowUpOf(response);
                IBusinessObject followUpActivity = ReadActivity(followUp);
                if (followUpActivity != null)
                {
                    SetKey(responseCopy, ActivityResponseFieldIds.FollowupActStatNo, ActivityResponseFieldIds.FollowupActNo, CopyActivityTree(followUpActivity, campaignUid, offset));
                }
                responseCopy.New(copy.Uid.AsLink());
            }
            return copy.Uid;
        }

        /// <summary>
        /// The response is not written here. Callers finish it and call New with the activity's
        /// link.
        /// </summary>
        private IBusinessObject NewResponse(RecordUid campaignUid, string text, int code)
        {
            var response = new BusinessObject(Area("AN"));
            response.Set(ActivityResponseFieldIds.ActResponse, text);
            response.Set(ActivityResponseFieldIds.Code, code);
            SetKey(response, ActivityResponseFieldIds.CampaignStatNo, ActivityResponseFieldIds.CampaignSeqNo, campaignUid);
            return response;
        }

        public void DeleteActivityWithDescendants(RecordId recordId)
        {
            // Mailings that the activity's execution wrote are kept.
            DeleteActivityRecursive(RecordUid.From("AK", recordId), false);
        }

        public DeleteActivityRecursiveResult DeleteActivityRecursive(RecordUid activityUid, bool deleteGeneratedRecordsAlso)
        {
            IBusinessObject activity = ReadRequired(activityUid, "AK");
            RecordUid campaignUid = CampaignOf(activity);

            // responses elsewhere that lead to this activity lose their follow-up
            if (campaignUid.IsValid)
            {
                foreach (IBusinessObject response in Responses(campaignUid).Where(r => FollowUpOf(r) == activityUid))
                {
                    SetKey(response, ActivityResponseFieldIds.FollowupActStatNo, ActivityResponseFieldIds.FollowupActNo, RecordUid.Invalid);
                    response.Update();
                }
            }
            // A fresh set per call keeps a follow-up activity that is reached through two
            // responses from being deleted twice.
            DeleteActivityTree(activity, deleteGeneratedRecordsAlso, new HashSet<RecordUid>());
            return new DeleteActivityRecursiveResult { CampaignAffectedUid = campaignUid };
        }

        private void DeleteActivityTree(IBusinessObject activity, bool deleteGeneratedRecords, ISet<RecordUid> deleted)
        {
            // An activity already in the set is skipped, which also ends the recursion.
            if (!deleted.Add(activity.Uid))
            {
                return;
            }
            foreach (IBusinessObject response in Responses(activity.Uid))
            {
                // The follow-up key is taken before the response is deleted, and the follow-up is
                // then read to see whether it still exists.
                RecordUid followUp = FollowUpOf(response);
                response.Delete();
                IBusinessObject followUpActivity = ReadActivity(followUp);
                if (followUpActivity != null)
                {
                    DeleteActivityTree(followUpActivity, deleteGeneratedRecords, deleted);
                }
            }
            // Inactive members are deleted as well.
            foreach (IBusinessObject member in TargetGroup(activity.Uid, false))
            {
                member.Delete();
            }
            // Every execution linked to the activity is deleted, not only the first one that
            // Execution returns.
            foreach (IBusinessObject execution in Linked("AD", activity.Uid).Execute().ToList())
            {
                execution.Delete();
            }
            // Mailings are deleted only on request. Otherwise they stay and keep their link to the
            // deleted activity.
            if (deleteGeneratedRecords)
            {
                foreach (IBusinessObject mailing in Mailings(activity.Uid).ToList())
                {
                    mailing.Delete();
                }
            }
            // The activity goes last, after everything linked to it.
            activity.Delete();
        }

        #endregion

        #region Statistic, tree and graph

        /// <summary>
        /// The responses of the campaign's activities (with LeafResponsesOnly, those without a follow-up activity): each
        /// counts the target-group members of its activity that gave it, against its target number.
        /// </summary>
        public CampaignStatistic CalculateCampaignStatistic(RecordId recordId, CampaignCalculateStatisticOptions options)
        {
            if (options == null)
            {
                // Null options mean defaults: all responses are counted, with default captions.
                options = new CampaignCalculateStatisticOptions();
            }
            RecordUid campaignUid = RecordUid.From("CM", recordId);
            IBusinessObject campaign = ReadRequired(campaignUid, "CM");
            var statistic = new CampaignStatistic
            {
                Caption = Caption(campaignUid, options.CampaignTableCaptionName).Text,
                CampaignPredictedTargetGroupSize = campaign.GetInt32(CampaignFieldIds.TargetGrpSizeTarg),
                Responses = new List<CampaignStatisticResponse>()
            };
            foreach (IBusinessObject activity in Activities(campaignUid))
            {
                // Only active members count.
                IList<IBusinessObject> members = TargetGroup(activity.Uid, true);
                foreach (IBusinessObject response in Responses(activity.Uid))
                {
                    // With LeafResponsesOnly, a response that leads to a follow-up activity is
                    // skipped.
                    if (options.LeafResponsesOnly && FollowUpOf(response).IsValid)
                    {
                        continue;
                    }
                    string text = response.Get(ActivityResponseFieldIds.ActResponse);
                    statistic.Responses.Add(new CampaignStatisticResponse
                    {
                        Caption = Caption(response.Uid, options.ResponseTableCaptionName).Text,
                        ResponseCount = members.Count(m => m.Get(ActivityTargetGroupFieldIds.ActResponse) == text),
                        PredictedResponseCount = response.GetInt32(ActivityResponseFieldIds.TargetNumber)
                    });
                }
            }
            // The totals add up only the responses listed, so with LeafResponsesOnly they leave
            // out skipped responses.
            statistic.ResponseCount = statistic.Responses.Sum(r => r.ResponseCount);
            statistic.PredictedResponseCount = statistic.Responses.Sum(r => r.PredictedResponseCount);
            return statistic;
        }

        public CampaignTreeNode BuildCampaignTree(RecordUid campaignUid, BuildCampaignTreeOptions options)
        {
            if (options == null)
            {
                options = new BuildCampaignTreeOptions();
            }
            ReadRequired(campaignUid, "CM");
            // Node paths join uids with "/" from the campaign down, so each node's path is unique.
            var root = new CampaignTreeNode(campaignUid.ToString()) { Uid = campaignUid, TableCaption = Caption(campaignUid, options.CampaignTableCaptionName) };
            ISet<RecordUid> followUps = FollowUps(campaignUid);
            var visited = new HashSet<RecordUid>();
            // Follow-up activities are reached through their responses, not listed at the top.
            foreach (IBusinessObject activity in Activities(campaignUid).Where(a => !followUps.Contains(a.Uid)))
            {
                AddActivityNode(root, activity, options, visited);
            }
            return root;
        }

        private void AddActivityNode(CampaignTreeNode parent, IBusinessObject activity, BuildCampaignTreeOptions options, ISet<RecordUid> visited)
        {
            // An activity that several responses lead to appears once, under the first response
            // reached. The set also ends the recursion on a loop.
            if (!visited.Add(activity.Uid))
            {
                return;
            }
            var node = new CampaignTreeNode(parent.Path + "/" + activity.Uid) { Uid = activity.Uid, Parent = parent, TableCaption = Caption(activity.Uid, options.ActivityTableCaptionName) };
            parent.Children.Add(node);
            foreach (IBusinessObject response in Responses(activity.Uid))
            {
                // Each response becomes a child of its activity, and a follow-up becomes a child
                // of the response that leads to it.
                var responseNode = new CampaignTreeNode(node.Path + "/" + response.Uid) { Uid = response.Uid, Parent = node, TableCaption = Caption(response.Uid, options.ActivityResponseTableCaptionName) };
                node.Children.Add(responseNode);
                RecordUid followUp = FollowUpOf(response);
                IBusinessObject followUpActivity = ReadActivity(followUp);
                if (followUpActivity != null)
                {
                    AddActivityNode(responseNode, followUpActivity, options, visited);
                }
            }
        }

        public Graph BuildCampaignGraph(RecordUid uid, BuildCampaignGraphOptions options)
        {
            // Null options are replaced with graph defaults, and the graph options serve as the
            // tree options.
            CampaignTreeNode root = BuildCampaignTree(uid, options ?? new BuildCampaignGraphOptions());
            var vertices = new List<Vertex>();
            var edges = new List<Edge>();
            var data = new Dictionary<string, object>();
            // A depth-first walk that adds the parent vertex before its children, and one edge per
            // child.
            AddVertices(root, null, vertices, edges, data);
            return new Graph { Vertices = vertices.ToArray(), Edges = edges.ToArray(), Data = data };
        }

        private void AddVertices(CampaignTreeNode node, CampaignTreeNode parent, IList<Vertex> vertices, IList<Edge> edges, IDictionary<string, object> data)
        {
            string id = node.Uid.ToString();
            // Every vertex has the same size, 200 by 60.
            vertices.Add(new Vertex { Id = id, Width = 200, Height = 60 });
            data[id] = VertexData(node, parent);
            if (parent != null)
            {
                // Edge ids count up as "e1", "e2" and so on, in walk order.
                edges.Add(new Edge { Id = "e" + (edges.Count + 1).ToString(CultureInfo.InvariantCulture), Source = parent.Uid.ToString(), Target = id });
            }
            foreach (CampaignTreeNode child in node.Children)
            {
                AddVertices(child, node, vertices, edges, data);
            }
        }

        private CampaignDesignerVertexData VertexData(CampaignTreeNode node, CampaignTreeNode parent)
        {
            // Each node's record is read again here. A campaign, activity or response that was
            // deleted in between gives a null record.
            IBusinessObject bo = Read(node.Uid.InfoAreaId, node.Uid.RecordId);
            switch (node.Uid.InfoAreaId)
            {
                case "CM":
                    // An empty campaign status reads as planned.
                    var state = (CampaignState)bo.GetInt32(CampaignFieldIds.CampStatus, (int)CampaignState.Planned);
                    return new CampaignVertexData
                    {
                        Uid = node.Uid, TableCaption = node.TableCaption, StartDate = bo.GetDate(CampaignFieldIds.CampStart), EndDate = bo.GetDate(CampaignFieldIds.CampEnd),
                        State = state, StateDisplayText = state.ToString()
                    };
                case "AK":
                    // the activity (bo), its execution and its active target group are read once for all the vertex's values
                    IBusinessObject execution = Execution(node.Uid);
                    DateTime startDate = bo.GetDate(ActivityFieldIds.Date), endDate = bo.GetDate(ActivityFieldIds.ActCampEnd);
                    IList<IBusinessObject> members = TargetGroup(node.Uid, true);
                    // TargetGroupState is ready whenever the activity has an execution.
                    // AllLinkedActivitiesHaveResponse holds when the node has any responses.
                    return new MarketingActivityVertexData
                    {
                        Uid = node.Uid, TableCaption = node.TableCaption,
                        StartDate = startDate, EndDate = endDate,
                        TargetGroupItemsCount = members.Count,
                        EditTargetGroupState = TargetGroupStateInfoOf(execution).EditTargetGroupState,
                        TargetGroupState = execution == null ? TargetGroupState.NotReadyForExecution : TargetGroupState.ReadyForExecution,
                        ChannelInfos = ChannelInfosOf(execution, members),
                        CanStartExecution = AllHold(StartPreconditions(bo, execution, members)),
                        CanAbortExecution = AbortPreconditions(execution).ActivityWaitingToBeExecuted,
                        CanResetExecution = IsExecuted(execution),
                        AllLinkedActivitiesHaveResponse = node.Children.Count > 0,
                        ExecutionState = ExecutionStateOf(execution),
                        MailingsCount = Mailings(node.Uid).Count()
                    };
                default:
                    // A response's parent node is its activity, whose uid picks the target group
                    // that is counted.
                    RecordUid activityUid = parent == null ? RecordUid.Invalid : parent.Uid;
                    string text = bo.Get(ActivityResponseFieldIds.ActResponse);
                    return new ActivityResponseVertexData
                    {
                        Uid = node.Uid, TableCaption = node.TableCaption, ParentActivityUid = activityUid,
                        CatalogCode = bo.GetInt32(ActivityResponseFieldIds.Code),
                        ItemsCount = activityUid.IsValid ? TargetGroup(activityUid, true).Count(m => m.Get(ActivityTargetGroupFieldIds.ActResponse) == text) : 0
                    };
            }
        }

        public BuildCampaignDesignerReply BuildCampaignDesigner(RecordUid uid, BuildCampaignGraphOptions options)
        {
            // An invalid, non-campaign or missing uid gives RecordExists false and a null graph
            // instead of an exception.
            bool exists = uid.IsValid && uid.InfoAreaId == "CM" && Read("CM", uid.RecordId) != null;
            return new BuildCampaignDesignerReply { RecordExists = exists, Graph = exists ? BuildCampaignGraph(uid, options) : null };
        }

        #endregion

        #region Target groups

        public AddedTargetGroups AddToTargetGroup(RecordUid activityUid, IEnumerable<RecordUid> uids)
        {
            // The activity must exist before any member is added.
            ReadRequired(activityUid, "AK");
            if (uids == null)
            {
                throw new ArgumentNullException("uids");
            }
            // Members already present are found via their person or company, inactive ones
            // included, so an inactive member is not added again.
            var present = new HashSet<RecordUid>(TargetGroup(activityUid, false).Select(MemberOf));
            var added = new List<RecordUid>();
            var existing = new List<RecordUid>();
            foreach (RecordUid uid in uids)
            {
                // Each given record is converted alone. A result that is not a company or person
                // throws, and the members added before it stay.
                RecordUid member = QuickCampaignProcess.ConvertRecords(new[] { uid }, _services).FirstOrDefault();
                if (!member.IsValid || (member.InfoAreaId != "FI" && member.InfoAreaId != "KP"))
                {
                    throw new ArgumentException("A target group holds companies and persons only, not " + uid + ".", "uids");
                }
                // A duplicate, whether present before or repeated within this call, lands in
                // ExistingUids under the uid as given. For example, [p, p] gives added [p] and
                // existing [p].
                if (!present.Add(member))
                {
                    existing.Add(uid);
                    continue;
                }
                var links = new List<IBusinessObjectLink> { activityUid.AsLink(), member.AsLink() };
                // A person member is also linked to the person's company when it has one.
                if (member.InfoAreaId == "KP")
                {
                    RecordUid company = Area("KP").GetLinkedRecord(member.RecordId, "$Link[FI]");
                    if (company.IsValid)
                    {
                        links.Add(company.AsLink());
                    }
                }
                // The member record is created with its links, and the target-group field list is
                // not written here.
                new BusinessObject(Area("AG")).New(links);
                added.Add(uid);
            }
            return new AddedTargetGroups { AddedUids = added, ExistingUids = existing };
        }

        public CreateTargetGroupPreconditionsInfo GetCreateTargetGroupPreconditionsInfo(RecordUid activityUid)
        {
            IBusinessObject activity = ReadRequired(activityUid, "AK");
            return CreateTargetGroupPreconditions(activity, Execution(activityUid));
        }

        /// <summary>The preconditions of the activity and its execution as already read (null when it has none).</summary>
        private CreateTargetGroupPreconditionsInfo CreateTargetGroupPreconditions(IBusinessObject activity, IBusinessObject execution)
        {
            // A missing execution reads as type 0.
            int executionType = execution == null ? 0 : execution.GetInt32(ActivityExecutionFieldIds.ExecutionType);
            return new CreateTargetGroupPreconditionsInfo
            {
                ActivityFormatExists = execution != null && !execution.IsEmpty(ActivityExecutionFieldIds.ActivityFormat),
                DateIsBetweenStartAndDatesOfCampaign = TodayInCampaign(activity),
                QueryExists = execution != null && !execution.IsEmpty(ActivityExecutionFieldIds.StartSelection),
                HasNotBeenCreatedBefore = execution == null || execution.IsEmpty(ActivityExecutionFieldIds.DateTargGrpGen),
                ExecutionTypeIsCompatible = executionType != (int)ActivityExecutionType.Empty,
                EditTargetGroupUntilDateHasBeenDefined = true,
                ExecutionType = ((ActivityExecutionType)executionType).ToString()
            };
        }

        public bool TargetGroupCreationIsPermitted(RecordUid activityUid)
        {
            return TargetGroupCreationIsPermitted(GetCreateTargetGroupPreconditionsInfo(activityUid));
        }

        private static bool TargetGroupCreationIsPermitted(CreateTargetGroupPreconditionsInfo info)
        {
            // Every precondition must hold. EditTargetGroupUntilDateHasBeenDefined is always true
            // here.
            return info.ActivityFormatExists && info.DateIsBetweenStartAndDatesOfCampaign && info.QueryExists && info.HasNotBeenCreatedBefore
                && info.ExecutionTypeIsCompatible && info.EditTargetGroupUntilDateHasBeenDefined;
        }

        /// <summary>Fills the activity's target group from the companies and persons of its execution's query.</summary>
        public CreateTargetGroupResult CreateTargetGroup(RecordUid uid, bool checkPreconditions)
        {
            // the activity and its execution are read once, for the preconditions and for the execution to update
            IBusinessObject activity = ReadRequired(uid, "AK");
            IBusinessObject execution = Execution(uid);
            var info = CreateTargetGroupPreconditions(activity, execution);
            var result = new CreateTargetGroupResult { Uid = uid, PreconditionsInfo = info, ExecutionType = info.ExecutionType };
            // When preconditions fail, the result returns with Assigned false and nothing is
            // written.
            if (checkPreconditions && !TargetGroupCreationIsPermitted(info))
            {
                return result;
            }
            // The execution is created only when the preconditions are not checked or hold.
            // Without a query this is followed by an InvalidOperationException.
            execution = GetOrCreateExecution(uid, execution);
            string queryName = execution.Get(ActivityExecutionFieldIds.StartSelection);
            if (string.IsNullOrEmpty(queryName))
            {
                throw new InvalidOperationException("The activity has no target-group query.");
            }
            IQueryCommand query = _services.Get<IQueryService>().Read(queryName);
            // The row limit of the query is raised before the query runs.
            query.MaxRows = int.MaxValue / 2;
            var rows = query.Execute(_services).Rows;
            // Only the first uid of each row is used, and rows whose first uid is neither a
            // company nor a person are dropped. Records already in the group go to the existing
            // list and are not added twice.
            AddToTargetGroup(uid, rows.Select(r => r.Uids[0]).Where(u => u.InfoAreaId == "FI" || u.InfoAreaId == "KP").ToList());
            // Setting the generation date makes HasNotBeenCreatedBefore false, so a later checked
            // creation is refused.
            execution.Set(ActivityExecutionFieldIds.DateTargGrpGen, DateTime.Today);
            execution.Update();
            result.Assigned = true;
            return result;
        }

        public void CopyTargetGroupEntities(RecordUid sourceActivityUid, RecordUid targetActivityUid)
        {
            ReadRequired(sourceActivityUid, "AK");
            // Only active source members are copied. The target activity is checked by
            // AddToTargetGroup, and members it already has are skipped.
            AddToTargetGroup(targetActivityUid, TargetGroup(sourceActivityUid, true).Select(MemberOf).Where(u => u.IsValid).ToList());
        }

        public void SetTargetGroupMembersAsInactive(RecordUid[] uids)
        {
            if (uids == null)
            {
                throw new ArgumentNullException("uids");
            }
            foreach (RecordUid uid in uids)
            {
                // Each uid must be an existing AG record. A bad uid throws after the members
                // before it have been updated.
                IBusinessObject member = ReadRequired(uid, "AG");
                member.Set(ActivityTargetGroupFieldIds.Inactive, true);
                member.Update();
            }
        }

        public void LinkNewQueryToActivityExecution(RecordUid activityUid, string queryName, bool queryIsPrivate)
        {
            ReadRequired(activityUid, "AK");
            if (string.IsNullOrEmpty(queryName))
            {
                throw new ArgumentException("A query name must be given.", "queryName");
            }
            // The execution is created when the activity has none.
            IBusinessObject execution = GetOrCreateExecution(activityUid);
            execution.Set(ActivityExecutionFieldIds.StartSelection, queryName);
            execution.Update();
        }

        public ActivityTargetGroupQueryInfo GetActivityTargetGroupQueryInfo(RecordUid activityUid)
        {
            IBusinessObject activity = ReadRequired(activityUid, "AK");
            IBusinessObject execution = Execution(activityUid);
            // No execution means no query name, so HasQuery is false.
            string queryName = execution == null ? null : execution.Get(ActivityExecutionFieldIds.StartSelection);
            return new ActivityTargetGroupQueryInfo
            {
                ActivityUid = activityUid,
                HasQuery = !string.IsNullOrEmpty(queryName),
                QueryName = queryName,
                TargetGroupCanBeCreated = TargetGroupCreationIsPermitted(CreateTargetGroupPreconditions(activity, execution))
            };
        }

        public void DetachTargetGroupQuery(RecordUid activityUid)
        {
            ReadRequired(activityUid, "AK");
            IBusinessObject execution = Execution(activityUid);
            if (execution != null)
            {
                // Clearing the query makes QueryExists false. Without an execution, nothing is
                // written.
                execution.Set(ActivityExecutionFieldIds.StartSelection, string.Empty);
                execution.Update();
            }
        }

        public TargetGroupStateInfo GetTargetGroupStateInfo(RecordUid activityUid)
        {
            ReadRequired(activityUid, "AK");
            return TargetGroupStateInfoOf(Execution(activityUid));
        }

        /// <summary>The target-group state of the activity whose execution (null when it has none) is given.</summary>
        private TargetGroupStateInfo TargetGroupStateInfoOf(IBusinessObject execution)
        {
            // The target group can be edited until the execution is executed, and it can be edited
            // again after a reset.
            return new TargetGroupStateInfo
            {
                EditTargetGroupState = IsExecuted(execution) ? EditTargetGroupState.TargetGroupEditDeadlineHasExpired : EditTargetGroupState.TargetGroupCanBeEdited,
                LyrisIsEnabled = _services.Get<ILyrisConfigurationProvider>().Enabled
            };
        }

        public IReadOnlyList<IBusinessObject> GetTargetGroupEntitiesFilteredByChannelPreference(RecordUid activityUid, string channel, IReadOnlyList<string> activeChannelNames)
        {
            throw new NotSupportedException("Channel preferences of target-group members are not kept.");
        }

        public int CountTargetGroupEntitiesFilteredByChannelPreference(RecordUid activityUid, string channel, IReadOnlyList<string> activeChannelNames)
        {
            throw new NotSupportedException("Channel preferences of target-group members are not kept.");
        }

        #endregion

        #region Approval and verification

        public ParticipationState GetApprovalState(RecordUid campaignUid)
        {
            return State(ReadRequired(campaignUid, "CM"), CampaignFieldIds.ApprovalRequired, CampaignFieldIds.ApprovedByID);
        }

        public ParticipationState GetVerificationState(RecordUid campaignUid)
        {
            return State(ReadRequired(campaignUid, "CM"), CampaignFieldIds.VerificationRequired, CampaignFieldIds.VerifiedByID);
        }

        /// <summary>
        /// Invalid when the campaign needs no approval (verification) or has it already; otherwise it waits for it
        /// (Acknowledge).
        /// </summary>
        private static ParticipationState State(IBusinessObject campaign, int requiredField, int byField)
        {
            // No approval needed, or approved by a rep id above zero, gives Invalid. For example,
            // required with approver 0 gives Acknowledge, and required with approver 12 gives
            // Invalid.
            if (!campaign.GetBoolean(requiredField) || campaign.GetInt32(byField) > 0)
            {
                return ParticipationState.Invalid;
            }
            return ParticipationState.Acknowledge;
        }

        public void Approve(RecordUid campaignUid, ParticipationState action)
        {
            SetState(campaignUid, action, CampaignFieldIds.ApprovalRequired, CampaignFieldIds.ApprovedByID, CampaignFieldIds.ApprovalDate, "approval");
        }

        public void Verify(RecordUid campaignUid, ParticipationState action)
        {
            SetState(campaignUid, action, CampaignFieldIds.VerificationRequired, CampaignFieldIds.VerifiedByID, CampaignFieldIds.VerificationDate, "verification");
        }

        /// <summary>Approve (Acknowledge) records the rep and the date; Declined withdraws them.</summary>
        private void SetState(RecordUid campaignUid, ParticipationState action, int requiredField, int byField, int dateField, string what)
        {
            IBusinessObject campaign = ReadRequired(campaignUid, "CM");
            // A campaign that needs no approval or verification refuses both actions.
            if (!campaign.GetBoolean(requiredField))
            {
                throw new InvalidOperationException("The campaign needs no " + what + ".");
            }
            switch (action)
            {
                case ParticipationState.Approve:
                    // A second approval throws, so the first approver and date are kept.
                    if (campaign.GetInt32(byField) > 0)
                    {
                        throw new InvalidOperationException("The campaign has its " + what + " already.");
                    }
                    campaign.Set(byField, RepId);
                    campaign.Set(dateField, DateTime.Today);
                    break;
                case ParticipationState.Declined:
                    // Declined clears the rep and the date, so the campaign waits again if it
                    // still requires the step.
                    campaign.Set(byField, string.Empty);
                    campaign.Set(dateField, string.Empty);
                    break;
                default:
                    throw new ArgumentException("The " + what + " action must be Approve or Declined, not " + action + ".", "action");
            }
            campaign.Update();
        }

        public IEnumerable<string> GetParticipantRepIds(RecordUid campaignUid)
        {
            IBusinessObject campaign = ReadRequired(campaignUid, "CM");
            // The owner, approver, verifier and every activity's rep are included. Ids of zero or
            // less are dropped, and each id appears once as an invariant string.
            return new[] { campaign.GetInt32(CampaignFieldIds.RepID), campaign.GetInt32(CampaignFieldIds.ApprovedByID), campaign.GetInt32(CampaignFieldIds.VerifiedByID) }
                .Concat(Activities(campaignUid).Select(a => a.GetInt32(ActivityFieldIds.RepID)))
                .Where(id => id > 0).Distinct().Select(id => id.ToString(CultureInfo.InvariantCulture)).ToList();
        }

        #endregion

        #region Quick campaign and save as campaign

        public QuickCampaign CreateQuickCampaign(CreateQuickCampaignOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            string formatName = options.MailingFormatName;
            // The format name comes from the document's configuration only when no format name or
            // record id was given and both the document group and number are set.
            if (string.IsNullOrEmpty(formatName) && !options.MailingFormatRecordId.IsValid
                && !string.IsNullOrEmpty(options.DocumentGroupName) && !string.IsNullOrEmpty(options.DocumentNr))
            {
                var document = new MailMergeExecuteResults();
                document.LoadDocumentConfiguration(_services, options.DocumentGroupName, options.DocumentNr);
                formatName = document.FormatName;
            }
            var mailMergeOptions = new MailMergeDocumentOptions();
            var process = new QuickCampaignProcess
            {
                Records = (options.RecordUids ?? Enumerable.Empty<RecordUid>()).ToArray(),
                MailingFormatName = formatName,
                MailingFormatRecordId = options.MailingFormatRecordId,
                MailMergeOptions = mailMergeOptions
            };
            // The process creates the campaign, activity and merge data. The flags say whether
            // appointments and mailings are also written.
            process.Create(_services, options.CreateAppointments, options.CreateMailings);
            return new QuickCampaign
            {
                CampaignRecordUid = process.CampaignRecordUid,
                ActivityRecordUid = process.ActivityRecordUid,
                DocumentName = process.QuickCampaignName,
                Options = mailMergeOptions,
                MailMergeResults = new MailMergeResults
                {
                    Label = process.QuickCampaignName,
                    TemplateDocumentFileName = process.TemplateDocumentKeyOrFileName,
                    MergeDataXml = MergeDataXml(process.MergeData, mailMergeOptions)
                }
            };
        }

        private static string MergeDataXml(IList<MailMergeRecordData> mergeData, MailMergeDocumentOptions options)
        {
            // The merge data is written as XML text without an XML declaration.
            var text = new System.IO.StringWriter(CultureInfo.InvariantCulture);
            using (var writer = System.Xml.XmlWriter.Create(text, new System.Xml.XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                MailMergeProcess.WriteMergeDataTo(mergeData, options, writer);
            }
            return text.ToString();
        }

        public RecordUid SaveAsCampaign(RecordUid sourceRecord, string campaignName, DateTime? campaignStartDate)
        {
            if (string.IsNullOrEmpty(campaignName))
            {
                throw new ArgumentException("The campaign needs a name.", "campaignName");
            }
            // The start defaults to today. Start and end are the same day.
            DateTime start = (campaignStartDate ?? DateTime.Today).Date;
            var campaign = new BusinessObject(Area("CM"));
            campaign.Set(CampaignFieldIds.CampName, campaignName);
            campaign.Set(CampaignFieldIds.RepID, RepId);
            campaign.Set(CampaignFieldIds.CampStart, start);
            campaign.Set(CampaignFieldIds.CampEnd, start);
            campaign.Set(CampaignFieldIds.CampStatus, "#" + (int)CampaignState.Planned);
            // Campaign and activity are created before the target group, so a source record that
            // is not a company or person fails after both have been written.
            campaign.New();

            var activity = new BusinessObject(Area("AK"));
            activity.Set(ActivityFieldIds.ActName, campaignName);
            activity.Set(ActivityFieldIds.Date, start);
            activity.Set(ActivityFieldIds.RepID, RepId);
            activity.New(campaign.Uid.AsLink());
            AddToTargetGroup(activity.Uid, new[] { sourceRecord });
            return activity.Uid;
        }

        #endregion

        #region Execution

        internal static bool IsExecuted(IBusinessObject execution)
        {
            // Executed means an actual generation date is set. ResetActivity clears it again.
            return execution != null && !execution.IsEmpty(ActivityExecutionFieldIds.GenDateActual);
        }

        /// <summary>The execution's status; idle when the activity has no execution.</summary>
        private static int StatusOf(IBusinessObject execution)
        {
            return execution == null ? ExecutionIdle : execution.GetInt32(ActivityExecutionFieldIds.Status);
        }

        private bool TodayInCampaign(IBusinessObject activity)
        {
            RecordUid campaignUid = CampaignOf(activity);
            IBusinessObject campaign = campaignUid.IsValid ? Read("CM", campaignUid.RecordId) : null;
            if (campaign == null)
            {
                return false;
            }
            DateTime today = DateTime.Today;
            // An empty campaign end counts as open-ended. Both ends are inclusive, and an activity
            // without an existing campaign is never in its time.
            return campaign.GetDate(CampaignFieldIds.CampStart) <= today && (campaign.IsEmpty(CampaignFieldIds.CampEnd) || today <= campaign.GetDate(CampaignFieldIds.CampEnd));
        }

        internal static bool AllHold(ActivityExecutionStartPreconditionsInfo info)
        {
            // Every flag must be true for a start.
            return info.IsNotAlreadyAssignedForExecution && info.IsNotAlreadyExecuted && info.TargetGroupExists && info.AllSelectedChannelsAreProperlyConfigured
                && info.CurrentDateIsBetweenCampaignStartEndDates && info.NoTargetGroupCreationPending && info.ExecutionTypeHasBeenDefined
                && info.EditTargetGroupUntilDateHasBeenDefined;
        }

        internal ActivityExecutionStartPreconditionsInfo StartPreconditions(RecordUid activityUid)
        {
            IBusinessObject activity = ReadRequired(activityUid, "AK");
            IBusinessObject execution = Execution(activityUid);
            return StartPreconditions(activity, execution, TargetGroup(activityUid, true));
        }

        /// <summary>The preconditions of the activity, its execution (null when it has none) and its active target group, as already read.</summary>
        private ActivityExecutionStartPreconditionsInfo StartPreconditions(IBusinessObject activity, IBusinessObject execution, IList<IBusinessObject> activeMembers)
        {
            // A missing execution gives idle, so both pending flags hold while format and type do
            // not.
            int status = StatusOf(execution);
            return new ActivityExecutionStartPreconditionsInfo
            {
                IsNotAlreadyAssignedForExecution = status != ExecutionActivityPending,
                IsNotAlreadyExecuted = !IsExecuted(execution),
                TargetGroupExists = activeMembers.Count > 0,
                AllSelectedChannelsAreProperlyConfigured = execution != null && !execution.IsEmpty(ActivityExecutionFieldIds.ActivityFormat),
                CurrentDateIsBetweenCampaignStartEndDates = TodayInCampaign(activity),
                NoTargetGroupCreationPending = status != ExecutionTargetGroupPending,
                ExecutionTypeHasBeenDefined = execution != null && execution.GetInt32(ActivityExecutionFieldIds.ExecutionType) != (int)ActivityExecutionType.Empty,
                EditTargetGroupUntilDateHasBeenDefined = true
            };
        }

        internal ActivityExecutionAbortPreconditionsInfo AbortPreconditions(RecordUid activityUid)
        {
            return AbortPreconditions(Execution(activityUid));
        }

        private static ActivityExecutionAbortPreconditionsInfo AbortPreconditions(IBusinessObject execution)
        {
            int status = StatusOf(execution);
            // True only for the two pending states. Idle and missing executions cannot be aborted.
            return new ActivityExecutionAbortPreconditionsInfo { ActivityWaitingToBeExecuted = status == ExecutionActivityPending || status == ExecutionTargetGroupPending };
        }

        /// <summary>
        /// Writes a mailing for each active target-group member that has none yet, linked to the activity, its campaign
        /// and the member's company and person; with setContactType the mailing's channel is the execution's format.
        /// </summary>
        public ExecuteActivityResult ExecuteActivity(RecordUid uid, bool setContactType = false, bool checkPreconditions = false)
        {
            // the activity and its execution are read once, for the preconditions and for the mailings
            IBusinessObject activity = ReadRequired(uid, "AK");
            IBusinessObject execution = Execution(uid);
            // Preconditions are taken before a missing execution is created, so they report the
            // activity as it was before the call.
            ActivityExecutionStartPreconditionsInfo info = StartPreconditions(activity, execution, TargetGroup(uid, true));
            execution = GetOrCreateExecution(uid, execution);
            var result = new ExecuteActivityResult
            {
                Uid = uid,
                PreconditionsInfo = info,
                ExecutionType = ((ActivityExecutionType)execution.GetInt32(ActivityExecutionFieldIds.ExecutionType)).ToString()
            };
            // Preconditions are checked only on request. By default, execution runs whatever they
            // say.
            if (checkPreconditions && !AllHold(info))
            {
                return result;
            }
            RecordUid campaignUid = CampaignOf(activity);
            // The target group is read again here, and members already marked as executed are
            // skipped. A second run therefore writes mailings only for members added since the
            // first.
            foreach (IBusinessObject member in TargetGroup(uid, true).Where(m => !m.GetBoolean(ActivityTargetGroupFieldIds.Executed)))
            {
                var mailing = new BusinessObject(Area("BR"));
                mailing.Set(MailingFieldIds.Date, DateTime.Today);
                // With setContactType, the channel is the execution's format code, which may be
                // empty.
                mailing.Set(MailingFieldIds.Channel, setContactType ? execution.Get(ActivityExecutionFieldIds.ActivityFormat) : MailingChannel);
                var links = new List<IBusinessObjectLink> { uid.AsLink() };
                if (campaignUid.IsValid)
                {
                    links.Add(campaignUid.AsLink());
                }
                // Company and person links are each added only when valid.
                links.AddRange(new[] { Key("FI", member, ActivityTargetGroupFieldIds.CoGrp, ActivityTargetGroupFieldIds.CoNo), Key("KP", member, ActivityTargetGroupFieldIds.PeGrp, ActivityTargetGroupFieldIds.PeNo) }
                    .Where(u => u.IsValid).Select(u => u.AsLink()));
                mailing.New(links);
                // Each member is marked right after its mailing is written, so a failure partway
                // leaves only the remaining members to be executed.
                member.Set(ActivityTargetGroupFieldIds.Executed, true);
                member.Update();
            }
            // The generation date marks the activity as executed, and the status returns to idle
            // whatever it was before.
            execution.Set(ActivityExecutionFieldIds.GenDateActual, DateTime.Today);
            execution.Set(ActivityExecutionFieldIds.Status, ExecutionIdle);
            execution.Update();
            result.Assigned = true;
            return result;
        }

        public ActivityExecutionState GetActivityExecutionState(RecordUid activityUid)
        {
            ReadRequired(activityUid, "AK");
            return ExecutionStateOf(Execution(activityUid));
        }

        private static ActivityExecutionState ExecutionStateOf(IBusinessObject execution)
        {
            switch (StatusOf(execution))
            {
                case ExecutionTargetGroupPending: return ActivityExecutionState.PendingTargetGroupCreation;
                case ExecutionActivityPending: return ActivityExecutionState.PendingActivityExecution;
                default: return ActivityExecutionState.Idle;
            }
        }

        /// <summary>Undoes an execution: its mailings are deleted and its target group may be executed again. A campaign resets each activity.</summary>
        public ResetActivityResult ResetActivity(RecordUid uid)
        {
            // A campaign uid resets every activity. Done is true if any activity was reset.
            if (uid.InfoAreaId == "CM")
            {
                ReadRequired(uid, "CM");
                bool any = false;
                foreach (IBusinessObject activity in Activities(uid))
                {
                    any |= ResetActivity(activity.Uid).Done;
                }
                return new ResetActivityResult { Uid = uid, Done = any, PreconditionsInfo = new ActivityExecutionResetPreconditionsInfo { IsAlreadyExecuted = any } };
            }
            ReadRequired(uid, "AK");
            IBusinessObject execution = Execution(uid);
            var result = new ResetActivityResult { Uid = uid, PreconditionsInfo = new ActivityExecutionResetPreconditionsInfo { IsAlreadyExecuted = IsExecuted(execution) } };
            // An activity that is not executed is left alone, and Done stays false.
            if (!result.PreconditionsInfo.IsAlreadyExecuted)
            {
                return result;
            }
            // Every mailing linked to the activity is deleted, including any mailing it did not
            // write itself.
            foreach (IBusinessObject mailing in Mailings(uid).ToList())
            {
                mailing.Delete();
            }
            // Members lose their executed flag, so the next execution writes their mailings again.
            foreach (IBusinessObject member in TargetGroup(uid, false).Where(m => m.GetBoolean(ActivityTargetGroupFieldIds.Executed)))
            {
                member.Set(ActivityTargetGroupFieldIds.Executed, false);
                member.Update();
            }
            // Clearing the date makes IsExecuted false, and a new start is allowed once the other
            // preconditions hold.
            execution.Set(ActivityExecutionFieldIds.GenDateActual, string.Empty);
            execution.Update();
            result.Done = true;
            return result;
        }

        public AbortActivityResult AbortActivity(RecordUid uid)
        {
            ReadRequired(uid, "AK");
            IBusinessObject execution = Execution(uid);
            var result = new AbortActivityResult { Uid = uid, PreconditionsInfo = AbortPreconditions(execution) };
            // A waiting status implies an execution exists, because a missing one reads as idle.
            if (result.PreconditionsInfo.ActivityWaitingToBeExecuted)
            {
                execution.Set(ActivityExecutionFieldIds.Status, ExecutionIdle);
                execution.Update();
                result.Done = true;
            }
            return result;
        }

        public IList<ActivityExecutionChannelInfo> GetActivityExecutionChannelInfo(RecordUid activityUid)
        {
            IBusinessObject execution = Execution(activityUid);
            // The activity is not checked here. Without an execution, no target group is read and
            // the list is empty.
            return ChannelInfosOf(execution, execution == null ? null : TargetGroup(activityUid, true));
        }

        /// <summary>The channels of the execution (null when the activity has none) and the activity's active target group, as already read.</summary>
        private static IList<ActivityExecutionChannelInfo> ChannelInfosOf(IBusinessObject execution, IList<IBusinessObject> activeMembers)
        {
            if (execution == null)
            {
                return new List<ActivityExecutionChannelInfo>();
            }
            return new List<ActivityExecutionChannelInfo>
            {
                new ActivityExecutionChannelInfo
                {
                    // One channel is reported for all. It is ready once the execution has a
                    // format.
                    Name = MailingChannel,
                    TargetGroupEntities = activeMembers.Count,
                    IsReady = !execution.IsEmpty(ActivityExecutionFieldIds.ActivityFormat)
                }
            };
        }

        public ActivityExecutionFormatInfo GetActivityExecutionFormatInfo(RecordUid activityUid)
        {
            ReadRequired(activityUid, "AK");
            IBusinessObject execution = Execution(activityUid);
            if (execution == null)
            {
                // An activity without an execution gets an invalid execution uid and no selected
                // channels.
                return new ActivityExecutionFormatInfo { ActivityExecutionUid = RecordUid.Invalid, FormatType = FormatType.Mailing, SelectedChannels = new string[0] };
            }
            return new ActivityExecutionFormatInfo
            {
                ActivityExecutionUid = execution.Uid,
                FormatType = FormatType.Mailing,
                DefaultFormatName = execution.Get(ActivityExecutionFieldIds.ActivityFormat),
                SelectedChannels = execution.IsEmpty(ActivityExecutionFieldIds.ActivityFormat) ? new string[0] : new[] { MailingChannel },
                DefaultValuesForContactDefaultFormatName = execution.Get(ActivityExecutionFieldIds.ContactDefValueFormat),
                DefaultValuesForMailingDefaultFormatName = execution.Get(ActivityExecutionFieldIds.MailingDefValueFormat)
            };
        }

        #endregion

        #region Responses and follow-up activities

        /// <summary>
        /// The responses that the campaign's activities use, each selected when this activity has it; a selected response
        /// with a follow-up activity is locked.
        /// </summary>
        public ActivityResponsesState GetActivityResponseState(RecordUid activityUid)
        {
            IBusinessObject activity = ReadRequired(activityUid, "AK");
            IList<IBusinessObject> own = Responses(activityUid);
            RecordUid campaignUid = CampaignOf(activity);
            // With a campaign, the responses of all its activities are offered. Without one, only
            // the activity's own responses are offered.
            IEnumerable<IBusinessObject> all = campaignUid.IsValid ? Responses(campaignUid) : own;
            // One usage per distinct response text, with its code taken from the first record of
            // the group. The usages are ordered by code.
            var usages = all.Concat(own)
                .GroupBy(r => r.Get(ActivityResponseFieldIds.ActResponse))
                .Select(g =>
                {
                    IBusinessObject mine = own.FirstOrDefault(r => r.Get(ActivityResponseFieldIds.ActResponse) == g.Key);
                    return new ResponseUsage
                    {
                        ResponseText = g.Key,
                        DisplayText = g.Key,
                        Code = g.First().GetInt32(ActivityResponseFieldIds.Code),
                        Selected = mine != null,
                        IsLocked = mine != null && FollowUpOf(mine).IsValid
                    };
                }).OrderBy(u => u.Code).ToArray();
            return new ActivityResponsesState
            {
                ActivityRecordUid = activityUid,
                ActivityDisplayText = TableCaptionTools.Build(_services, activityUid).Text,
                ResponseUsages = usages
            };
        }

        public bool ActivityResponseStateLeadsToActivitiesDeletion(ActivityResponsesState responsesState)
        {
            // True when saving would delete a response that leads to a follow-up activity, because
            // that follow-up is deleted with it.
            return Dropped(responsesState).Any(r => FollowUpOf(r).IsValid);
        }

        private IList<IBusinessObject> Dropped(ActivityResponsesState responsesState)
        {
            IBusinessObject activity;
            IList<IBusinessObject> responses;
            return Dropped(responsesState, out activity, out responses);
        }

        /// <summary>The responses to delete, with the activity and all its responses as read for them.</summary>
        private IList<IBusinessObject> Dropped(ActivityResponsesState responsesState, out IBusinessObject activity, out IList<IBusinessObject> responses)
        {
            if (responsesState == null || responsesState.ResponseUsages == null)
            {
                throw new ArgumentNullException("responsesState");
            }
            activity = ReadRequired(responsesState.ActivityRecordUid, "AK");
            // Responses whose text is not selected are dropped, including any response with no
            // text.
            var kept = new HashSet<string>(responsesState.ResponseUsages.Where(u => u.Selected).Select(u => u.ResponseText));
            responses = Responses(responsesState.ActivityRecordUid);
            return responses.Where(r => !kept.Contains(r.Get(ActivityResponseFieldIds.ActResponse))).ToList();
        }

        /// <summary>Creates the selected responses the activity lacks and deletes the others with their follow-up activities.</summary>
        public void SaveActivityResponsesState(ActivityResponsesState responsesState)
        {
            IBusinessObject activity;
            IList<IBusinessObject> responses;
            IList<IBusinessObject> dropped = Dropped(responsesState, out activity, out responses);
            RecordUid activityUid = responsesState.ActivityRecordUid;
            var present = new HashSet<string>(responses.Select(r => r.Get(ActivityResponseFieldIds.ActResponse)));
            // Selected responses that the activity lacks are created with their text and code,
            // linked to the activity and, through NewResponse, to its campaign.
            foreach (ResponseUsage usage in responsesState.ResponseUsages.Where(u => u.Selected && !present.Contains(u.ResponseText)))
            {
                if (string.IsNullOrEmpty(usage.ResponseText))
                {
                    throw new ArgumentException("A selected response needs its text.", "responsesState");
                }
                NewResponse(CampaignOf(activity), usage.ResponseText, usage.Code).New(activityUid.AsLink());
            }
            // Each dropped response goes first. Its follow-up activity is then deleted with its
            // own tree, and any other response that leads to that activity is unlinked, while the
            // mailings stay.
            foreach (IBusinessObject response in dropped)
            {
                RecordUid followUp = FollowUpOf(response);
                response.Delete();
                if (ReadActivity(followUp) != null)
                {
                    DeleteActivityRecursive(followUp, false);
                }
            }
        }

        public void LinkNewFollowUpActivityToActivityResponse(RecordUid followUpActivityUid, RecordUid responseUid)
        {
            LinkExistingFollowUpActivityToActivityResponse(followUpActivityUid, responseUid, true);
        }

        /// <summary>The response leads to the activity, one level below the response's activity.</summary>
        public void LinkExistingFollowUpActivityToActivityResponse(RecordUid followUpActivityUid, RecordUid responseUid, bool linkToCampaign)
        {
            IBusinessObject response = ReadRequired(responseUid, "AN");
            IBusinessObject followUp = ReadRequired(followUpActivityUid, "AK");
            RecordUid parentUid = Key("AK", response, ActivityResponseFieldIds.ActivityStatNo, ActivityResponseFieldIds.ActivitySeqNo);
            // Only a direct self-link is refused.
            if (parentUid == followUpActivityUid)
            {
                throw new ArgumentException("An activity cannot follow its own response.", "followUpActivityUid");
            }
            SetKey(response, ActivityResponseFieldIds.FollowupActStatNo, ActivityResponseFieldIds.FollowupActNo, followUpActivityUid);
            response.Update();
            IBusinessObject parent = ReadActivity(parentUid);
            if (parent != null)
            {
                // The follow-up goes one level below the response's activity. For example, a
                // parent at level 2 puts it at 3, and without a parent the level is left as it is.
                followUp.Set(ActivityFieldIds.Level, parent.GetInt32(ActivityFieldIds.Level) + 1);
            }
            if (linkToCampaign)
            {
                // The follow-up takes the response's campaign. An invalid campaign key clears the
                // follow-up's campaign link.
                SetKey(followUp, ActivityFieldIds.CampaignStatNo, ActivityFieldIds.CampaignSeqNo,
                    Key("CM", response, ActivityResponseFieldIds.CampaignStatNo, ActivityResponseFieldIds.CampaignSeqNo));
            }
            followUp.Update();
        }

        public bool HasValidFollowUpActivity(RecordUid responseUid)
        {
            RecordUid followUp = FollowUpOf(ReadRequired(responseUid, "AN"));
            // A follow-up key whose activity no longer exists counts as not valid.
            return ReadActivity(followUp) != null;
        }

        public void UnlinkFollowUpActivityFromResponse(RecordUid responseUid)
        {
            IBusinessObject response = ReadRequired(responseUid, "AN");
            SetKey(response, ActivityResponseFieldIds.FollowupActStatNo, ActivityResponseFieldIds.FollowupActNo, RecordUid.Invalid);
            response.Update();
        }

        public bool BelongToSameCampaign(RecordUid responseUid, RecordUid activityUid)
        {
            RecordUid responseCampaign = Key("CM", ReadRequired(responseUid, "AN"), ActivityResponseFieldIds.CampaignStatNo, ActivityResponseFieldIds.CampaignSeqNo);
            // The activity must be in the response's campaign, and a response without a campaign
            // never matches.
            return responseCampaign.IsValid && responseCampaign == CampaignOf(ReadRequired(activityUid, "AK"));
        }

        #endregion

        #region Calendar

        public CalendarItem GetCampaignAsCalendarItem(RecordUid campaignUid, CalendarOptions calendarOptions)
        {
            IBusinessObject campaign = ReadRequired(campaignUid, "CM");
            // An empty end makes the item a single day at the start.
            return CalendarItemOf(campaign, campaign.GetDate(CampaignFieldIds.CampStart), campaign.IsEmpty(CampaignFieldIds.CampEnd) ? campaign.GetDate(CampaignFieldIds.CampStart) : campaign.GetDate(CampaignFieldIds.CampEnd), campaign.GetInt32(CampaignFieldIds.RepID));
        }

        public IEnumerable<CalendarItem> GetActivitiesAsCalendarItems(RecordUid campaignUid)
        {
            ReadRequired(campaignUid, "CM");
            // Each activity becomes a one-day item on its date.
            return Activities(campaignUid).Select(a => CalendarItemOf(a, a.GetDate(ActivityFieldIds.Date), a.GetDate(ActivityFieldIds.Date), a.GetInt32(ActivityFieldIds.RepID))).ToList();
        }

        private CalendarItem CalendarItemOf(IBusinessObject bo, DateTime start, DateTime end, int repId)
        {
            return new CalendarItem
            {
                Id = bo.Uid.ToString(),
                Uid = bo.Uid,
                ProviderId = "CalendarProviders/InfoAreaId/" + bo.Uid.InfoAreaId,
                Caption = TableCaptionTools.Build(_services, bo.Uid).Text,
                Start = start.Date,
                End = end.Date.AddDays(1),
                RepId = repId
            };
        }

        #endregion

        #region Documentation

        public SaveDocumentationReply SaveDocumentationForContact(RecordUid activityUid, SaveDocumentationOptions options)
        {
            // Contact documentation is a default-values format of MA, and mailing documentation
            // one of BR.
            return SaveDocumentation(activityUid, options, "MA", ActivityExecutionFieldIds.ContactDefValueFormat);
        }

        public SaveDocumentationReply SaveDocumentationForMailing(RecordUid activityUid, SaveDocumentationOptions options)
        {
            return SaveDocumentation(activityUid, options, "BR", ActivityExecutionFieldIds.MailingDefValueFormat);
        }

        public IBusinessObject LoadDocumentationForContact(RecordUid activityUid)
        {
            return LoadDocumentation(activityUid, ActivityExecutionFieldIds.ContactDefValueFormat);
        }

        public IBusinessObject LoadDocumentationForMailing(RecordUid activityUid)
        {
            return LoadDocumentation(activityUid, ActivityExecutionFieldIds.MailingDefValueFormat);
        }

        /// <summary>
        /// The documentation of an activity's contacts (mailings) is a default-values format of MA (BR), named in the
        /// activity execution; saving writes the format (the user's own of that name, or a new one) and names it there.
        /// </summary>
        private SaveDocumentationReply SaveDocumentation(RecordUid activityUid, SaveDocumentationOptions options, string infoAreaId, int formatField)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            ReadRequired(activityUid, "AK");
            if (string.IsNullOrEmpty(options.FormatName))
            {
                return new SaveDocumentationReply { Result = SaveDocumentationResult.FormatNameEmpty };
            }
            // Null entries and empty values are dropped. When nothing is left, no format is
            // written and the execution is not touched.
            var values = (options.Values ?? new CrudWriteField[0]).Where(v => v != null && !string.IsNullOrEmpty(v.Value)).ToList();
            if (values.Count == 0)
            {
                return new SaveDocumentationReply { FormatName = options.FormatName, Result = SaveDocumentationResult.NoDefaultValues };
            }

            var formats = _services.Get<IFormatsService>();
            string userName = _services.Get<ICrmBaseSession>().User.UserName;
            // The user's own format of that name is overwritten, and otherwise a new one is made.
            IBusinessObject format = formats.Read(new FormatKeyByName { FormatType = FormatType.DefaultValues, FormatName = options.FormatName, UserName = userName });
            IFormatContents<DefaultValuesFormatBody> contents = format != null
                ? formats.ReadContents<DefaultValuesFormatBody>(format.RecordId)
                : formats.CreateContents<DefaultValuesFormatBody>(FormatType.DefaultValues);
            contents.Header.User = userName;
            contents.Header.Name = options.FormatName;
            contents.Header.Private = options.Private;
            contents.Header.Lock = options.Lock;
            IInfoAreaService infoArea = Area(infoAreaId);
            // Field names from the options are turned into the info area's field ids before they
            // are stored.
            contents.Body.SetValues(_services, infoAreaId, values.Select(v => new FieldAndValue { FieldId = infoArea.ToFieldId(v.Field), Value = v.Value }));
            formats.WriteContents(contents, false);

            // The execution is created when the activity has none, and then names the format.
            IBusinessObject execution = GetOrCreateExecution(activityUid);
            execution.Set(formatField, options.FormatName);
            execution.Update();
            return new SaveDocumentationReply { FormatName = options.FormatName, Result = SaveDocumentationResult.Done };
        }

        private IBusinessObject LoadDocumentation(RecordUid activityUid, int formatField)
        {
            ReadRequired(activityUid, "AK");
            IBusinessObject execution = Execution(activityUid);
            string name = execution == null ? null : execution.Get(formatField);
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            var formats = _services.Get<IFormatsService>();
            // The user's own format of that name comes first. Otherwise a format of that name
            // without a user is looked up, and null is returned when neither exists.
            return formats.Read(new FormatKeyByName { FormatType = FormatType.DefaultValues, FormatName = name, UserName = _services.Get<ICrmBaseSession>().User.UserName })
                ?? formats.Read(new FormatKeyByName { FormatType = FormatType.DefaultValues, FormatName = name });
        }

        #endregion
    }
}
