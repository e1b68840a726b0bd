/*
 * Decides whether a message passes, in two stages that Log and LogChannel call in turn: first by
 * facility and level, then by the formatted message. The threshold is LogLevelOverride when set
 * and LogLevel otherwise. Four optional regexes, loaded from XML attributes and matched without
 * regard to case, include or exclude facility names and message strings.
 */
namespace update.Lib.Logging
{
  using System;
  using System.Text.RegularExpressions;
  using System.Xml;
  using Xml;

  public class LogFilter : IIsLogged
  {
    public LogFilter()
    {
      // A new filter uses a Debug threshold until Load or the setter changes it.
      LogLevel = LogLevel.Debug;
    }

    public LogLevel LogLevel { get; set; }

    public LogLevel? LogLevelOverride { get; set; }

    public Regex ExcludeFacilities { get; set;  }

    public Regex ExcludeMessages { get; set; }

    public Regex IncludeFacilities { get; set; }
    
    public Regex IncludeMessages { get; set; }

    /// <summary>
    /// Configures logging.
    /// </summary>
    /// <param name="node">The node containing level node.</param>
    /// <exception cref="ArgumentNullException">node - Settings node is not specified.</exception>
    public void Load(XmlElement node)
    {
      if (node == null)
      {
        throw new ArgumentNullException("node");
      }

      // The value must name a LogLevel member, or Enum.Parse throws ArgumentException; without the
      // attribute, the current LogLevel is kept.
      XmlAttribute attribute = node.Attributes["logLevel"];

      if (attribute != null)
      {
        LogLevel = (LogLevel)Enum.Parse(typeof(LogLevel), attribute.Value);
      }

      attribute = node.Attributes["facilityFilter"];
      // All four regexes are reset before reading, so reloading from a node that lacks an
      // attribute clears a pattern loaded earlier.
      IncludeFacilities = null;
      ExcludeFacilities = null;
      IncludeMessages = null;
      ExcludeMessages = null;

      // An empty attribute value counts as absent.
      if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
      {
        IncludeFacilities = new Regex(attribute.Value, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
      }

      attribute = node.Attributes["facilityFilterExclude"];

      if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
      {
        ExcludeFacilities = new Regex(attribute.Value, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
      }
      
      attribute = node.Attributes["messageFilter"];
      
      if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
      {
        IncludeMessages = new Regex(attribute.Value, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
      }

      attribute = node.Attributes["messageFilterExclude"];

      if (attribute != null && !string.IsNullOrEmpty(attribute.Value))
      {
        ExcludeMessages = new Regex(attribute.Value, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
      }
    }

    public bool IsLogged(LogFacility facility, LogLevel logLevel)
    {
      var currentLogLevel = CurrentLogLevel;

      // Disabled rejects everything, even facilities that set IgnoreLogLevel.
      if (currentLogLevel == LogLevel.Disabled)
      {
        return false;
      }

      if (logLevel > currentLogLevel)
      {
        // A null facility cannot bypass the threshold; a facility that passes the level check
        // still has to pass the Enabled and name checks below.
        if (facility == null || !facility.IgnoreLogLevel)
        {
          return false;
        }
      }

      if (facility == null)
      {
        return true;
      }

      if (!facility.Enabled)
      {
        return false;
      }

      // Facility names are matched through ToString(); include is tested before exclude, so a name
      // matching both patterns is rejected.
      if (IncludeFacilities != null && !IncludeFacilities.IsMatch(facility.ToString()))
      {
        return false;
      }

      if (ExcludeFacilities != null && ExcludeFacilities.IsMatch(facility.ToString()))
      {
        return false;
      }

      return true;
    }
    
    public bool IsLogged(object message)
    {
      if (message == null)
      {
        // A null formatter result is therefore never written by LogChannel.Write.
        return false;
      }

      var messageString = message as string;

      if (messageString == null)
      {
        // Non-string messages, such as structured entries, bypass the message regexes.
        return true;
      }

      if (IncludeMessages != null && !IncludeMessages.IsMatch(messageString))
      {
        return false;
      }

      if (ExcludeMessages != null && ExcludeMessages.IsMatch(messageString))
      {
        return false;
      }

      return true;
    }

    private LogLevel CurrentLogLevel
    {
      get
      {
        // For example, LogLevel Debug with override Error yields Error, and with no override it
        // yields Debug.
        return (LogLevelOverride.GetValueOrDefault(LogLevel));
      }
    }
  }
}
