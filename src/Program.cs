/*
 * Counts lines under a project folder and writes the total to a result file. Main chooses by
 * argument count: none prints usage, one uses LinesCount.txt in the current directory, and two
 * uses the given result path. CountLines checks the folder, gets the count from
 * CxGeneral.CountLines.CountLns, replaces any existing result file and writes the number as text.
 * On failure it writes "0" and the error message to that same file instead.
 */
using System;
using CxGeneral;
using System.IO;

namespace CmdLinesCounter
{
    class Program
    {
        static void Main(string[] args)
        {
            // Built before the switch so the one-argument case can use it. It resolves against the
            // working directory, not the executable's folder.
            string resultFile = Path.Combine(Directory.GetCurrentDirectory(), "LinesCount.txt");
            // More than two arguments match no case, so the program exits without output or
            // counting.
            switch (args.Length)
            {
                case 0:
                    Console.WriteLine("");
                    Console.WriteLine("Belvelio's Line Counter");
                    Console.WriteLine("-------------------------");
                    Console.WriteLine("Count Lines of code for all files under a specifed folder ");
                    Console.WriteLine("Usage: CxCmdLineCounter [Project Folder] [Result File Path]");
                    break;
                case 1:
                    // Only [Project Folder] was provided, assuming result file name
                    Console.WriteLine("");
                    Console.WriteLine("Only 1 parameter identified, assuming [Project Folder]. Using default result file - LinesCount.txt ");
                    CountLines(args[0], resultFile);
                    break;
                case 2:
                    // [Project Folder] and [Result File Path]
                    Console.WriteLine("");
                    CountLines(args[0], args[1]);
                    break;
            }
        }

        private static void CountLines(String targetPath, String resultPath)
        {
            try
            {
              
                //Validate Folder
                if (!Directory.Exists(targetPath) ){
                    // Caught below, so a missing folder produces a result file of "0" plus this
                    // message rather than a crash.
                    throw new Exception("Failed to locate project folder");
                }
                Console.WriteLine($"Start counting procedure under {targetPath}");
                int lns = CxGeneral.CountLines.CountLns(targetPath);

                // Validate result path
                if (File.Exists(resultPath))
                {
                    Console.WriteLine($"Output file {resultPath} already exists, deleting..");
                    File.Delete(resultPath);
                    Console.WriteLine($"Output file {resultPath} deleted successfully");
                }


                File.WriteAllText(resultPath, lns.ToString());
                Console.WriteLine($"Counting completed, {lns.ToString()} lines counted, result saved to {resultPath} ");
            }
            catch (Exception ex)
            {
                try
                {
                    // Error savd to file
                    Console.WriteLine($"Error occurred : {ex.Message}");
                    // The first line is "0" so the file starts with a number even on failure, and
                    // the message follows on the second line. If this write also fails, for
                    // example because the result path is unusable, only the console reports it.
                    File.WriteAllLines(resultPath, new string[] {"0", ex.Message});
                }
                catch {
                    // Print error to screen when failed to save to result file
                    Console.WriteLine("Failed to save counting to result file");
                }
            }
        }


    }
}
