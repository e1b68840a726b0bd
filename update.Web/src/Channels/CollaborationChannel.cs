using System;
using System.Globalization;
using update.Configuration;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Extensions;

namespace update.Web.Channels
{
  [Channel]
  public class CollaborationChannel : Channel
  {
    [ChannelMethod]
    [CacheOutput(ClientTimeSpan = 3600, ServerTimeSpan = 3600, Private = true, MustRevalidate = true)]
    public void GetHolidays(IChannelWriter writer, DateTime from, DateTime to)
    {
      var service = Services.Get<ICollaborationService>();

      var current = from;

      writer.WriteArrayStart("holidays");
      while (current <= to)
      {
        var name = service.GetHolidayName(current);

        if (!String.IsNullOrEmpty(name))
        {
          writer.WriteElementStart("holiday");
          writer.Write("date", current);

          if (!String.IsNullOrEmpty(name))
            writer.Write("name", name);

          writer.WriteElementEnd();
        }

        try
        {
          current = current.AddDays(1);
        }
        catch (ArgumentOutOfRangeException)
        {
          break;
        }
      }

      writer.WriteArrayEnd();
    }

    [ChannelMethod]
    public void CreateReply(IChannelWriter writer, RecordUid uid, string[] copyFields)
    {
      var response = Services.Get<ICollaborationService>().CreateReply(uid, copyFields);
      if (response != null)
        response.Feed(writer);
    }

    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class CheckCollisionOptions
    {
      public int? RepId { get; set; }
      public DateTime? From { get; set; }
      public DateTime? To { get; set; }
      public int? ContactType { get; set; }
      public RecordUid Uid { get; set; }
    }

    [ChannelMethod]
    public void CheckCollisions(IChannelWriter writer, CheckCollisionOptions options)
    {
      var response = Services.Get<ICollaborationService>().CheckCollision(options.Uid, new update.Crm.Contracts.Services.CheckCollisionOptions
      {
        From = options.From,
        To = options.To,
        RepId = options.RepId,
        ContactType = options.ContactType,
      });
      response.Feed(writer);
    }

    [ChannelMethod]
    public void SaveRecurrence(IChannelWriter writer, RecordUid uid, CrudChannel.CrudWriteField[] fields)
    {
      var recurrenceInfo = Services.Get<ICollaborationService>().GetRecurrenceInfo(uid);

      if (recurrenceInfo.IsMasterContact) //Write to recurring master
      {
        var contact = new BusinessObject(Services, uid.InfoAreaId) { Uid = uid };
        var master = contact.GetLinkedBusinessObject(LinkTools.FormatLinkName("WH"));
        master.Set(fields);
        master.Update();
      }
      else //Create new recurring master
      {
        var recurrence = new Recurrence(Services);
        recurrence.Set(fields);
        recurrence.New(uid.AsLink());
      }

      Messages.Write(Severity.Info, update.Configuration.Lib.TextTools.GetString(Configuration, "net_core_texts", 278));

      recurrenceInfo.Feed(writer);
    }

    [ChannelMethod]
    public void GetRecurrenceInfo(IChannelWriter writer, RecordUid uid)
    {
      var info = Services.Get<ICollaborationService>().GetRecurrenceInfo(uid);

      uid.Feed(writer);
      info.Feed(writer);
    }

    [ChannelMethod]
    public void GetRecurrenceInfoMany(IChannelWriter writer, RecordUid[] uids)
    {
      if (uids == null)
        throw new ArgumentNullException("uids");

      var service = Services.Get<ICollaborationService>();
      var result = new RecurrenceInfo { IsSerialContact = false, IsMasterContact = false };

      foreach (var uid in uids)
      {
        var info = service.GetRecurrenceInfo(uid);
        if (info.IsSerialContact)
        {
          result.IsSerialContact = true;
          if (info.IsMasterContact)
          {
            result.IsMasterContact = true;
            break; //serial master available. No more search needed.
          }
        }
      }

      result.Feed(writer);
    }

    [ChannelMethod]
    public bool IsRecurringField(RecordUid uid, string[] fields)
    {
      var result = false;
      var session = CrmBaseSession;
      var ch = Services.Get<ICollaborationService>();

      if (ch.GetRecurrenceInfo(uid).IsSerialContact)
      {
        var infoArea = session.DatabaseSchema[uid.InfoAreaId];
        foreach (var field in fields)
        {
          int fieldId;
          if (!Int32.TryParse(field, out fieldId))
            fieldId = infoArea.ToFieldId(field);
          if (ch.IsRecurringField(uid.InfoAreaId, fieldId))
          {
            result = true;
            break;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Get recurrence settings for contact
    /// </summary>
    [ChannelMethod]
    public void ReadRecurrenceSettings(IChannelWriter writer, RecordUid uid)
    {
      var recurrenceInfo = Services.Get<ICollaborationService>().GetRecurrenceInfo(uid);

      IBusinessObject recurrence = null;
      var contact = new BusinessObject(Services, uid.InfoAreaId) { Uid = uid };

      if (recurrenceInfo.IsMasterContact)
        recurrence = contact.GetLinkedBusinessObject(LinkTools.FormatLinkName("WH"));
      else if (recurrenceInfo.IsSerialContact)
        recurrence = contact.GetLinkedBusinessObject(LinkTools.FormatLinkName("WH", LinkType.One));

      if (recurrence == null)
        return;

      recurrence.CatalogValueEncoding = CatalogValueEncoding.Id;
      recurrence.Read(recurrence.InfoArea.Schema.FieldIds);
      recurrence.Feed(writer, "recurrenceSettings");
    }

    [ChannelMethod]
    public void ReadRecurrenceDefaultSettings(IChannelWriter writer, RecordUid uid)
    {
      var recurrence = new Recurrence(Services) { CatalogValueEncoding = CatalogValueEncoding.Id };
      recurrence.ReadDefaultValues(uid.AsLink());
      recurrence.Feed(writer, "recurrenceSettings");
    }

    [ChannelMethod]
    public void DeleteRecurringContact(IChannelWriter writer, RecordUid uid, RecurringOperationScope operationScope)
    {
      var contact = new Contact(Context.Services) { Uid = uid };
      var deleted = false;

      if (operationScope != RecurringOperationScope.None)
      {
        var infoArea = (IContactsInfoAreaService)(object)contact.InfoArea;
        infoArea.Delete(uid.RecordId, operationScope);
        deleted = true;
      }
      else
      {
        deleted = Services.Get<ICrudService>().Delete(uid).Found;
      }

      writer.Write("found", deleted);
      writer.Write("operationScope", operationScope.ToString());
    }

    [ChannelMethod]
    public void GetRecurringMasterContact(IChannelWriter writer, RecordUid uid)
    {
      var master = Services.Get<ICollaborationService>().ReadRecurrenceMaster(uid);

      if (!master.IsValid)
        return;

      master.Feed(writer, "masterUid");
    }

    [ChannelMethod]
    public void DeleteRecurrence(IChannelWriter writer, RecordUid uid)
    {
      var master = Services.Get<ICollaborationService>().ReadRecurrenceMaster(uid);

      if (!master.IsValid)
        return;

      var contact = new BusinessObject(Services, master.InfoAreaId) { Uid = master };
      var recurrence = contact.GetLinkedBusinessObject(LinkTools.FormatLinkName("WH"));

      if (recurrence == null)
        throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Failed to delete recurrence! Failed to read recurring information for {0}.", master));

      recurrence.Delete();

      master.Feed(writer, "masterUid");

      Messages.Write(Severity.Info, (string)Texts.Current.TXT_net_core_texts_286);
    }

    [ChannelMethod]
    public void GetOpenTodos(IChannelWriter writer, RecordUid uid)
    {
      var todos = Services.Get<ICollaborationService>().GetOpenTodos(uid, -1);
      if (todos == null || todos.Count <= 0)
        return;

      writer.WriteArrayStart("todos");
      foreach (var todo in todos)
      {
        writer.WriteElementStart("todo");
        todo.Uid.Feed(writer);
        writer.WriteElementEnd();
      }
      writer.WriteArrayEnd();
    }

    [ChannelMethod]
    public TodoStates GetTodoStates(RecordUid uid, int repId = -1)
    {
      return Services.Get<ICollaborationService>().GetTodoStates(uid, repId);
    }

    [ChannelMethod]
    public TodoStates SetTodoStates(RecordUid uid, ParticipationState? participationState, TodoState? todoState, int repId = -1)
    {
      return Services.Get<ICollaborationService>().SetTodoStates(uid, participationState, todoState, repId);
    }
  }
}
