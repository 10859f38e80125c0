// Stand-in for the analysis engine ZENLELIX.SAPFire, which is installed beside the driver and is
// not in this repository: only what the driver calls, written from its callers.
using System;
using System.IO;

namespace ZENLELIX.SAPFire
{
  /// <summary>
  /// Runs a model's analyses, one after another, and connects a run to the host process.
  /// </summary>
  public class cScheduler
  {
    public Boolean CanLogRunTime { get; set; }

    /// <summary>
    /// Connects to the host process, which here is the file at sEnginePath; a file that can't be
    /// opened for appending throws.
    /// </summary>
    public ICallback ConnectToServer(string sEnginePath)
    {
      return new cServerCallback(sEnginePath);
    }
  }

  /// <summary>
  /// Stands in for the host process: each call appends one line to the host's file, the method's
  /// name and its arguments; cancellation is never requested.
  /// </summary>
  internal class cServerCallback : ICallback
  {
    private readonly string sPath_;

    public cServerCallback(string sPath)
    {
      sPath_ = sPath;

      File.AppendAllText(sPath_, "");
    }

    public void AdviseBegin(int iTagRun)
    {
      Send("AdviseBegin", iTagRun);
    }

    public void AdviseFinalize(int iTagRun, int kComplete)
    {
      Send("AdviseFinalize", iTagRun, kComplete);
    }

    public void AdviseUpdateMax(int iTagRun, int iProgressMax)
    {
      Send("AdviseUpdateMax", iTagRun, iProgressMax);
    }

    public Boolean AdviseUpdateAndCheckCancel(int iTagRun, int iProgressCurrent, string sMsg, int kMsg, int kCancel)
    {
      Send("AdviseUpdateAndCheckCancel", iTagRun, iProgressCurrent, sMsg, kMsg, kCancel);

      return false;
    }

    public void AdvisePostMessage(int iTagRun, string sMsg, int kMsg)
    {
      Send("AdvisePostMessage", iTagRun, sMsg, kMsg);
    }

    public void AdviseEnd(int iTagRun, int kComplete, String sMsg, int kMsg)
    {
      Send("AdviseEnd", iTagRun, kComplete, sMsg, kMsg);
    }

    public Boolean AdviseCheckCancel(int iTagRun, int kCancel)
    {
      Send("AdviseCheckCancel", iTagRun, kCancel);

      return false;
    }

    public void HandleError(int iTagRun, string sMsg, int kMsg)
    {
      Send("HandleError", iTagRun, sMsg, kMsg);
    }

    private void Send(string sMethod, params object[] args)
    {
      File.AppendAllText(sPath_, sMethod + "(" + String.Join(", ", args) + ")" + Environment.NewLine);
    }
  }
}
