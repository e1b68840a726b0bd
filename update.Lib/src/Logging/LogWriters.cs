namespace update.Lib.Logging
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Xml;

  /// <summary>
  /// The named writers of a log. A writer is created on first use and created again after <see cref="Close"/>.
  /// </summary>
  public sealed class LogWriters : IDisposable
  {
    private readonly Dictionary<string, Func<string, ILogWriter>> _factories = new Dictionary<string, Func<string, ILogWriter>>();
    private readonly Dictionary<string, ILogWriter> _writers = new Dictionary<string, ILogWriter>();

    public int Count
    {
      get { lock (_factories) return _factories.Count; }
    }

    /// <summary>
    /// Returns the writer, creating it if needed; null when it cannot be created.
    /// </summary>
    public ILogWriter this[string name]
    {
      get
      {
        lock (_factories)
        {
          ILogWriter writer;
          Func<string, ILogWriter> factory;

          if (_writers.TryGetValue(name, out writer) || !_factories.TryGetValue(name, out factory))
          {
            return writer;
          }

          try
          {
            writer = factory(name);
          }
          catch
          {
            return null;
          }

          if (writer != null)
          {
            _writers[name] = writer;
          }

          return writer;
        }
      }
    }

    public LogWriters Add(string name, Func<string, ILogWriter> factory)
    {
      lock (_factories)
      {
        _factories[name] = factory;
        _writers.Remove(name);
      }

      return this;
    }

    /// <summary>
    /// Adds a writer from its settings: &lt;Writer type="..." name="..." .../&gt;.
    /// </summary>
    public LogWriters Add(XmlElement node)
    {
      var name = node.GetAttribute("name");
      var typeName = node.GetAttribute("type");

      if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(typeName))
      {
        throw new ArgumentException("Missing or empty attribute 'name' or 'type' of <Writer />.", "node");
      }

      return Add(name, n =>
      {
        var writer = ActivatorTools.CreateInstance(typeName) as ILogWriter;

        if (writer == null)
        {
          throw new LogException(string.Format(CultureInfo.InvariantCulture, "The type '{0}' does not implement the required interface 'ILogWriter'.", typeName));
        }

        writer.Open(node);
        return writer;
      });
    }

    public bool Contains(string name)
    {
      lock (_factories) return _factories.ContainsKey(name);
    }

    public void Close(string name)
    {
      ILogWriter writer;

      lock (_factories)
      {
        if (!_writers.TryGetValue(name, out writer))
        {
          return;
        }

        _writers.Remove(name);
      }

      writer.Close();
    }

    public void Dispose()
    {
      List<string> names;

      lock (_factories) names = new List<string>(_writers.Keys);

      foreach (var name in names)
      {
        Close(name);
      }
    }
  }
}
