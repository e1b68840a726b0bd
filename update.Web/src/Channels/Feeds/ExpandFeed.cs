/*
 * Writes an expand view to a channel writer as a "properties" element followed by an "items" array
 * with one entry per view item. The properties part carries the expand configuration's names, any
 * parent tables, the table caption, bread crumbs and attributes. It also carries the field
 * control, but only when IncludeFieldControl is set and the expand's field group differs from
 * CurrentFieldGroupName. Each item then gets its alias and either the parent links (for "Root") or
 * its link id. Its rights, field ids and values, value extras, conditional rights and triggers
 * follow. The CRM session and expand view are captured once at construction and read on every Feed
 * call.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using update.Configuration.Contracts;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using update.Crm.Contracts.Views;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Extensions;
using update.Configuration.Web.Extensions;

namespace update.Web.Channels.Feeds
{
  public class ExpandFeed : IChannelFeed
  {
    /// <summary>
    /// Supplies the database schema from which FeedRights reads the rights of each item's info
    /// area.
    /// </summary>
    private readonly ICrmBaseSession _crmBaseSession;
    private readonly ExpandView _expandView;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExpandFeed"/> class.
    /// </summary>
    /// <param name="services">The service locator.</param>
    /// <param name="expandView">The expand view.</param>
    public ExpandFeed(IServiceLocator services, ExpandView expandView)
    {
      if (services == null)
      {
        throw new ArgumentNullException("services");
      }

      _expandView = expandView;

      _crmBaseSession = services.Get<ICrmBaseSession>();
    }

    /// <summary>
    /// Gets or sets the record uid so that the expand properties will stored into <see cref="IBusinessObject">business object</see> should client decide to update the object.
    /// </summary>
    /// <value>The record uid.</value>
    public RecordUid RecordUid { get; set; }

    /// <summary>
    /// Gets or sets the name of the current field group. This is the only field group that gets send without the field controls.
    /// </summary>
    /// <value>Name of the current field group.</value>
    public string CurrentFieldGroupName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to include field controls [when not using the current field group].
    /// </summary>
    /// <value><c>true</c> if field controls should be included; otherwise, <c>false</c>.</value>
    public bool IncludeFieldControl { get; set; }

    /// <summary>
    /// Feeds the specified feed parameters.
    /// </summary>
    /// <param name="writer">The writer.</param>
    public void Feed(IChannelWriter writer)
    {
      // Feed reads ExpandConfig without a check, so the view passed to the constructor must
      // already carry its expand configuration.
      Expand expand = _expandView.ExpandConfig;

      writer.WriteElementStart("properties");
      writer.Write("expandName", expand.Name);
      writer.Write("configurationId", expand.ConfigurationId);
      writer.Write("menuName", expand.MenuName);
      writer.Write("fieldGroupName", expand.FieldGroupName);
      writer.Write("tableCaptionName", expand.TableCaptionName);
      writer.Write("headerGroupName", expand.HeaderGroupName);
      writer.Write("description", expand.Description);

      // The parentTables array is written only when at least one parent table exists, so an empty
      // list produces no element at all.
      if (expand.ParentTables != null && expand.ParentTables.Any())
      {
        writer.WriteArrayStart("parentTables");
        foreach (ExpandParentTable parentTable in expand.ParentTables)
        {
          writer.WriteElementStart("parentTable"); 
          writer.Write("infoAreaId", parentTable.InfoAreaId);
          writer.Write("linkId", parentTable.LinkId);
          writer.Write("tableCaptionName", parentTable.TableCaptionName);
          writer.WriteElementEnd();
        }

        writer.WriteArrayEnd();
      }

      if (_expandView.TableCaption != null)
      {
        _expandView.TableCaption.Feed(writer);
      }

      if (_expandView.BreadCrumbs != null)
      {
        FeedBreadCrumbs(writer);
      }

      FeedAttributes(writer);

      string fieldGroupName = _expandView.ExpandConfig.FieldGroupName;
      // For example, with IncludeFieldControl true and both group names "X", no fieldControl is
      // written; with "X" and "Y" it is written with all edit modes.
      if (IncludeFieldControl)
      {
        if (fieldGroupName != CurrentFieldGroupName && _expandView.FieldControl != null)
        {
          _expandView.FieldControl.Feed(writer, "fieldControl", EditModes.All);
        }
      }

      // Closes the "properties" element opened above, so the items array that follows is its
      // sibling rather than its child.
      writer.WriteElementEnd();

      writer.WriteArrayStart("items");

      foreach (ExpandViewItem item in _expandView.Items.Values)
      {
        writer.WriteElementStart("item");
        writer.Write("alias", item.Alias);

        // The item aliased "Root" carries the view's parent links instead of a link id; every
        // other item writes its linkId.
        if (item.Alias == "Root")
        {
          if (_expandView.ParentLinks != null)
          {
            FeedLinks(writer, _expandView.ParentLinks);
          }
        }
        else
        {
          writer.Write("linkId", item.LinkId);
        }

        FeedRights(writer, item);
        
        FeedValues(writer, item);

        FeedValueExtras(writer, item);

        FeedConditionalRights(writer, item);

        FeedTriggers(writer, item);

        writer.WriteElementEnd();
      }

      writer.WriteArrayEnd();
    }

    /// <summary>
    /// Writes a breadCrumbs array holding the table caption of each crumb that has one, skipping
    /// crumbs without a caption; a null crumb list still yields an empty array.
    /// </summary>
    public void FeedBreadCrumbs(IChannelWriter writer)
    {
      writer.WriteArrayStart("breadCrumbs");

      if (_expandView.BreadCrumbs != null)
      {
        foreach (BreadCrumb breadCrumb in _expandView.BreadCrumbs)
        {
          if (breadCrumb.TableCaption != null)
          {
            breadCrumb.TableCaption.Feed(writer);
          }
        }
      }

      writer.WriteArrayEnd();
    }

    /// <summary>
    /// Writes the same links array that Feed gives the Root item, for callers outside Feed; nothing
    /// is written when ParentLinks is null.
    /// </summary>
    public void FeedParentLinks(IChannelWriter writer)
    {
      if (_expandView.ParentLinks != null)
      {
        FeedLinks(writer, _expandView.ParentLinks);
      }
    }

    private static void FeedLinks(IChannelWriter writer, IEnumerable<ParentLink> links)
    {
      writer.WriteArrayStart("links");

      foreach (ParentLink link in links)
      {
        link.Feed(writer);
      }

      writer.WriteArrayEnd();
    }

    private void FeedRights(IChannelWriter writer, ExpandViewItem item)
    {
      // Rights come from the schema entry for the item's info area, not from the record itself,
      // and each of the four flags becomes a separate boolean.
      RightsFlags rights = _crmBaseSession.DatabaseSchema[item.InfoAreaId].Rights;

      writer.WriteElementStart("rights");
      writer.Write("canRead",   rights.HasFlag(RightsFlags.AllowRead));
      writer.Write("canUpdate", rights.HasFlag(RightsFlags.AllowChange));
      writer.Write("canCreate", rights.HasFlag(RightsFlags.AllowNew));
      writer.Write("canDelete", rights.HasFlag(RightsFlags.AllowDelete));
      writer.WriteElementEnd();
    }

    private void FeedAttributes(IChannelWriter writer)
    {
      AttributeList configuration = _expandView.ExpandConfig.AttributeList;

      if (configuration != null)
      {
        configuration.FeedAttributes(writer);
      }
    }

    private static void FeedValues(IChannelWriter writer, ExpandViewItem item)
    {
      IBusinessObject businessObject = item.BusinessObject;

      // Without a business object, the item gets an invalid record uid for its info area and only
      // its configured field ids, with no values or modifiedFieldIds arrays.
      if (businessObject == null)
      {
        RecordUid.From(item.InfoAreaId, RecordId.Invalid).Feed(writer);

        writer.WriteArrayStart("fieldIds");
        foreach (int fieldId in item.FieldIds)
        {
          writer.Write("fieldId", fieldId);
        }
        writer.WriteArrayEnd();
        return;
      }

      businessObject.Uid.Feed(writer);

      writer.WriteArrayStart("fieldIds");

      // Fields listed for this info area in MaskedFields are later written with HidingMask in
      // place of their real value.
      var hidenFieldIds = new List<int>();
      if(InfoAreaFieldsHidingHelper.MaskedFields.ContainsKey(businessObject.InfoArea.InfoAreaId))
        hidenFieldIds.AddRange(InfoAreaFieldsHidingHelper.MaskedFields[businessObject.InfoArea.InfoAreaId]);

      // Unites the item's configured ids with the object's own ids, removes duplicates and sorts
      // ascending; item {5, 2} and object {2, 9} give 2, 5, 9. The values array is written in this
      // same order, so position i in values belongs to position i in fieldIds.
      List<int> ids = item.FieldIds.Concat(businessObject.FieldIds).Distinct().ToList();
      ids.Sort();

      foreach (int id in ids)
      {
        writer.Write("fieldId", id);
      }
      
      writer.WriteArrayEnd();

      writer.WriteArrayStart("values");

      foreach (int id in ids)
      {
        // Unset fields write an explicit null so that values stays aligned with fieldIds.
        if (businessObject.IsSet(id))
        {
          writer.Write("value", hidenFieldIds.Contains(id) ? InfoAreaFieldsHidingHelper.HidingMask : businessObject.Get(id));
        }
        else
        {
          writer.WriteNull("value");
        }
      }

      writer.WriteArrayEnd();

      writer.WriteArrayStart("modifiedFieldIds");

      // Modified ids are sorted on their own and need not be a subset of the ids written above.
      List<int> changedIds = businessObject.ChangedFieldIds.ToList();
      changedIds.Sort();

      foreach (int id in changedIds)
      {
        writer.Write("modifiedFieldId", id);
      }

      writer.WriteArrayEnd();
    }

    private static void FeedConditionalRights(IChannelWriter writer, ExpandViewItem item)
    {
      if (item.ConditionalRights != null)
      {
        item.ConditionalRights.Feed(writer);
      }
    }

    private static void FeedTriggers(IChannelWriter writer, ExpandViewItem item)
    {
      // Triggers are written only when there is at least one trigger field.
      if (item.Triggers != null && item.Triggers.Fields != null && item.Triggers.Fields.Count > 0)
      {
        item.Triggers.Feed(writer);
      }
    }

    private static void FeedValueExtras(IChannelWriter writer, ExpandViewItem item)
    {
      // A null collection writes no valueExtras element, but a non-null one always writes the
      // element, even if every entry is skipped.
      if (item.ValueExtras == null)
      {
        return;
      }

      writer.WriteElementStart("valueExtras");

      foreach (var valueExtra in item.ValueExtras)
      {
        DateTime lastWriteTime = valueExtra.Value.LastWriteTime;

        // Entries whose last write time is DateTime.MinValue are skipped; each other entry becomes
        // an element named by its key in invariant-culture form.
        if (lastWriteTime == DateTime.MinValue)
        {
          continue;
        }

        writer.WriteElementStart(valueExtra.Key.ToString(System.Globalization.CultureInfo.InvariantCulture));
        writer.Write("lastWriteTime", lastWriteTime);
        writer.WriteElementEnd();
      }

      writer.WriteElementEnd();
    }
  }
}
