// Stand-in for the analysis engine ZENLELIX.SAPFire, which is installed beside the driver and is
// not in this repository: only what the driver calls, written from its callers.
using System;

namespace ZENLELIX.SAPFire
{
  /// <summary>
  /// What a run reports to: its begin and end, progress, messages and errors, and cancel checks,
  /// each tagged with the run.
  /// </summary>
  public interface ICallback
  {
    void AdviseBegin(int iTagRun);

    void AdviseFinalize(int iTagRun, int kComplete);

    void AdviseUpdateMax(int iTagRun, int iProgressMax);

    Boolean AdviseUpdateAndCheckCancel(int iTagRun, int iProgressCurrent, string sMsg, int kMsg, int kCancel);

    void AdvisePostMessage(int iTagRun, string sMsg, int kMsg);

    void AdviseEnd(int iTagRun, int kComplete, String sMsg, int kMsg);

    Boolean AdviseCheckCancel(int iTagRun, int kCancel);

    void HandleError(int iTagRun, string sMsg, int kMsg);
  }
}
