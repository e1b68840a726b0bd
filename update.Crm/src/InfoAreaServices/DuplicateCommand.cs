using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.InfoAreaServices
{
  /// <summary>
  /// Copies one record into a new record of the same info area. Parent and default links are
  /// carried over, and excluded link fields and ignored fields are dropped.
  /// </summary>
  [Export(typeof(IDuplicateCommand))]
  internal sealed class DuplicateCommand : IDuplicateCommand
  {
    #region Fields

    private bool _isDisposed;
    #endregion

    #region IDuplicateCommand ...

    /// <summary>
    /// Gets the parent info area service of this command implementation.
    /// </summary>
    /// <value>
    /// The parent <see cref="IInfoAreaService"/> of this command.
    /// </value>
    public IInfoAreaService InfoArea { get; private set; }

    /// <summary>
    /// Gets or sets the record ID of the record to be duplicated.
    /// Should be initialized with every type of command.
    /// </summary>
    /// <value>
    /// A valid <see cref="RecordId"/> for the record to be duplicated.
    /// </value>
    public RecordId RecordId { get; set; }

    /// <summary>
    /// Gets the record uid of the duplicated record.
    /// </summary>
    /// <value>
    /// A valid <see cref="RecordUid"/> of the duplicated record.
    /// </value>
    public RecordUid DuplicateRecordUid { get; set; }

    /// <summary>
    /// Gets or sets a set of field names to ignore while copying, optional.
    /// If set, these fields will not be copied from the original record. 
    /// Empty string means don't ignore. 
    /// </summary>
    /// <value>
    /// <see cref="IEnumerable{T}"/>. 
    /// </value>
    public IEnumerable<string> IgnoreFields { get; set; }
    
    /// <summary>
    /// Controls whether link fields of non-default links are cleared: All clears every one, and
    /// Custom clears only those listed in IgnoreCustomLinks.
    /// </summary>
    public DuplicateIgnoreLinkMode IgnoreLinkMode { get; set; }
    
    /// <summary>
    /// Read only when IgnoreLinkMode is Custom, and it must then be non-null.
    /// </summary>
    public DuplicateIgnoreCustomLink[] IgnoreCustomLinks { get; set; } 

    /// <summary>
    /// Executes this command.
    /// </summary>
    /// <returns>
    /// A valid <see cref="RecordUid"/>, optionally with a new <see cref="RecordId" />. 
    /// </returns>
    RecordUid IDuplicateCommand.Execute()
    {
      Execute();
      return DuplicateRecordUid;
    }

    /// <summary>
    ///  Invoked before execution.
    /// </summary>
    public event EventHandler PreExecute;

    /// <summary>
    ///  Invoked after execution.
    /// </summary>
    public event EventHandler PostExecute;
    #endregion

    #region IInfoAreaCommand ...

    /// <summary>
    /// Initializes this command instance with the specified parameters.
    /// </summary>
    /// <param name="infoArea">The parent <see cref="IInfoAreaService"/> to use on this command.</param>
    public void Init(IInfoAreaService infoArea)
    {
      if (infoArea == null)
      {
        throw new ArgumentNullException(nameof(infoArea));
      }

      if (InfoArea != null)
      {
        throw new InvalidOperationException("This command has already been initialized.");
      }

      InfoArea = infoArea;
    }
    #endregion

    #region IDisposable ...

    /// <summary>
    /// Disposes any resources owned by this generator instance (if any).
    /// </summary>
    public void Dispose()
    {
      Dispose(isDisposing: true);
      GC.SuppressFinalize(this); // http://www.codeproject.com/Articles/15360/Implementing-IDisposable-and-the-Dispose-Pattern-P
    }
    #endregion

    /// <summary>
    /// Triggered by CRM automatically called when the command is executed.
    /// </summary>
    public void Execute()
    {
      OnPreExecute();

      ExecuteInternal();

      OnPostExecute();
    }

    private void ExecuteInternal()
    {
      IServiceLocator services           = InfoArea.Services;
      var             archivedRecordUid  = RecordUid.From(InfoArea.InfoAreaId, RecordId);
      IReadCommand    readCommand        = services.From(archivedRecordUid).SelectAll().ReturnCatalogsAs(CatalogValueEncoding.ById);
      IBusinessObject originalRecord     = readCommand.Execute();
      var             allLinks           = new List<IBusinessObjectLink>();
      // The parent is read once here and reused for every link schema whose relation is Parent.
      var             parentLinkedRecord = originalRecord.GetLinkedBusinessObject("$ParentLink");

      IInfoAreaSchema srcSchema = originalRecord.InfoArea.Schema;
      var linkedInfoAreaIds = srcSchema.GetLinkedInfoAreas(true);

      foreach (var linkedInfoArea in linkedInfoAreaIds)
      {
        if (linkedInfoArea.RelationType == InfoAreaRelationType.Parent)
        {
          if (parentLinkedRecord != null) 
          {
            allLinks.Add(parentLinkedRecord.AsLink(linkedInfoArea.LinkId));
          }
        }
        else
        {
          // Default links are copied as explicit links. Other links travel only through their link
          // fields unless those fields are cleared below.
          if ((linkedInfoArea.Flags & LinkFlags.UseDefaultLink) != 0)
          {
            var linkName        = LinkTools.FormatLinkName(linkedInfoArea.DestinationInfoAreaId, linkedInfoArea.LinkId);
            var linkedBo        = originalRecord.GetLinkedBusinessObject(linkName);

            if (linkedBo != null)
            {
              allLinks.Add(linkedBo.AsLink(linkedInfoArea.LinkId));
            }
          }
          else
          {
            if (ExcludeLink(linkedInfoArea))
            {
              foreach (var linkField in linkedInfoArea.LinkFields.Where(linkField => linkField.SourceFieldId>=0))
              {
                // Must fields are kept even when the link is excluded, since the copy could not be
                // saved without them.
                if (srcSchema.TryGetField(linkField.SourceFieldId, out var schema) && !schema.MustField)
                {
                  originalRecord.Clear(linkField.SourceFieldId);
                }
              }
            }        
          }
        }
      }

      // Record ids are cleared, because new ones will be generated.
      var recordIdKeyFieldSchema = srcSchema.Keys.Where(keySchema => keySchema.IsRecordId).SelectMany(keySchema => keySchema.Fields, (keySchema, field) => field);
      // Record id key fields are cleared so the new record receives freshly generated ids.
      foreach (var keyFieldSchema in recordIdKeyFieldSchema)
      {
        originalRecord.Clear(keyFieldSchema.FieldId);
      }
      
      var destService     = InfoArea.Services.GetInfoAreaService(archivedRecordUid.InfoAreaId);
      var clone = new BusinessObject(destService)
      {
        CatalogValueEncoding = originalRecord.CatalogValueEncoding
      };
      foreach (int fieldId in originalRecord.FieldIds)
      {
        string value = originalRecord.Get(fieldId);
        // Empty values are skipped, so cleared fields never reach the clone.
        if (!string.IsNullOrEmpty(value))
        {
          clone.Set(fieldId, value);
        }
      }
      // This must run after copying, because it overwrites copied values.
      ClearFields(clone);
      // The clone is created together with the collected links; its Uid is only valid after this
      // call.
      clone.New(allLinks);

      DuplicateRecordUid = clone.Uid;
    }
    private bool ExcludeLink(ILinkSchema link)
    {
      if (this.IgnoreLinkMode == DuplicateIgnoreLinkMode.All)
      {
        return true;
      }

      return (this.IgnoreLinkMode == DuplicateIgnoreLinkMode.Custom) && this.CustomLinkToExclude(link);
    }

    private bool CustomLinkToExclude(ILinkSchema link)
    {
      // search excact match (infoarea.linkid)
      bool result = this.IgnoreCustomLinks.Contains(new DuplicateIgnoreCustomLink{InfoAreaId = link.DestinationInfoAreaId, LinkId = link.LinkId});
      // Link id 0 also matches an entry with id -1, so an entry like (AD, -1) excludes the default
      // link to AD.
      if (!result && link.LinkId == 0)
      {
        // also search infoareaid, where any id is alowed in equal and below 0
        result = this.IgnoreCustomLinks.Contains(new DuplicateIgnoreCustomLink{InfoAreaId = link.DestinationInfoAreaId, LinkId = -1});
      }
      return result;
    }

    #region Private ...
    private void Dispose(bool isDisposing)
    {
      if ((_isDisposed) || (!isDisposing))
      {
        return;
      }

      // unregister from this info area service ...
      InfoArea = null;

      // we're done, nothing will work if we get here again ...
      _isDisposed = true;
    }

    private void OnPreExecute()
    {
      if (PreExecute != null)
      {
        PreExecute(this, EventArgs.Empty);
      }
    }

    private void OnPostExecute()
    {
      if (PostExecute != null)
      {
        PostExecute(this, EventArgs.Empty);
      }
    }

    private void ClearFields(IBusinessObject bo)
    {
      var uid = bo.Uid;
      // Person and contact number fields are always blanked, because they are generated anew for
      // the copy.
      switch (uid.InfoAreaId)
      {
        case "KP":
          bo.Set(PersonFieldIds.PeGrp, String.Empty);
          bo.Set(PersonFieldIds.PeNo, String.Empty);
          bo.Set(PersonFieldIds.KpGrp, String.Empty);
          bo.Set(PersonFieldIds.KpNo, String.Empty);
          break;
        case "PE":
          bo.Set(0, String.Empty);
          bo.Set(1, String.Empty);
          break;
      }

      // Fields to ignore. 
      if (IgnoreFields == null)
      {
        return;
      }

      var infoAreaService = InfoArea.Services.GetInfoAreaService(uid.InfoAreaId);
      var ignoredFieldIds = new List<int>();
      // Names are mapped to field ids using the target info area before they are blanked.
      ignoredFieldIds.Include(IgnoreFields.Select(infoAreaService.ToFieldId));

      foreach (var ignoredFieldId in ignoredFieldIds)
      {
        bo.Set(ignoredFieldId, String.Empty);
      }
    }
    #endregion
  }
}
