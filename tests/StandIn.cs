using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Each test starts from the stand-ins' defaults: one board, and a BOARD_INPUTS file of its own
/// with no lines. The stand-ins keep one state per board for the whole process, so a test sets
/// the board state it relies on.
/// </summary>
public abstract class StandInTest
{
    protected readonly string inputsPath = Path.GetTempFileName();

    protected StandInTest()
    {
        // Wrappers of earlier tests close their board when finalized; that stops the board's
        // interrupt routine, so let it happen before this test sets one.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        Environment.SetEnvironmentVariable("BOARD_COUNT", null);
        Environment.SetEnvironmentVariable("BOARD_INPUTS", inputsPath);
    }

    protected void Inputs(params string[] lines)
    {
        File.WriteAllLines(inputsPath, lines);
    }

    /// <summary>Pumps the window messages until the condition holds, for at most two seconds.</summary>
    protected static bool Until(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition() && watch.ElapsedMilliseconds < 2000)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
        return condition();
    }
}
