using System;
using System.Activities;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using update.Lib.Logging;

namespace update.Lib.Services.Activities {
  /// <summary>
  /// An activity that returns all the text contained in a file.
  /// </summary>
  public sealed class ReadFile : CodeActivity<string> {
    /// <summary>
    /// Gets or sets the name of the file to read.
    /// !!!WARNING!!! Reading files is relative to base directory. If there is a root {\..\} than it should be replaced with {\}.
    /// </summary>
    [RequiredArgument]
    public InArgument<string> FileName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether s logging of loaded data or processing steps is enabled.
    /// </summary>
    [DefaultValue(false)]
    public InArgument<bool> LoggingEnabled { get; set; }

    protected override string Execute(CodeActivityContext context) {
      var fileName = context.GetValue(FileName);
      var log = context.GetValue(LoggingEnabled);

      if (log) {
        Log.Current.Info(LogFacilities.ReadFileActivity, "Parameters:");
        Log.Current.Info(LogFacilities.ReadFileActivity, String.Format(CultureInfo.InvariantCulture, "FileName: {0}", fileName));
      }

      // Checked after logging so the empty argument still appears in the log.
      if (String.IsNullOrEmpty(fileName))
        throw new ArgumentException("Failed to read file! The required argument 'FileName' is null or empty.");

      // Variables such as %TEMP% are expanded before deciding whether the path is rooted.
      fileName = Environment.ExpandEnvironmentVariables(fileName);

      if (log)
        Log.Current.Info(LogFacilities.ReadFileActivity, String.Format(CultureInfo.InvariantCulture, "FileName expanded with environment variables: {0}", fileName));

      // Relative paths resolve against the application base directory, not the current working
      // directory.
      if (!Path.IsPathRooted(fileName)) {
        fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        if (log)
          Log.Current.Info(LogFacilities.ReadFileActivity, String.Format(CultureInfo.InvariantCulture, "FileName with rooted path: {0}", fileName));
      }

      if (log)
        Log.Current.Info(LogFacilities.ReadFileActivity, "Reading file content.");

      string data = File.ReadAllText(fileName);

      if (log) {
        // With logging enabled the whole file content is written to the log.
        Log.Current.Info(LogFacilities.ReadFileActivity, String.Format(CultureInfo.InvariantCulture, "File content:\n\r {0}", data));
        Log.Current.Info(LogFacilities.ReadFileActivity, "Reading file content finished.");
      }

      return data;
    }
  }
}
