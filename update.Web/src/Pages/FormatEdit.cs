/*
 * Loads the XML of a format owned by a record so the page can edit it. The record comes from the
 * request, and its info area service must implement IFormatOwner. An existing format's contents
 * are read through IFormatsService; otherwise a new format is created and the XML becomes the
 * default contents for its format type.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Formats;
using update.Crm.InfoAreaServices;
using update.Lib.Extensions;
using update.Web.Base;
using update.Web.Extensions;
using update.Web.Lib;
using update.Web.Base.Channels;

namespace update.Web.Pages
{
  [PageParameters]
  public class FormatEdit : BasePage
  {
    #region Parameters
    [PageParameter(Name = "FormatAlias", Required = true)]
    public string FormatAlias { get; set; }
    #endregion

    #region Public Properties
    protected string FormatXml { get; private set; }
    #endregion

    #region Private Fields
    private Format _format;
    #endregion

    #region Public Methods
    protected override void OnGet()
    {
      var serviceLocator = Services;
      var recordUid = Request.Params.GetRecordUid();
      string infoAreaId = recordUid.InfoAreaId;

      // Requests without an info area leave FormatXml null and the page renders without a format.
      if (string.IsNullOrEmpty(infoAreaId))
        return;
     
      var formatOwner = serviceLocator.GetInfoAreaService(infoAreaId) as IFormatOwner;
      if (formatOwner == null)
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Infoarea '{0}' has no format(s) attached to it.", infoAreaId));

      try
      {
        IFormatsService service = serviceLocator.Get<IFormatsService>();
        _format = formatOwner.LoadOwnedFormat(recordUid.RecordId, FormatAlias);

        // No stored format under this alias for the record, so a new unsaved one is created with
        // the alias.
        if (_format == null)
        {
          _format = formatOwner.NewFormat(FormatAlias);
        }
        else
        {
          IFormatContents<XmlFormatBody> contents = service.ReadContents<XmlFormatBody>(_format.Uid);
          FormatXml = contents.OuterXml();
        }
        // Covers both a newly created format and an existing one whose stored contents produced no
        // XML.
        if (FormatXml == null)
        {
          IFormatContents<XmlFormatBody> contents = service.CreateContents<XmlFormatBody>(_format.FormatType);
          FormatXml = contents.OuterXml();
        }
      }
      catch (CrmBaseException ex)
      {
        // Only CrmBaseException is shown to the user this way; other exceptions propagate to the
        // page's error handling.
        ErrorTools.Show(ex);
      }
    }
    #endregion
  }
}
