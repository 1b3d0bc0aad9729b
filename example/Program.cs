/*
 * Writes each command-line argument to the Hub log as an Information entry and prints whether each
 * write succeeded.
 */
using System;
using GarnoDex.Common;

namespace GarnoDex.Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Logging logging = Logging.GetInstance(Source.Hub);
            foreach (string arg in args)
            {
                Console.WriteLine(logging.WriteLog(arg, LogSeverity.Information));
            }
        }
    }
}
