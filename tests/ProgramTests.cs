/*
 * Tests run the program's entry point as the command line would, capture console output, and check
 * the result file it writes. Each test instance gets a fresh temporary root from the field
 * initializer and builds a project there with MakeProject when needed. Dispose then deletes that
 * root.
 */
using System;
using System.IO;
using Xunit;

namespace CmdLinesCounter.Tests
{
    /// <summary>
    /// Runs the tool's entry point as the program runs it, one test a job, on a project folder
    /// holding five lines in nested folders; result files stay outside that folder.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly String root = Directory.CreateTempSubdirectory().FullName;

        private static String Run(params String[] args)
        {
            StringWriter output = new StringWriter();
            // Console output is redirected so on-screen messages can be returned; args is wrapped
            // in an object array because the entry point takes one string-array parameter.
            Console.SetOut(output);
            typeof(CxGeneral.CountLines).Assembly.EntryPoint.Invoke(null, new object[] { args });
            return output.ToString();
        }

        private String MakeProject()
        {
            String project = Path.Combine(root, "project");
            Directory.CreateDirectory(Path.Combine(project, "sub", "deeper"));
            // a.cs holds 2 lines, since the trailing newline starts no extra line; b.cs holds 3
            // without one, giving the expected total of 5.
            File.WriteAllText(Path.Combine(project, "a.cs"), "one\ntwo\n");
            File.WriteAllText(Path.Combine(project, "sub", "deeper", "b.cs"), "three\nfour\nfive");
            return project;
        }

        [Fact]
        public void NoArgumentsPrintsUsage()
        {
            Assert.Contains("Usage: CxCmdLineCounter [Project Folder] [Result File Path]", Run());
        }

        [Fact]
        public void FolderAloneWritesCountToLinesCountInCurrentDirectory()
        {
            String project = MakeProject();
            String previous = Directory.GetCurrentDirectory();
            // With only a folder given, the result goes to LinesCount.txt in the current
            // directory, so that directory is pointed at root and restored even if the run throws.
            Directory.SetCurrentDirectory(root);
            try
            {
                Run(project);
            }
            finally
            {
                Directory.SetCurrentDirectory(previous);
            }
            Assert.Equal("5", File.ReadAllText(Path.Combine(root, "LinesCount.txt")));
        }

        [Fact]
        public void FolderAndResultFileReplacesOldResult()
        {
            String result = Path.Combine(root, "result.txt");
            File.WriteAllText(result, "old\nresult\n");
            Run(MakeProject(), result);
            Assert.Equal("5", File.ReadAllText(result));
        }

        [Fact]
        public void MissingFolderWritesZeroAndError()
        {
            String result = Path.Combine(root, "result.txt");
            // The folder was never created, so the file should hold a zero count followed by the
            // error line.
            Run(Path.Combine(root, "missing"), result);
            Assert.Equal(new[] { "0", "Failed to locate project folder" }, File.ReadAllLines(result));
        }

        [Fact]
        public void UnwritableResultFileIsReportedOnScreen()
        {
            // The result file's parent folder does not exist, so the failure can only show up in
            // console output.
            String output = Run(Path.Combine(root, "missing"), Path.Combine(root, "no", "result.txt"));
            Assert.Contains("Failed to save counting to result file", output);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }
    }
}
