using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Core.Contracts;
using update.Crm.Links;
using update.Lib.Contracts;

namespace update.Crm.InfoAreaServices
{
  /// <summary>
  /// Searches for addresses matching a business object. Its own links and the extra Links are
  /// merged into write links before the search runs.
  /// </summary>
  [Export(typeof(IFindAddressCommand))]
  internal sealed class FindAddressCommand : IFindAddressCommand
  {
    #region Fields

    private bool _isDisposed;
    #endregion

    #region IFindAddressCommand
    public event EventHandler PreExecute;
    public event EventHandler PostExecute;

    /// <summary>
    /// Gets the parent info area service of this command instance.
    /// </summary>
    /// <value>
    /// The parent <see cref="IInfoAreaService"/> of this command.
    /// </value>
    public IInfoAreaService InfoArea { get; private set; }

    /// <summary>
    /// Gets or sets the <see cref="IBusinessObject"/> describing the address to find.
    /// </summary>
    public IBusinessObject BusinessObject { get; set; }

    /// <summary>
    /// Gets or sets the links of the address to find.
    /// </summary>
    /// <value>
    /// A collection of <see cref="IBusinessObjectLink"/>s combined with the links of the 
    /// <see cref="IBusinessObject"/>. 
    /// </value>
    public IList<IBusinessObjectLink> Links { get; set; }
    /// <summary>
    /// Holds the result of the last Execute and is also returned from it.
    /// </summary>
    public IList<FindAddressResponseItem> Responses { get; set; }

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
    /// Disposes any resources owned by this instance.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this); // http://www.codeproject.com/Articles/15360/Implementing-IDisposable-and-the-Dispose-Pattern-P
    }
    #endregion


    public IList<FindAddressResponseItem> Execute()
    {
      OnPreExecute();

      // Requires Init and a non-null BusinessObject; the record id is passed along to the cursor.
      var cursor = new Data.FindAddressCursor(InfoArea.Services)
      {
        Links    = LinkTools.BuildWriteLinks(BusinessObject, Links),
        RecordId = BusinessObject.RecordId
      };
      
      Responses = cursor.Execute(BusinessObject);

      OnPostExecute();
      return Responses;
    }

    #region Private ...
    /// <summary>
    /// After disposal InfoArea is null, so Execute can no longer be used.
    /// </summary>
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
    #endregion

    #region ICommand ...
    /// <summary>
    /// Triggered by CRM automatically called when the command is executed.
    /// </summary>
    void ICommand.Execute()
    {
      // The non-generic command entry point discards the returned responses.
      Execute();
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
    #endregion
  }
}
