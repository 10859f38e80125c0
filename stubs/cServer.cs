// Stand-in for the analysis engine ZENLELIX.SAPFire, which is installed beside the driver and is
// not in this repository: only what the driver calls, written from its callers.
using System;
using System.IO;

namespace ZENLELIX.SAPFire
{
  /// <summary>
  /// The engine's global settings, the maker of analysis models, and the engine's log.
  /// </summary>
  public static class cServer
  {
    public enum eProgramType
    {
      Console
    }

    public enum eProgramLevel
    {
      AdvancedStandardRC7
    }

    private static StreamWriter logFile_;

    public static string ProgramLabel { get; set; }

    public static eProgramLevel ProgramLevel { get; set; }

    public static eProgramType ProgramType { get; set; }

    public static Boolean IsProgramForRelease { get; set; }

    /// <summary>
    /// The file that a run writes its results to.
    /// </summary>
    public static string OutFileName { get; set; }

    /// <summary>
    /// The engine's log: the file of LogToFile while it is open, else the console.
    /// </summary>
    internal static TextWriter Log
    {
      get { return logFile_ ?? System.Console.Out; }
    }

    public static cAnalysisModel CreateAnalysisModel()
    {
      return new cAnalysisModel();
    }

    public static void LogToFile(string sFileName)
    {
      logFile_ = new StreamWriter(sFileName) { AutoFlush = true };
    }

    public static void LogToConsole()
    {
      logFile_.Close();

      logFile_ = null;
    }
  }
}
