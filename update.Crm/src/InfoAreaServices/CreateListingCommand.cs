using System;

using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Lib;
using update.Lib.Contracts;
using update.Lib.Extensions;

using IListing = update.Crm.Contracts.InfoAreaServices.IListing;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.InfoAreaServices
{
  /// <summary>
  /// Builds a listing for RecordId in this info area. It falls back to an empty listing when the
  /// session cannot create one.
  /// </summary>
  [Export(typeof(ICreateListingCommand))]
  internal sealed class CreateListingCommand : ICreateListingCommand
  {
    #region Fields

    private IInfoAreaService _infoArea;
    private bool             _isDisposed;
    #endregion

    #region ICreateListingCommand implementation ...

    /// <summary>
    /// Gets the parent info area service of this command.
    /// </summary>
    /// <value>
    /// The parent <see cref="IInfoAreaService"/> of this command.
    /// </value>
    public IInfoAreaService InfoArea => _infoArea;

    /// <summary>
    /// Gets or sets the record id.
    /// </summary>
    /// <value>
    /// The record id the listing is created for.
    /// </value>
    public RecordId RecordId { get; set; }

    /// <summary>
    /// Gets the listing created by this command.
    /// </summary>
    /// <value>
    /// A fully initialized <see cref="IListing"/>. 
    /// </value>
    public IListing Listing { get; private set; }

    /// <summary>
    /// Executes this command.
    /// </summary>
    /// <returns>
    /// A valid <see cref="IListing"/>, a new instance. 
    /// </returns>
    IListing ICreateListingCommand.Execute()
    {
      Execute();
      return Listing;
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

    #region IInfoAreaCommand implementation ...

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

      if (_infoArea != null)
      {
        throw new InvalidOperationException("This command has already been initialized.");
      }

      _infoArea = infoArea;
    }
    #endregion

    #region IDisposable implementation ...

    /// <summary>
    /// Disposes any resources owned by this instance.
    /// </summary>
    public void Dispose()
    {
      Dispose(isDisposing: true);
      GC.SuppressFinalize(this); // http://www.codeproject.com/Articles/15360/Implementing-IDisposable-and-the-Dispose-Pattern-P
    }
    #endregion

    /// <summary>
    /// Executes this command.
    /// </summary>
    public void Execute()
    {
      OnPreExecute();

      // The session is only used when it also implements IListingFactory; otherwise the fallback
      // below applies.
      var cursor = _infoArea.Services.Get<ISession>() as IListingFactory;

      if (cursor != null)
      {
        // The listing factory expects the base info area index and a 64-bit record id rather than
        // the string ids.
        int    infoAreaId = InfoArea.Schema.BaseInfoAreaIndex();
        Core.Contracts.IListing listing = cursor.CreateListing(infoAreaId, RecordId.ToInt64());
        Listing = ListingFactory.BuildListing(listing);
      }
      else
      {
        // Execute always assigns Listing, so the explicit interface method never returns a stale
        // value.
        Listing = ListingFactory.BuildListing();
      }

      OnPostExecute();
    }

    #region Private ...
    /// <summary>
    /// Disposal clears the info area, after which Execute fails; repeated calls do nothing.
    /// </summary>
    private void Dispose(bool isDisposing)
    {
      if ((_isDisposed) || (!isDisposing))
      {
        return;
      }

      // unregister from this info area service ...
      _infoArea = null;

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
    #endregion
  }
}
