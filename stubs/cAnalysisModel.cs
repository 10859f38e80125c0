// Stand-in for the analysis engine ZENLELIX.SAPFire, which is installed beside the driver and is
// not in this repository: only what the driver calls, written from its callers.
using System;
using System.IO;

namespace ZENLELIX.SAPFire
{
  /// <summary>
  /// An analysis model read from its file, which holds one model object a line; it is run through
  /// the registered callback, or printed to the engine's log.
  /// </summary>
  public class cAnalysisModel
  {
    public enum eTypeMode
    {
      Mode_Design_RC
    }

    public enum eTypeProcess
    {
      Process_Analysis_Advise_Run
    }

    public enum eTypeThread
    {
      Thread_Current
    }

    private const int TAG_RUN = 1;

    private string[] objects_ = new string[0];
    private ICallback callback_;

    public string FileName { get; set; }

    public eTypeMode TypeMode { get; set; }

    public eTypeProcess TypeProcess { get; set; }

    public eTypeThread TypeThread { get; set; }

    public Boolean RunningInSeparateProcess { get; set; }

    public Boolean SaveAfterRun { get; set; }

    public cScheduler Scheduler { get; private set; }

    public void ReadSelf()
    {
      objects_ = File.ReadAllLines(FileName);
    }

    public cScheduler SetSchedulerSerial()
    {
      Scheduler = new cScheduler();

      return Scheduler;
    }

    public void RegisterIntraProcessCallback(ICallback callback)
    {
      callback_ = callback;
    }

    public void RegisterInterProcessCallback(ICallback callback)
    {
      callback_ = callback;
    }

    public void UnregisterCallback()
    {
      callback_ = null;
    }

    /// <summary>
    /// Analyses the objects in turn, reporting each to the callback and writing a line for it to
    /// cServer.OutFileName.
    /// </summary>
    public void Run()
    {
      callback_.AdviseBegin(TAG_RUN);

      callback_.AdviseUpdateMax(TAG_RUN, objects_.Length);

      using (StreamWriter outFile = new StreamWriter(cServer.OutFileName))
      {
        for (int i = 0; i < objects_.Length; i++)
        {
          callback_.AdviseUpdateAndCheckCancel(TAG_RUN, i + 1, "Analysing " + objects_[i], 1, 0);

          outFile.WriteLine(objects_[i] + ": analysed");
        }
      }

      if (SaveAfterRun)
      {
        File.WriteAllLines(FileName, objects_);
      }

      callback_.AdviseEnd(TAG_RUN, 0, "Analysed " + objects_.Length + " objects", 1);

      callback_.AdviseFinalize(TAG_RUN, 0);
    }

    public void HandleError(string sMsg, int kMsg)
    {
      callback_.HandleError(TAG_RUN, sMsg, kMsg);
    }

    public void PrintSelf()
    {
      TextWriter log = cServer.Log;

      log.WriteLine("Analysis model " + FileName);
      log.WriteLine(" TypeMode = " + TypeMode);
      log.WriteLine(" TypeProcess = " + TypeProcess);
      log.WriteLine(" TypeThread = " + TypeThread);
      log.WriteLine(" Objects = " + objects_.Length);

      foreach (string sObject in objects_)
      {
        log.WriteLine("  " + sObject);
      }
    }
  }
}
