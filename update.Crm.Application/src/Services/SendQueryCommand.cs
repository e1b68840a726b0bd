using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Crm.Formats;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using BusinessObjects = update.Crm.BusinessObjects;

namespace update.Crm.Services
{
    /// <summary>
    /// Sends a query to other reps: each rep's login (the login file US whose No is the rep id) gets the query as its
    /// private query format named QueryTargetName. A query of that name that the login has already is replaced only with
    /// OverwriteExisting; otherwise it is skipped. Each recipient whose query was created or replaced gets NotifyMessage
    /// (when given) as a message (MD) from the current rep. Sent is raised for each recipient with the outcome; a rep
    /// without a login, or a failed write, is an error for that recipient alone.
    /// </summary>
    internal sealed class SendQueryCommand : ISendQueryCommand
    {
        /// <summary>The message type of an information message (MD field 3).</summary>
        private const int InformationMessageType = 2;

        private readonly IServiceLocator _services;

        public SendQueryCommand(IServiceLocator services)
        {
            _services = services;
        }

        public IQueryCommand QueryCommand { get; set; }

        public object OriginalQueryDefinition { get; set; }

        public IEnumerable<int> ToRepIds { get; set; }

        public string QueryTargetName { get; set; }

        public string NotifyMessage { get; set; }

        public bool OverwriteExisting { get; set; }

        public bool HasErrors { get; private set; }

        public EventHandler<SendQueryActionEventArgs> Sent { get; set; }

        public void Execute()
        {
            if (QueryCommand == null)
            {
                throw new InvalidOperationException("Failed to send the query! Missing value for property 'QueryCommand'.");
            }

            if (string.IsNullOrEmpty(QueryTargetName))
            {
                throw new ArgumentException("Failed to send the query! The query has no target name.");
            }

            if (ToRepIds == null)
            {
                return;
            }

            foreach (int repId in ToRepIds.Distinct())
            {
                var args = new SendQueryActionEventArgs { QueryName = QueryTargetName, RecipientRepId = repId };
                try
                {
                    args.ActionType = SendTo(repId, args);
                }
                catch (Exception ex)
                {
                    if (ex.IsCorruptingState())
                    {
                        throw;
                    }

                    args.ActionType = SendQueryActionType.Error;
                }

                if (args.ActionType == SendQueryActionType.Error)
                {
                    HasErrors = true;
                }

                if (Sent != null)
                {
                    Sent(this, args);
                }
            }
        }

        private SendQueryActionType SendTo(int repId, SendQueryActionEventArgs args)
        {
            IBusinessObject login = _services.GetInfoAreaService("US").FindFirst(Filter.Equals(0, repId), new[] { 0, 1 });
            if (login == null)
            {
                IRepDescriptorBase rep = _services.Get<IRepsService>().Read(repId);
                args.RecipientUserName = rep == null ? null : rep.Name;
                return SendQueryActionType.Error;
            }

            string userName = login.Get(1);
            args.RecipientUserName = userName;

            IFormatsService formats = _services.Get<IFormatsService>();
            IBusinessObject existing = formats.Read(new FormatKeyByName { FormatType = FormatType.Query, FormatName = QueryTargetName, UserName = userName });
            if (existing != null && !OverwriteExisting)
            {
                return SendQueryActionType.Skipped;
            }

            IFormatContents<QueryFormatBody> contents = existing == null
                ? formats.CreateContents<QueryFormatBody>(FormatType.Query)
                : formats.ReadContents<QueryFormatBody>(existing.Uid.RecordId);
            QueryProperties properties = QueryCommand.Properties ?? new QueryProperties();
            // The format belongs to the recipient, not to the sender.
            QueryService.WriteQueryFormat(_services, formats, contents, QueryCommand, properties, QueryTargetName, isPrivate: true, user: userName, bypassPrivateCheck: true);

            Notify(repId);
            return existing == null ? SendQueryActionType.Created : SendQueryActionType.Updated;
        }

        private void Notify(int repId)
        {
            if (string.IsNullOrEmpty(NotifyMessage))
            {
                return;
            }

            DateTime now = DateTime.Now;
            new BusinessObjects.Message(_services)
            {
                RepGrpID = repId,
                OfRepID = _services.Get<ICrmBaseSession>().User.RepId,
                MessageType = InformationMessageType.ToString(CultureInfo.InvariantCulture),
                CreationDate = now.Date,
                CreationTime = now.TimeOfDay,
                Message_ = NotifyMessage,
                Text = QueryTargetName
            }.New();
        }
    }
}
