/*
 * Command-line entry point that reads a mode selector and that mode's arguments, writes them into
 * static cServer settings, builds an analysis model from the named file, then either runs it with
 * a progress callback (mode 0) or prints it to a text file (mode 1). Each stage has its own catch
 * and its own negative return code, so a caller can tell which stage failed. The server settings
 * are written before CreateAnalysisModel is called.
 */
using System;

namespace ZENLELIX.SAPFire.Driver
{
  internal class Program
  {
    private const int EXIT_SUCCESS = 0;
    private const string exeName = "ZENLELIX.SAPFire.Driver";

    /// <summary>
    /// Driver main
    /// </summary>
    private static int Main(string[] args)
    {
      Console.WriteLine(exeName);

      Console.WriteLine(exeName);

      int iNumArgs = args.Length;

      // Evaluates to 2, because Min(2, 8) is 2 and Min(3, 2) is 2; it only guards the read of
      // args[0], and each mode then checks its exact count.
      int iMinArgs = Math.Min(3,
                        Math.Min(2,
                                 8));

      if (iNumArgs < iMinArgs)
      {
        Console.WriteLine(" Wrong number of arguments: " + iNumArgs.ToString());

        return -1;
      }

      // args
      int iCall = 0;

      string outFileName = null;
      string modelFileName = null;
      string programLabel = null;
      string enginePath = null;
      cServer.eProgramType programType;
      cServer.eProgramLevel programLevel;
      Boolean isAnalysisForRelease = true;

      try
      {
        int k = 0;

        // args[0] selects the mode; non-numeric text makes Convert.ToInt32 throw, and the catch
        // below turns that into return -2.
        iCall = Convert.ToInt32(args[k++]);

        if (iCall == 0) // run goModel (GUI)
        {
          Console.WriteLine("ZENLELIX.SAPFire.Driver: Run GoModel (GUI)");

          // Mode 0 layout: [0] mode, [1] output file, [2] model file, [3] label, [4] engine path,
          // [5] program type and [6] program level as integers, [7] release flag.
          if (iNumArgs != 8)
          {
            Console.WriteLine(" Wrong number of arguments: " + iNumArgs.ToString());

            return -1;
          }

          outFileName = args[k++];

          modelFileName = args[k++];
          // ChangeExtension replaces any existing extension, so 'bridge.sdb' becomes 'bridge.Y_',
          // and a name without one gets it appended.
          modelFileName = System.IO.Path.ChangeExtension(modelFileName, ".Y_");

          programLabel = args[k++];

          enginePath = args[k++];

          programType = (cServer.eProgramType)Convert.ToInt32(args[k++]);

          programLevel = (cServer.eProgramLevel)Convert.ToInt32(args[k++]);

          // Convert.ToBoolean accepts 'True' or 'False' in any letter case; other text throws and
          // ends in return -2.
          isAnalysisForRelease = Convert.ToBoolean(args[k++]);
        }
        else if (iCall == 1) // print goModel 
        {
          Console.WriteLine("ZENLELIX.SAPFire.Driver: Print GoModel");

          // Mode 1 takes only mode, output file and model file; the remaining settings are fixed
          // below.
          if (iNumArgs != 3)
          {
            Console.WriteLine(" Wrong number of arguments: " + iNumArgs.ToString());

            return -1;
          }

          outFileName = args[k++];
          Console.WriteLine(" outFileName = " + outFileName);

          modelFileName = args[k++];
          modelFileName = System.IO.Path.ChangeExtension(modelFileName, ".Y_");
          Console.WriteLine(" modelFileName = " + modelFileName);

          programLabel = "ZENLELIX.SAPFire";

          enginePath = "";

          programType = cServer.eProgramType.Console;

          programLevel = cServer.eProgramLevel.AdvancedStandardRC7;

          isAnalysisForRelease = false;
          Console.WriteLine("");
        }
        else
        {
          // Any mode value other than 0 or 1 ends here in return -2 through the catch below.
          throw new Exception("Unknown execution type!");
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(" Error reading arguments: " + ex.Message);
        return -2;
      }

      // ***** global server ********

      try
      {
        // A failure in any of these setters returns -3 before a model exists.
        cServer.ProgramLabel = programLabel;
        cServer.ProgramLevel = programLevel;
        cServer.ProgramType = programType;
        cServer.IsProgramForRelease = isAnalysisForRelease;
        cServer.OutFileName = outFileName;
      }
      catch (Exception ex)
      {
        Console.WriteLine(" Error initializing Server: " + ex.Message);
        return -3;
      }

      // ***** analysis model ********

      cAnalysisModel analysisModel = null;

      try
      {
        // The file is read before the scheduler and run flags are set; any exception returns -4
        // before a callback is registered.
        analysisModel = cServer.CreateAnalysisModel();

        analysisModel.FileName = modelFileName;

        analysisModel.ReadSelf();

        analysisModel.SetSchedulerSerial().CanLogRunTime = false;

        analysisModel.TypeMode = cAnalysisModel.eTypeMode.Mode_Design_RC;

        analysisModel.TypeProcess = cAnalysisModel.eTypeProcess.Process_Analysis_Advise_Run;

        analysisModel.TypeThread = cAnalysisModel.eTypeThread.Thread_Current;

        analysisModel.RunningInSeparateProcess = true;

        analysisModel.SaveAfterRun = true;
      }
      catch (Exception ex)
      {
        Console.WriteLine(" Error initializing AnalysisModel: " + ex.Message);
        analysisModel = null;

        return -4;
      }

      int exitCode = EXIT_SUCCESS;

      switch (iCall)
      {
        // go model

        case 0:

          try
          {
            // An empty engine path keeps progress reporting in this process through cCallback;
            // otherwise the scheduler connects to the given engine and that connection is
            // registered as the callback.
            if (enginePath == "")
            {
              analysisModel.RegisterIntraProcessCallback(new cCallback());
            }
            else
            {
              analysisModel.RegisterInterProcessCallback(analysisModel.Scheduler.ConnectToServer(enginePath));
            }
          }
          catch (Exception ex)
          {
            Console.WriteLine(" Error registering inter-process callback: " + ex.Message);

            exitCode = -6;
          }

          // Run is skipped if registration failed; errors thrown by Run go to the model's
          // HandleError and leave the exit code at 0.
          if (exitCode == EXIT_SUCCESS)
          {
            try
            {
              analysisModel.Run();
            }
            catch (Exception ex)
            {
              analysisModel.HandleError(ex.Message, 1);
            }
          }

          break;

        // print go model

        case 1:

          try
          {
            // The print target sits beside the model file: for 'models/bridge.Y_' it is that
            // path's full directory plus 'bridge_GOMODEL.txt'.
            var name = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(modelFileName)),
                                              System.IO.Path.GetFileNameWithoutExtension(modelFileName) + "_GOMODEL.txt");

            // Logging goes to the file only around PrintSelf; if PrintSelf throws, LogToConsole is
            // skipped and the code returns -7.
            cServer.LogToFile(name);

            analysisModel.PrintSelf();

            cServer.LogToConsole();
          }
          catch (Exception ex)
          {
            Console.WriteLine(" Error printing analysis model: " + ex.Message);

            exitCode = -7;
          }

          break;

        default:

          Console.WriteLine(" Unknown execution type: " + iCall.ToString());

          exitCode = -5;

          break;
      }

      // Reached in both modes, after success or after a -6 or -7 failure.
      analysisModel.UnregisterCallback();

      analysisModel = null;

      Console.WriteLine(" Exit Code = " + exitCode.ToString());

      return exitCode;
    }
  }
}
