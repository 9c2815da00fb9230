using System;
using System.IO;
using System.Linq;

namespace CxGeneral
{
    /// <summary>
    /// Counts the lines of all files under a folder, sub-folders included; errors go to the caller.
    /// </summary>
    public static class CountLines
    {
        public static int CountLns(String folderPath)
        {
            return Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories)
                .Sum(file => File.ReadLines(file).Count());
        }
    }
}
