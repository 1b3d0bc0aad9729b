/*
 * Checks the logger against a fresh temporary directory set as PROGRAMDATA: lines append in order
 * with source, severity and message, the first source given to GetInstance sticks, and failed
 * writes return false. Each test calls Logger first, which clears the directory and resets the
 * variable before fetching the shared instance.
 */
using System;
using System.IO;
using Xunit;

namespace GarnoDex.Common.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// A GUID-named temporary folder, so separate test runs keep their log files apart.
        /// </summary>
        private static readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + "/";
        private static readonly string LogPath = Dir + @"\SOTI\GarnoDex.log";

        // The logger fixes its paths and source at the first call, so every test starts the same way.
        private static Logging Logger()
        {
            if (Directory.Exists(Dir))
            {
                Directory.Delete(Dir, true);
            }
            Environment.SetEnvironmentVariable("PROGRAMDATA", Dir);
            return Logging.GetInstance(Source.Hub);
        }

        [Fact]
        public void WriteLogCreatesFolderAndAppendsLines()
        {
            Logging logging = Logger();
            Assert.True(logging.WriteLog("one", LogSeverity.Information));
            Assert.True(logging.WriteLog("two", LogSeverity.Error));
            Assert.True(Directory.Exists(Dir));
            string[] lines = File.ReadAllLines(LogPath);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" : Hub : Information : one", lines[0]);
            Assert.EndsWith(" : Hub : Error : two", lines[1]);
        }

        [Fact]
        public void GetInstanceKeepsFirstSource()
        {
            Logging logging = Logger();
            Logging later = Logging.GetInstance(Source.Surf);
            Assert.Same(logging, later);
            Assert.True(later.WriteLog("x", LogSeverity.Warning));
            Assert.EndsWith(" : Hub : Warning : x", File.ReadAllText(LogPath).TrimEnd());
        }

        [Fact]
        public void WriteLogReturnsFalseWhenLogCannotBeWritten()
        {
            Logging logging = Logger();
            // A directory sitting at the log path makes opening the file fail, so WriteLog must
            // return false.
            Directory.CreateDirectory(LogPath);
            Assert.False(logging.WriteLog("x", LogSeverity.Error));
            // A full disk: the failed write still closes the log.
            Directory.Delete(LogPath);
            // Linking the log to /dev/full lets the open succeed but makes the write fail.
            File.CreateSymbolicLink(LogPath, "/dev/full");
            Assert.False(logging.WriteLog(new string('x', 10000), LogSeverity.Error));
            // Reads this process's open descriptors: none may still point at /dev/full after the
            // failed write.
            Assert.DoesNotContain(Directory.GetFiles("/proc/self/fd"), fd => new FileInfo(fd).LinkTarget == "/dev/full");
        }
    }
}
