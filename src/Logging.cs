/*
 * Appends timestamped log lines to one fixed file under the ProgramData folder through a single
 * shared instance. The first GetInstance call creates that instance and fixes the source tag that
 * every later line carries. WriteLog creates the folder when needed and reports success as a bool
 * instead of throwing.
 */
using System;
using System.IO;

namespace GarnoDex.Common
{
    public class Logging
    {
        private const string ProgramDataPath = "%PROGRAMDATA%";
        private readonly string DirectoryPath = Environment.ExpandEnvironmentVariables(ProgramDataPath) + @"\SOTI\";
        private readonly string Path = Environment.ExpandEnvironmentVariables(ProgramDataPath) + @"\SOTI\GarnoDex.log";
        private const string LogLineFormat = "{0} : {1} : {2} : {3}";

        private static Source logSource;
        private static Logging instance;

        private Logging()
        {
        }

        /// <summary>
        /// A source passed on any later call is ignored, so the first caller's source tags every
        /// line.
        /// </summary>
        public static Logging GetInstance(Source source = Source.Common)
        {
            if (instance == null)
            {
                instance = new Logging();
                logSource = source;
            }
            return instance;
        }

        /// <summary>
        /// Any exception from creating the folder or writing the file is swallowed and turns into
        /// false.
        /// </summary>
        public bool WriteLog(string contentToWrite, LogSeverity severity)
        {

            try
            {
                if (!Directory.Exists(DirectoryPath))
                {
                    Directory.CreateDirectory(DirectoryPath);
                }

                // Gives lines such as "time : Hub : Warning : message", with the time formatted by
                // the current culture.
                string contentStringToWrite = string.Format(LogLineFormat, DateTime.Now, logSource, severity, contentToWrite);
                using StreamWriter streamWriter = new StreamWriter(this.Path, true);
                streamWriter.WriteLine(contentStringToWrite);
                streamWriter.Close();

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
    }

    public enum LogSeverity
    {
        Information,
        Warning,
        Error
    }

    public enum Source
    {
        Surf,
        Hub,
        ExchangeHubERG,
        Common
    }
}
