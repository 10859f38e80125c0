/*
 * Console implementation of ICallback that times a run from AdviseBegin, shows messages as console
 * lines or as the window title with elapsed time appended, and never asks to cancel. AdviseBegin
 * must come first, since every method except AdviseUpdateMax uses the stopwatch it creates.
 */
using System;
using ZENLELIX.SAPFire;

namespace ZENLELIX.SAPFire.Driver
{
  internal class cCallback : ICallback
  {
    /// <summary>
    /// Base title without the time suffix, so each refresh appends a fresh time instead of stacking
    /// them.
    /// </summary>
    private string sTitle_ = "";
    private System.Diagnostics.Stopwatch sw_;

    public void AdviseBegin(int iTagRun)
    {
      sTitle_ = Console.Title;

      sw_ = System.Diagnostics.Stopwatch.StartNew();

      Console.WriteLine("cCallback::AdviseBegin()");
    }

    public void AdviseFinalize(int iTagRun, int kComplete)
    {
      // A kComplete of 666 ends the whole process with code -1, so Main never returns its own exit
      // code.
      if (kComplete == 666)
      {
        Console.WriteLine("Analysis crashed!");

        Environment.Exit(-1);
      }
      else if (kComplete == 999)
      {
        Console.WriteLine("Program terminated!");
      }

      sw_.Stop();

      Console.WriteLine();
      Console.WriteLine("Elapsed Time: " + sw_.Elapsed.ToString());
    }

    public void AdviseUpdateMax(int iTagRun, int iProgressMax)
    {
    }

    public Boolean AdviseUpdateAndCheckCancel(int iTagRun, int iProgressCurrent, string sMsg, int kMsg, int kCancel)
    {
      AdvisePostMessage(iTagRun, sMsg, kMsg);

      return false;
    }

    public void AdvisePostMessage(int iTagRun, string sMsg, int kMsg)
    {
      // Negative kMsg only refreshes the title; 0 makes the message the new base title; 1 or more
      // writes it as a line.
      if (kMsg >= 0)
      {
        if (kMsg == 0)
        {
          Console.Title = "[" + iTagRun + "] " + sMsg;

          sTitle_ = Console.Title;
        }
        else if (kMsg == 1)
        {
          Console.WriteLine("[" + iTagRun + "] " + sMsg);
        }
        else if (kMsg > 1)
        {
          Console.WriteLine("[" + iTagRun + "] " + sMsg);
        }
      }

      // For example '[3] Meshing (00:00:01.2340000)'.
      Console.Title = sTitle_ + " (" + sw_.Elapsed.ToString() + ")";
    }

    public void AdviseEnd(int iTagRun, int kComplete, String sMsg, int kMsg)
    {
      AdvisePostMessage(iTagRun, sMsg, kMsg);

      if (kComplete != 0)
      {
        Console.WriteLine("[" + iTagRun + "] " + "There were errors!");
      }
    }

    public Boolean AdviseCheckCancel(int iTagRun, int kCancel)
    {
      Console.Title = sTitle_ + " (" + sw_.Elapsed.ToString() + ")";

      return false;
    }

    public void HandleError(int iTagRun, string sMsg, int kMsg)
    {
      Console.WriteLine("[" + iTagRun + "] " + sMsg);

      sw_.Stop();
    }
  }
}
