namespace Evbefen
{

  using Serilog;
  using Serilog.Core;
  using System;
  using System.IO;

  /// <summary>
  /// Setups and handles the log registration for the application.
  /// </summary>
  public class Logs
  {
    #region Public Constants

    /// <summary>
    /// Date format of the log record.
    /// </summary>
    public const string DATE_FORMAT_LOG = "yyyy/MM/dd HH:mm:ss";

    #endregion

    #region Public Properties

    private static Logger fLogger;
    /// <summary>
    /// Gets the Log of the Application Domain.
    /// </summary>
    public static Logger Logger
    {
      get
      {
        if (fLogger == null)
        {
          // The lookup runs only while fLogger is null, so a logger stored in the domain later is
          // not picked up. The fallback has no sinks, so its writes go nowhere.
          fLogger = AppDomain.CurrentDomain.GetData("Logger") as Logger ?? new LoggerConfiguration().CreateLogger();
        }
        return fLogger;
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Registers an error log.
    /// </summary>
    /// <param name="aException">
    /// The exception to register.
    /// </param>
    /// <param name="aForce">
    /// Registers given exception event.
    /// </param>
    public static void Emit(Exception aException, bool aForce = false)
    {

      if (aForce)
      {
        Logger.Error(aException, "Message: {Message}. Debug Info: {StackTrace}.", aException.Message, aException.StackTrace);
      }
      // The debug file always gets the error, whether or not aForce is set.
      Debug($"Error Message: {aException.Message}. Debug Info: {aException.StackTrace}.");

      // Walks the whole inner chain, writing one debug line per level, innermost last.
      while (aException.InnerException != null)
      {
        // If there's any inner exception, register it too.
        Debug($"Inner Error Message: {aException.InnerException.Message}. Debug Info: {aException.InnerException.StackTrace}.");
        aException = aException.InnerException;
      }
    }

    /// <summary>
    /// Registers an information log.
    /// </summary>
    /// <param name="aLog">
    /// The log to register.
    /// </param>
    /// <param name="aForce">
    /// Registers given information event.
    /// </param>
    public static void Emit(string aLog, bool aForce = false)
    {

      if (aForce)
      {
        Logger.Information(aLog);
      }
      Debug($"Information: {aLog}");
    }

    /// <summary>
    /// Registers a warning log.
    /// </summary>
    /// <param name="aLog">
    /// The log to register.
    /// </param>
    public static void Warn(string aLog)
    {
      Logger.Warning(aLog);
      Debug($"Warning: {aLog}.");
    }

    static object fSync = new object();

    /// <summary>
    /// Appends a log to the debug file.
    /// </summary>
    /// <param name="aMessage">
    /// The log to register.
    /// </param>
    public static void Debug(string aMessage)
    {

      try
      {
        // Serializes appends from threads in this process so lines do not interleave.
        lock (fSync)
        {
          File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "debug.log"), $"{DateTime.Now.ToString(DATE_FORMAT_LOG)} {aMessage}{Environment.NewLine}");
        }
      }
      catch
      {
        return;
      }
    }

    #endregion

  }

}
