/*
 * Creates, keeps and releases one shared set of handler instances, held in static fields for the
 * whole process. StartObserving constructs each handler and calls Init on it with the same service
 * locator; the document key and document owner handlers are each created twice, once with "D1" and
 * once with "D2". StopObserving disposes every handler that is still set and clears its field.
 */
namespace update.Crm.Events
{
  using update.Lib.Contracts.Services;

  /// <summary>
  /// Defines a set of built-in CRM kernel event handlers.
  /// </summary>
  static class BuiltInEventHandlers
  {
    static PrivatePersonEventHandler _privatePersonEvents;
    static DocumentKeyEventHandler _documentKeyEvents;
    static DocumentKeyEventHandler _customerDocumentKeyEvents;
    static DocumentOwnerEventHandler _documentOwnerEvents;
    static DocumentOwnerEventHandler _customerDocumentOwnerEvents;
    static MainPersonEventHandler _mainPersonEvents;

    /// <summary>
    /// Starts observing built-in event handlers.
    /// </summary>
    /// <param name="services">A service locator instance that may provide
    /// services required by the implemented event handlers.</param>
    public static void StartObserving(IServiceLocator services)
    {
      // Each handler is initialized right after it is constructed, so no field ever holds an
      // instance that was not given the services.
      _privatePersonEvents = new PrivatePersonEventHandler();
      _privatePersonEvents.Init(services);

      _documentKeyEvents = new DocumentKeyEventHandler("D1");
      _documentKeyEvents.Init(services);

      _customerDocumentKeyEvents = new DocumentKeyEventHandler("D2");
      _customerDocumentKeyEvents.Init(services);

      _documentOwnerEvents = new DocumentOwnerEventHandler("D1");
      _documentOwnerEvents.Init(services);

      _customerDocumentOwnerEvents = new DocumentOwnerEventHandler("D2");
      _customerDocumentOwnerEvents.Init(services);

      _mainPersonEvents = new MainPersonEventHandler();
      _mainPersonEvents.Init(services);
    }

    /// <summary>
    /// Stops observing built-in event handlers.
    /// </summary>
    public static void StopObserving()
    {
      // Each field is checked for null before it is disposed. This makes StopObserving do nothing
      // for handlers that were never started or were already stopped, so calling it twice or
      // before StartObserving is harmless.
      if (_privatePersonEvents != null)
      {
        _privatePersonEvents.Dispose();
        _privatePersonEvents = null;
      }

      if (_documentKeyEvents != null)
      {
        _documentKeyEvents.Dispose();
        _documentKeyEvents = null;
      }

      if (_customerDocumentKeyEvents != null)
      {
        _customerDocumentKeyEvents.Dispose();
        _customerDocumentKeyEvents = null;
      }

      if (_documentOwnerEvents != null)
      {
        _documentOwnerEvents.Dispose();
        _documentOwnerEvents = null;
      }

      if (_customerDocumentOwnerEvents != null)
      {
        _customerDocumentOwnerEvents.Dispose();
        _customerDocumentOwnerEvents = null;
      }

      if (_mainPersonEvents != null)
      {
        _mainPersonEvents.Dispose();
        _mainPersonEvents = null;
      }
    }
  } // class
} // namespace
