using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Filters;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;


namespace update.Web.Channels
{
    [ChannelAttribute()]
    public class ServiceManagementChannel : Channel
    {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class GetTicketsRepIdsOptions
        {

            public int[] RepIds { get; set; }

            public RecordUid[] TicketRecordUids { get; set; }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class GetRepSkillsOptions
        {

            private static GetRepSkillsOptions _default;

            public GetRepSkillsOptions()
            {
                this.MaxRows = 10;
                this.TableCaptionName = "SI";
            }

            public static GetRepSkillsOptions Default
            {
                get
                {
                    if ((_default == null))
                    {
                        lock (typeof(GetRepSkillsOptions))
                        {
                            if ((_default == null))
                            {
                                _default = new GetRepSkillsOptions();
                            }
                        }
                    }
                    return _default;
                }
            }

            public int MaxRows { get; set; }

            public int SkipRows { get; set; }

            public string TableCaptionName { get; set; }
        }

        [ChannelMethodAttribute()]
        public void GetTicketsRepIds(IChannelWriter writer, GetTicketsRepIdsOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            if (options.TicketRecordUids == null)
            {
                throw new ArgumentNullException("options", "Ticket record ids array must not be null!");
            }
            IList<int> repIds = this.Services.Get<IServiceManagementService>().GetTicketsRepIds(
                options.TicketRecordUids.Where(uid => uid.IsValid).Select(uid => uid.RecordId), options.RepIds);
            writer.WriteArrayStart("repIds");
            if (repIds != null){
                foreach (int repId in repIds){
                    writer.Write(repId);
                }
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethodAttribute()]
        public void GetRepSkills(IChannelWriter writer, int repId, GetRepSkillsOptions options)
        {
            options = options ?? GetRepSkillsOptions.Default;
            IServiceContainer serviceContainer = this.Context.Services;
            ITableCaptionBuilder tableCaptionBuilder = serviceContainer.Get<ITableCaptionService>().CreateBuilder(options.TableCaptionName);
            IFilterNode filter = Filter.Equals(0, repId);
            ITableCaptionBuilder builder = tableCaptionBuilder;
            IQueryCommand queryCommand = builder.BuildQuery();
            queryCommand.Statement.Root.Filter = filter;
            queryCommand.MaxRows = options.MaxRows;
            queryCommand.SkipRows = options.SkipRows;
            IQueryCommand command = queryCommand;
            IQueryResultSet resultSet = command.Execute(serviceContainer);

            writer.WriteArrayStart("skills");
            foreach (var row in resultSet.Rows)
            {
                string name = tableCaptionBuilder.BuildText(resultSet, row);
                writer.WriteElementStart("skill");
                writer.Write("name", name);
                var businessObject = row[0];
                if (businessObject != null)
                {
                    writer.Write("recordId", businessObject.Uid.RecordId.ToString());
                }
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
        public class DispatchTicketsOptions
        {

            public RecordUid[] TicketUids { get; set; }

            public CrudChannel.CrudWriteField[] ContactFields { get; set; }
        }

        [ChannelMethodAttribute(), Obsolete("The method was converted from V7 and is not used any more.")]
        public void DispatchTickets(IChannelWriter writer, DispatchTicketsOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            writer.WriteArrayStart("contacts");

            IInfoAreaService ticketService = this.Services.GetInfoAreaService("KM");
            IInfoAreaService contactService = this.Services.GetInfoAreaService("MA");

            foreach (RecordUid ticketUid in options.TicketUids)
            {
                RecordUid linkedPersonOrCompany = ticketService.GetLinkedPersonOrCompany((RecordId)ticketUid);
                if (linkedPersonOrCompany.IsValid)
                {
                    var contact = new Contact(contactService, null);
                    foreach (CrudChannel.CrudWriteField field in options.ContactFields)
                    {
                        int fieldId = contactService.ToFieldId(field.Field);
                        contact.Set(fieldId, field.Value);
                    }
                    INewCommand command = contactService.CreateCommand<INewCommand>();
                    command.BusinessObject = contact;
                    command.Links = new[] { ticketUid.AsLink(), linkedPersonOrCompany.AsLink() };
                    command.Execute();

                    writer.WriteElementStart("contact");
                    contact.Uid.Feed(writer);
                    writer.WriteElementEnd();
                }
            }
            writer.WriteArrayEnd();
        }

        [ChannelMethodAttribute()]
        public void CreateOfferFromServiceContract(IChannelWriter writer, RecordUid serviceContractUid, RecordUid ticketUid)
        {
            IInfoAreaService service = this.Services.GetInfoAreaService(serviceContractUid.InfoAreaId);
            ICopyCommand command = service.CreateCommand<ICopyCommand>();
            command.RecordId = serviceContractUid.RecordId;
            command.DestinationInfoAreaId = "PR";
            RecordUid offerUid = command.Execute();
            if (!offerUid.IsValid)
            {
                return;
            }

            if (ticketUid.IsValid)
            {
                // Link Intervention Report (Ticket) and Offer
                IInfoAreaService ticketService = this.Services.GetInfoAreaService(ticketUid.InfoAreaId);
                RecordUid linkUid = ticketService.GetLinkedRecord(ticketUid.RecordId, "$Link[KP:1;FI:1]");
                if (linkUid.IsValid)
                {
                    var businessObject = new BusinessObject(this.Services, offerUid.InfoAreaId, null);
                    businessObject.Uid = offerUid;
                    businessObject.Update(linkUid.AsLink(), ticketUid.AsLink());
                }
            }

            offerUid.Feed(writer, "offerUid");
        }

        [ChannelMethodAttribute()]
        public void CreateOrderFromOffer(IChannelWriter writer, RecordUid offerUid)
        {
            IInfoAreaService service = this.Services.GetInfoAreaService(offerUid.InfoAreaId);
            ICopyCommand command = service.CreateCommand<ICopyCommand>();
            command.RecordId = offerUid.RecordId;
            command.DestinationInfoAreaId = "AU";
            RecordUid orderUid = command.Execute();
            if (!orderUid.IsValid)
            {
                return;
            }

            orderUid.Feed(writer, "orderUid");
        }
    }
}
