namespace update.Lib.Logging.Writers
{
  using System;
  using System.Xml;
  using Xml;

  public abstract class LogWriterBase : ILogWriter
  {
    /// <summary>
    /// Gets or sets the name of this instance of <see cref="LogWriterBase"/>.
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// Writes an object message into log.
    /// </summary>
    /// <param name="message"></param>
    public abstract void Write(object message);

    public abstract void Close();

    /// <summary>
    /// Opens the log writer using the specified XML <paramref name="settingsNode"/>.
    /// </summary>
    /// <param name="settingsNode">Settings node.</param>
    public virtual void Open(XmlNode settingsNode)
    {
      Requires.NotNull(settingsNode, "settingsNode");

      // A name is required only when the node carries attributes. Otherwise the existing Name is
      // kept.
      if (settingsNode.Attributes != null)
      {
        var nameAttribute = settingsNode.Attributes["name"];

        if (nameAttribute == null || string.IsNullOrEmpty(nameAttribute.Value))
        {
          throw new ArgumentException("Failed to open log writer! Missing or empty attribute 'name'", "settingsNode");
        }

        Name = nameAttribute.Value;
      }
    }

    /// <summary>
    /// No validation here. CreateDefault passes "NULL", and LogChannel uses "default" when Name is
    /// null.
    /// </summary>
    public virtual void Open(string name)
    {
      Name = name;
    }
  }
}
