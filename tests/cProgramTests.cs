/*
 * Each test calls the driver's Main by reflection with a command line, inside a fresh temporary
 * folder that is made the current directory, while the console's output is captured in a
 * StringWriter. The constructor and Dispose run once per test: the constructor writes the
 * three-object model, and Dispose puts back the console and the directory and deletes the folder.
 * The facts check the console, host-file and results-file output and the saved model, and the
 * theory checks the exit codes.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace ZENLELIX.SAPFire.Driver.Tests
{
  /// <summary>
  /// Drives the driver as its host does: Main with a command line, run in a temporary folder that
  /// holds the model "beam.Y_" of three objects.
  /// </summary>
  public class cProgramTests : IDisposable
  {
    /// <summary>
    /// A random folder name keeps each test's files apart from every other test's files.
    /// </summary>
    private readonly string sDir_ = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    /// <summary>
    /// The directory and the console writer are kept so Dispose can restore them; otherwise later
    /// tests would run in a deleted folder and write to a closed writer.
    /// </summary>
    private readonly string sCurrentDir_ = Environment.CurrentDirectory;
    private readonly TextWriter consoleOut_ = Console.Out;
    private readonly StringWriter output_ = new StringWriter();

    public cProgramTests()
    {
      Directory.CreateDirectory(sDir_);
      File.WriteAllLines(Path.Combine(sDir_, "beam.Y_"), new[] { "beam B1", "column C1", "slab S1" });
      // The relative paths in the command lines and assertions are resolved against this folder.
      Environment.CurrentDirectory = sDir_;
      Console.SetOut(output_);
    }

    public void Dispose()
    {
      Console.SetOut(consoleOut_);
      Environment.CurrentDirectory = sCurrentDir_;
      Directory.Delete(sDir_, true);
    }

    private static int RunMain(params string[] args)
    {
      // Main is static and non-public, so it is found by reflection on the loaded driver assembly;
      // its int result is the exit code.
      MethodInfo main = Assembly.Load("ZENLELIX.SAPFire.Driver").GetType("ZENLELIX.SAPFire.Driver.Program")
                                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);

      return (int)main.Invoke(null, new object[] { args });
    }

    [Fact]
    public void RunWithoutEnginePathReportsToConsoleWritesResultsAndSavesModel()
    {
      // The old timestamp lets the last assertion show that the run rewrote the model file.
      File.SetLastWriteTimeUtc("beam.Y_", new DateTime(2000, 1, 1));

      // Any extension passed names the ".Y_" model.
      Assert.Equal(0, RunMain("0", "out.txt", "beam.sdb", "SAPFire", "", "0", "0", "False"));

      string sOutput = output_.ToString();
      Assert.Contains("cCallback::AdviseBegin()", sOutput);
      Assert.Contains("[1] Analysing column C1", sOutput);
      Assert.Contains("Elapsed Time: ", sOutput);
      Assert.Equal(new[] { "beam B1: analysed", "column C1: analysed", "slab S1: analysed" }, File.ReadAllLines("out.txt"));
      Assert.True(File.GetLastWriteTimeUtc("beam.Y_").Year > 2000);
    }

    [Fact]
    public void RunWithEnginePathReportsToHost()
    {
      Assert.Equal(0, RunMain("0", "out.txt", "beam.Y_", "SAPFire", "host.txt", "0", "0", "True"));

      string sHost = File.ReadAllText("host.txt");
      Assert.Contains("AdviseBegin(1)", sHost);
      // The progress value 3 is i + 1 for the third object, at i = 2.
      Assert.Contains("AdviseUpdateAndCheckCancel(1, 3, Analysing slab S1, 1, 0)", sHost);
      Assert.Contains("AdviseFinalize(1, 0)", sHost);
      Assert.DoesNotContain("cCallback::AdviseBegin()", output_.ToString());
      Assert.Equal(3, File.ReadAllLines("out.txt").Length);
    }

    [Fact]
    public void PrintWritesDescriptionBesideModel()
    {
      Assert.Equal(0, RunMain("1", "out.txt", "beam.dat"));

      string sDescription = File.ReadAllText("beam_GOMODEL.txt");
      Assert.Contains("beam.Y_", sDescription);
      Assert.Contains("  slab S1", sDescription);
    }

    [Theory]
    [InlineData(-1, "1")]
    [InlineData(-1, "0", "out.txt", "beam.Y_")]
    [InlineData(-1, "1", "out.txt")]
    [InlineData(-2, "0", "out.txt", "beam.Y_", "SAPFire", "", "0", "0", "Yes")]
    [InlineData(-2, "2", "out.txt", "beam.Y_")]
    [InlineData(-4, "1", "out.txt", "missing.Y_")]
    [InlineData(-6, "0", "out.txt", "beam.Y_", "SAPFire", "missing/host.txt", "0", "0", "True")]
    [InlineData(-7, "1", "out.txt", "blocked.Y_")]
    public void BadCommandLinesAndEngineFailuresGiveTheirExitCodes(int iExitCode, params string[] args)
    {
      // The description of "blocked.Y_" can't be written where a folder of its name stands.
      File.WriteAllText("blocked.Y_", "beam B1");
      Directory.CreateDirectory("blocked_GOMODEL.txt");

      Assert.Equal(iExitCode, RunMain(args));
    }
  }
}
