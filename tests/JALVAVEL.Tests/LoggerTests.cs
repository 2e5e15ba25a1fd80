/*
 * Tests of the static Logger. xUnit builds a new instance for each test, so the constructor points
 * Logger at a fresh temp file at level ERROR, the test writes and reads that file back, and
 * Dispose deletes it. Logger's settings are static, so these tests depend on the assembly-wide
 * rule in TTapiTests that stops tests running in parallel.
 */
using System;
using System.IO;
using fennodor;
using JALVAVEL.Tapi;
using Xunit;

namespace JALVAVEL.Tests
{
    /// <summary>
    /// Each test points Logger at a file of its own.
    /// </summary>
    public class LoggerTests : IDisposable
    {
        /// <summary>
        /// A Guid in the name gives every test instance its own file, so one test never reads lines
        /// written by another.
        /// </summary>
        private readonly string m_strLog = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".log");

        public LoggerTests()
        {
            Logger.LogFileFull = m_strLog;
            Logger.LOG_LEVEL = Logger.LogLevels.ERROR;
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is missing, which covers tests that never
            // write to this path.
            File.Delete(m_strLog);
        }

        [Fact]
        public void Job12_WriteLogAtOrAboveTheLevel()
        {
            // At level ERROR this debug line is dropped, so the file holds exactly two lines: the
            // error, and the debug line written after the level is lowered.
            Logger.WriteLog_Debug("below the level");
            Logger.WriteLog_Error("broken line");
            Logger.LOG_LEVEL = Logger.LogLevels.DEBUG;
            Logger.WriteLog(Logger.LogLevels.DEBUG, "now written");

            string[] lines = File.ReadAllLines(m_strLog);
            Assert.Equal(2, lines.Length);
            // The expected layout is a millisecond timestamp, the level in brackets, " - " and the
            // message.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[ERROR\] - broken line$", lines[0]);
            Assert.EndsWith(" [DEBUG] - now written", lines[1]);
        }

        [Fact]
        public void Job12_LogFileNameResolvesUnderTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // With both LogFileFull and LogFileName empty, the test expects GetLogFileName to
            // build "fennodor_" plus today's date in yyyy-MM-dd format plus ".log" under
            // LogFileFolder, and to create that folder.
            Logger.LogFileFull = "";
            Logger.LogFileFolder = folder;
            Logger.LogFileName = "";
            Assert.Equal(Path.Combine(folder, "fennodor_" + DateTime.Today.ToString("yyyy-MM-dd") + ".log"), Logger.GetLogFileName());
            Assert.True(Directory.Exists(folder));

            // LogFileFull is cleared again before the name is set, so the expected path comes from
            // LogFileName under the same folder.
            Logger.LogFileFull = "";
            Logger.LogFileName = "named.log";
            Assert.Equal(Path.Combine(folder, "named.log"), Logger.GetLogFileName());
            // Directory.Delete throws on a folder that is not empty, so this step also checks that
            // resolving the name created no file there.
            Directory.Delete(folder);
        }

        [Fact]
        public void Job13_DumpACall()
        {
            // DEBUG is needed here because the constructor left the level at ERROR.
            Logger.LOG_LEVEL = Logger.LogLevels.DEBUG;
            TTapi tapi = TTapiTests.StartOpen();
            TCall call = tapi.CreatePhoneCall(TTapiTests.Address(tapi, "101"), "201");
            Logger.WriteLog_Debug_TCall(call, call._TapiObject);
            Logger.WriteLog_Debug_TCall(null, null);

            string log = File.ReadAllText(m_strLog);
            Assert.Contains("[DEBUG] - \tTCall.PartnerNumber: 201", log);
            // The caller's RelatedId is the Id of the call that was offered to 201.
            Assert.Contains("TapiCall.RelatedId: " + TTapiTests.Address(tapi, "201").Calls[0].Id, log);
            Assert.Contains("\tTapiCall.CallerId-CallerName: 101-Office", log);
            Assert.Contains("[DEBUG] - TCall is null!", log);
            Assert.Contains("[DEBUG] - TapiCall is null!", log);
        }
    }//public class LoggerTests
}//namespace JALVAVEL.Tests
