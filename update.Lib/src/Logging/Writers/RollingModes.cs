namespace update.Lib.Logging.Writers
{
  using System;

  /// <summary>
  /// When a <see cref="FileLogWriter"/> backs up its file: past a size, on a new day, at start-up.
  /// </summary>
  [Flags]
  public enum RollingModes
  {
    None = 0,
    Size = 1,
    Date = 2,
    Startup = 4
  }
}
