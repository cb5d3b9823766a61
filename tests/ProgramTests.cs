/*
 * Runs the built solver as a separate process for each test, feeding a nine-line puzzle on
 * standard input and checking the exit code and printed text. Every test goes through Run, which
 * needs SudokuCracker.dll in the test assembly's folder.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace SudokuCracker.Tests
{
    public class ProgramTests
    {
        // Starts the built program as a user does, types the puzzle and closes its input.
        private static (int ExitCode, string Output) Run(string puzzle)
        {
            var start = new ProcessStartInfo("dotnet", "SudokuCracker.dll")
            {
                WorkingDirectory = Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location),
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using var process = Process.Start(start);
            // Standard error is drained in the background before stdout is read, so a child
            // writing a lot to stderr cannot fill that pipe and stall while this thread blocks on
            // stdout.
            var error = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(puzzle);
            // Closing input marks the end of the puzzle; a program reading to end of input would
            // otherwise wait forever.
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            error.Wait();
            process.WaitForExit();
            return (process.ExitCode, output);
        }

        [Fact]
        public void SolvesKnownPuzzleKeepingItsGivens()
        {
            var (exitCode, output) = Run(
                "530070000\n600195000\n098000060\n800060003\n400800001\n700020006\n060000280\n000419005\n000080079\n");

            Assert.Equal(0, exitCode);
            // The timing varies per run, so only its shape is checked.
            Assert.Matches(@"Solving\.\.\.\. \d+ms", output);
            // Line endings are normalised so the expected grid also matches on Windows.
            Assert.Contains(string.Join("\n",
                "+---+---+---+", "|534|678|912|", "|672|195|348|", "|198|342|567|",
                "+---+---+---+", "|859|761|423|", "|426|853|791|", "|713|924|856|",
                "+---+---+---+", "|961|537|284|", "|287|419|635|", "|345|286|179|",
                "+---+---+---+"), output.Replace("\r\n", "\n"));
        }

        [Fact]
        public void FillsEmptyGridInFillOrder()
        {
            var (exitCode, output) = Run(string.Concat(Enumerable.Repeat("000000000\n", 9)));

            Assert.Equal(0, exitCode);
            Assert.Contains(string.Join("\n",
                "+---+---+---+", "|123|456|789|", "|456|789|123|", "|789|123|456|",
                "+---+---+---+", "|214|365|897|", "|365|897|214|", "|897|214|365|",
                "+---+---+---+", "|531|642|978|", "|642|978|531|", "|978|531|642|",
                "+---+---+---+"), output.Replace("\r\n", "\n"));
        }

        [Fact]
        public void ReportsPuzzleWithNoSolution()
        {
            // Row one holds 1 to 8 and column one holds a 9, so the first cell has no digit left
            // and no solution exists.
            var (exitCode, output) = Run("012345678\n900000000\n" + string.Concat(Enumerable.Repeat("000000000\n", 7)));

            // An unsolvable puzzle still ends with exit code zero; only malformed input is
            // expected to fail.
            Assert.Equal(0, exitCode);
            Assert.Contains("No solution", output);
            Assert.DoesNotContain("+---+", output);
        }

        [Fact]
        public void RefusesLineWithSeparators()
        {
            var (exitCode, output) = Run(
                "5 3 0 0 7 0 0 0 0\n600195000\n098000060\n800060003\n400800001\n700020006\n060000280\n000419005\n000080079\n");

            Assert.NotEqual(0, exitCode);
            Assert.DoesNotContain("+---+", output);
        }
    }
}
