// Small replacement for the CYBEREL logging helper: appends a message and its exception to
// log.txt beside the program.
using System;
using System.IO;

namespace CYBEREL.Common.Lib.Helpers
{
    public class LogHelper
    {
        public static readonly LogHelper Instance = new LogHelper();

        public void logMessage(string message, Exception ex)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"),
                DateTime.Now.ToString("s") + " " + message + ex + Environment.NewLine);
        }
    }
}
