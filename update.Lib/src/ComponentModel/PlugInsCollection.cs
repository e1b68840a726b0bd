/*
 * Holds plug-in entries described by PlugInType, each with an optional instance, assembly and XML
 * settings, and drives them through the plug-in lifecycle. Entries usually come from PlugIn
 * elements parsed by ParsePlugIns and then go through Add, which creates instances for entries
 * that name a type. Init must come before Load: it registers each entry's assembly with the
 * container's IServiceFactory and initializes the instance. Load then loads instances in insertion
 * order, and Clear disposes them in reverse. A failing optional plug-in is logged as a warning and
 * skipped, while a required one, or any state-corrupting exception, is rethrown.
 */
namespace update.Lib.ComponentModel
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Reflection;
  using System.Xml;
  using System.Xml.XPath;
  using Contracts.Hosting;
  using Contracts.Services;
  using Extensions;
  using Logging;

  public class PlugInsCollection : ICollection<IPlugIn>
  {
    private readonly List<PlugInType> _plugIns = new List<PlugInType>();

    public void Add(IEnumerable<PlugInType> plugIns)
    {
      // Entries with neither Type nor Assembly are dropped without a log entry. Assembly-only
      // entries are kept without an instance, so Init can still register their assembly with the
      // service factory.
      if (plugIns == null || plugIns.Count() == 0) {
        return;
      }

      Log log = Log.Current;
      foreach (PlugInType plugIn in plugIns) {
        if (plugIn.Type != null) {
          // type is set - not resolved from its assembly
          try {
            // The instance is created from TypeString rather than from the resolved Type. An
            // optional entry that fails here is skipped entirely, not added without an instance.
            IPlugIn instance = ActivatorTools.CreateInstance(plugIn.TypeString) as IPlugIn;
            if (instance == null) {
              throw new InvalidOperationException(
                String.Format(CultureInfo.InvariantCulture, "Unable to create IPlugIn from type '{0}'.", plugIn.TypeString));
            }
            plugIn.Instance = instance;
          } catch (Exception error) {
            log.Write(LogFacilities.Default, plugIn.IsRequired ? LogLevel.Error : LogLevel.Warning, 
              String.Format(CultureInfo.InvariantCulture, "Failed to create instance of plug in '{0}'. Continuing ...", plugIn.TypeString),
              error);
            if (error.IsCorruptingState()
                || plugIn.IsRequired) {
              throw;
            }
            continue;
          }
          Add(plugIn);
        } else if (plugIn.Assembly != null) {
          Add(plugIn);
        }
      }
    }

    public void Add(XPathNavigator plugInsNavigator)
    {
      Add(ParsePlugIns(plugInsNavigator));
    }

    public IEnumerable<PlugInType> ParsePlugIns(XPathNavigator plugInsNavigator)
    {
      if (plugInsNavigator == null) {
        return new PlugInType[0];
      }

      List<PlugInType> plugIns = new List<PlugInType>();
      Log log = Log.Current;
      // Only direct PlugIn children are read. For example, <PlugIn assembly="X" required="false"/>
      // yields an optional assembly-only entry, while an element with neither attribute adds
      // nothing.
      foreach (XPathNavigator subNavigator in plugInsNavigator.SelectChildren("PlugIn", String.Empty)) {
        string typeString = subNavigator.GetAttribute("type", String.Empty);
        string assemblyString = subNavigator.GetAttribute("assembly", String.Empty);
        string requiredString = subNavigator.GetAttribute("required", String.Empty);
        // A missing or empty required attribute means required. Any other value goes through
        // XmlConvert.ToBoolean, which accepts true, false, 1 and 0 and otherwise throws; that
        // happens before the try below.
        bool isRequired = String.IsNullOrEmpty(requiredString) || XmlConvert.ToBoolean(requiredString); // default: required
        try {
          // The type attribute wins when both attributes are set, and the entry's Assembly is then
          // taken from the resolved type.
          if (!String.IsNullOrEmpty(typeString)) {
            Type type = ActivatorTools.GetType(typeString);
            if (type == null) {
              throw new InvalidOperationException(
                String.Format(CultureInfo.InvariantCulture, "Unable to create IPlugIn from type '{0}'.", typeString));
            }
            // type is set - not resolved from its assembly
            plugIns.Add(new PlugInType {IsRequired = isRequired, Assembly = type.Assembly, XmlSettings = subNavigator, Type = type, TypeString = typeString});
          } else if (!String.IsNullOrEmpty(assemblyString)) {
            Assembly assembly = ActivatorTools.GetAssembly(assemblyString);
            plugIns.Add(new PlugInType {IsRequired = isRequired, Assembly = assembly, XmlSettings = subNavigator});
          }
        } catch(Exception error) {
            log.Write(LogFacilities.Default, isRequired ? LogLevel.Error : LogLevel.Warning,
              String.Format(CultureInfo.InvariantCulture, "Failed to create instance of plug in '{0}'. Continuing ...", typeString),
              error);
            if (error.IsCorruptingState() || isRequired) {
              throw;
            }
        }
      }
      return plugIns;
    }

    public void Init(IServiceContainer services)
    {
      if (services == null) 
        throw new ArgumentNullException("services");
      IServiceFactory factory = services.Get<IServiceFactory>();
      Log log = Log.Current;
      foreach(PlugInType plugIn in _plugIns) {
        try {
          // The entry's assembly is registered before its instance is initialized. When
          // registration fails for an optional entry, its instance is still initialized.
          factory.Register(plugIn.Assembly, true);
        } catch (Exception error) {
          log.Write(LogFacilities.Default, plugIn.IsRequired ? LogLevel.Error : LogLevel.Warning, 
            String.Format(CultureInfo.InvariantCulture, "Failed to register exports in plug in '{0}'. Continuing ...", plugIn),
            error);
          if (error.IsCorruptingState() || plugIn.IsRequired) {
            throw;
          }
        }
        if (plugIn.Instance != null) {
          try {
            log.Info(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Initializing plug in '{0}'.", plugIn));
            plugIn.Instance.Init(services, plugIn.XmlSettings);
          } catch(Exception error) {
            log.Write(LogFacilities.Default, plugIn.IsRequired ? LogLevel.Error : LogLevel.Warning, 
              String.Format(CultureInfo.InvariantCulture, "Failed to load plug in '{0}'. Continuing ...", plugIn),
              error);
            if (error.IsCorruptingState() || plugIn.IsRequired) {
              throw;
            }
          }
        }
      }
    }

    public void Load()
    {
      Log log = Log.Current;
      foreach(PlugInType plugIn in _plugIns) {
        // Entries without an instance are skipped. When an optional plug-in fails to load, the
        // failure is logged and the loop moves on to the next entry.
        if (plugIn.Instance != null) {
          log.Info(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Loading plug in '{0}'.", plugIn));
          try {
            plugIn.Instance.Load();
          } catch(Exception error) {
            log.Write(LogFacilities.Default, plugIn.IsRequired ? LogLevel.Error : LogLevel.Warning,
              String.Format(CultureInfo.InvariantCulture, "Plug in '{0}' failed to load. Continuing ...", plugIn),
              error);
            if (error.IsCorruptingState() || plugIn.IsRequired) {
              throw;
            }
          }
        }
      }
    }

    public void Dispose()
    {
      Clear();
    }

    public IEnumerator<IPlugIn> GetEnumerator()
    {
      // Yields each entry's Instance, which is null for assembly-only entries; Count and CopyTo
      // include those entries as well.
      return _plugIns.Select(p => p.Instance).GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public void Add(IPlugIn item)
    {
      if (item == null)
        throw new ArgumentNullException("item");
      // Wraps the instance in an entry with no assembly, type or settings.
      Add(new PlugInType {Instance = item});
    }

    public void Clear()
    {
      Log log = Log.Current;
      // Disposes in reverse order of addition, so later plug-ins go first. Dispose failures are
      // only logged, even for required plug-ins, unless they corrupt state; in that case the
      // rethrow skips the final clearing of the list.
      foreach (PlugInType plugIn in _plugIns.AsEnumerable().Reverse()) {
        if (plugIn.Instance != null) {
          log.Info(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Plug in '{0}' is being disposed...", plugIn));
          try {
            plugIn.Instance.Dispose();
          } catch(Exception error) {
            log.Warning(LogFacilities.Default, String.Format(CultureInfo.InvariantCulture, "Failed to dispose plug in '{0}'. Continuing ...", plugIn), error);
            if (error.IsCorruptingState()) {
              throw;
            }
          }
        }
      }
      _plugIns.Clear();
    }

    public bool Contains(IPlugIn item)
    {
      // Contains and Remove match Instance by reference, and Remove drops only the first matching
      // entry.
      return _plugIns.Exists(p => ReferenceEquals(p.Instance, item));
    }

    public void CopyTo(IPlugIn[] array, int arrayIndex)
    {
      _plugIns.Select(p => p.Instance).ToList().CopyTo(array, arrayIndex);
    }

    public bool Remove(IPlugIn item)
    {
      int index = _plugIns.FindIndex(p => ReferenceEquals(p.Instance, item));
      if (index >= 0) {
        _plugIns.RemoveAt(index);
      }
      return index >= 0;
    }

    public int Count {
      get { return _plugIns.Count; }
    }

    public bool IsReadOnly {
      get { return false; }
    }

    private void Add(PlugInType item)
    {
      if (item == null)
        throw new ArgumentNullException("item");
      _plugIns.Add(item);
    }
  }
}
