using System;
using System.IO;
using System.Reflection;

using JALVAVEL.Tapi;

namespace fennodor
{
    /// <summary>
    /// Static helper that appends timestamped lines to one log file. All state is static and
    /// unsynchronized, so the path fields are shared by every caller in the process.
    /// </summary>
    public static class Logger
    {
        #region member variables

        /// <summary>
        /// Das aktuelle Logging-Level.
        /// </summary>
        public static LogLevels LOG_LEVEL = LogLevels.ERROR;

        /// <summary>
        /// Liste der verschiedenen Log Levels.
        /// </summary>
        public enum LogLevels
        {
            /// <summary>
            /// The numeric values matter: WriteLog keeps a message only when its level is greater
            /// than or equal to LOG_LEVEL. With the default ERROR (40), DEBUG (10) messages are
            /// dropped.
            /// </summary>
            ALL = 0,
            DEBUG = 10,
            INFO = 20,
            WARN = 30,
            ERROR = 40,
        }

        #endregion

        #region member variables for LogFile

        /// <summary>
        /// Once LogFileFull is set, GetLogFileName returns it as is. The date in a computed name is
        /// fixed at the first call and does not roll over while the process runs.
        /// </summary>
        public static string LogFileFull = "";
        public static string LogFileFolder = "";
        public static string LogFileName = "";

        #endregion

        #region methods

        /// <summary>
        /// Schreibt eine Nachricht mit Zeitstempel in die Log-Datei.
        /// </summary>
        /// <param name="logLevel">Log Level der Message.</param>
        /// <param name="p_sMessage">Inhalt der Nachricht.</param>
        public static void WriteLog(LogLevels logLevel, string p_sMessage)
        {
            // The enum comparison works on the underlying numbers, so ALL (0) lets every level
            // through.
            if (logLevel >= Logger.LOG_LEVEL)
            {
                // Every failure, including path resolution and directory creation, is swallowed
                // here. Logging never throws to the caller, and a failed write is lost without
                // trace.
                try
                {
                    // Schreibe den aktuellen Zeitstempel davor
                    DateTime tLocal = DateTime.Now;
                    // Example line: "2015-03-02 14:05:09.123 [ERROR] - text". The level appears by
                    // its enum name.
                    p_sMessage = tLocal.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + logLevel + "] - " + p_sMessage;

                    // Jetzt schreiben wir in die Log-Datei.
                    TextWriter tw = new StreamWriter(Logger.GetLogFileName(), true);
                    tw.WriteLine(p_sMessage);
                    tw.Close();
                }
                catch (Exception)
                {
                    // WriteLog() hat einen Fehler, den wir nicht anders behandeln können.
                }
            }
        }// static public void WriteLog(LogLevels logLevel, string p_sMessage)

        /// <summary>
        /// Gibt den Dateinamen inkl. aufgelöster Pfade der Log-Datei zurück.
        /// </summary>
        /// <returns>Der vollständige Name der Log-Datei.</returns>
        public static string GetLogFileName()
        {
            // Wenn die Zieldatei schon berechnet wurde, dann halt diese Zufrückgeben.
            string logFile = "";

            // Resolution order: full path first, then a configured file name, then
            // "<AssemblyName>_yyyy-MM-dd.log". A relative name goes under LogFileFolder, or under
            // "_Logs" next to the entry assembly when no folder is set.
            if (!string.IsNullOrEmpty(LogFileFull))
            {
                // 1. Wenn wir schon einen voll-qualifizierten Dateinamen existieren, dann nehmen wie diesen.
                logFile = LogFileFull;
            }
            else
            {

                if (!String.IsNullOrWhiteSpace(LogFileName))
                {
                    // Wir haben einen Dateinamen, der aber noch nicht aufgelöst ist.
                    logFile = LogFileName;
                }
                else
                {
                    // Wir haben keinen Dateinamen, dann berechnen wir einen. 
                    logFile = Assembly.GetExecutingAssembly().GetName().Name +
                        "_" + DateTime.Today.ToString("yyyy-MM-dd") + ".log";
                }

                // Wir haben den Namen der Log-Datei. Jetzt auflösen sofern noch.
                if (String.IsNullOrWhiteSpace(LogFileFolder))
                {
                    // Wir haben keinen Ordner, dann wird im Ausführungsfolder erstellt.
                    string entryAssemblyLocation = Assembly.GetEntryAssembly().Location;
                    // GetEntryAssembly can be null when there is no managed entry point. The
                    // exception that follows is caught in WriteLog.
                    LogFileFolder = Path.Combine(Path.GetDirectoryName(entryAssemblyLocation), "_Logs");
                }
                // Path.Combine returns logFile unchanged when LogFileName is already rooted, so a
                // configured absolute name overrides the folder.
                logFile = Path.Combine(LogFileFolder, logFile);
            }

            // Wir haben eine gültige LogFile. Jetzt müssen wir es in seine Komponenten auflösen.
            LogFileFull = logFile;
            // The three fields are rewritten from the resolved path so they stay consistent with
            // each other on later calls.
            LogFileFolder = Path.GetDirectoryName(LogFileFull);
            LogFileName = Path.GetFileName(LogFileFull);

            // Wenn das Verzeichnis der Log-Datei nich existiert wird es erstellt.
            if (!Directory.Exists(LogFileFolder))
            {
                // Runs on every call. CreateDirectory does nothing when the folder exists, so only
                // the Exists check costs anything.
                Directory.CreateDirectory(LogFileFolder);
            }

            // Zum Abschluss geben wird den aufgelösten Pfad zurück.
            return logFile;
        } // static public string GetLogFileName()

        /// <summary>
        /// Schreibt eine Debug-Nachricht in die Log-Datei.
        /// </summary>
        /// <param name="p_sMessage">Inhalt der Nachricht.</param>
        public static void WriteLog_Debug(string p_sMessage)
        {
            Logger.WriteLog(Logger.LogLevels.DEBUG, p_sMessage);
        }

        public static void WriteLog_Error(string p_sMessage)
        {
            Logger.WriteLog(Logger.LogLevels.ERROR, p_sMessage);
        }

        /// <summary>
        /// Dumps both views of a call at DEBUG level. Either argument may be null; a null one is
        /// logged as such rather than skipped.
        /// </summary>
        public static void WriteLog_Debug_TCall(TCall tCall, JulMar.Atapi.TapiCall tapiCall)
        {
            if (tCall != null)
            {
                Logger.WriteLog_Debug("TCall.Id: " + tCall.Id);
                Logger.WriteLog_Debug("\tTCall.Direction: " + tCall.Direction);
                // PartnerNumber never throws, so this line is safe even when the wrapped TapiCall
                // is null.
                Logger.WriteLog_Debug("\tTCall.PartnerNumber: " + tCall.PartnerNumber);
            }
            else
            {
                Logger.WriteLog_Debug("TCall is null!");
            }

            if (tapiCall != null)
            {
               // From here on, tapiCall is read directly. An exception from one of its properties
               // propagates out of this method.
               Logger.WriteLog_Debug("TapiCall.Id: " + tapiCall.Id);
               Logger.WriteLog_Debug("TapiCall.RelatedId: " + tapiCall.RelatedId); 
               Logger.WriteLog_Debug("\tTapiCall.CallReason: " + tapiCall.CallReason); 
               Logger.WriteLog_Debug("\tTapiCall.CallPrivilege: " + tapiCall.Privilege); 
               Logger.WriteLog_Debug("\tTapiCall.CallOrigin: " + tapiCall.CallOrigin); 
               Logger.WriteLog_Debug("\tTapiCall.CallState: " + tapiCall.CallState); 
               Logger.WriteLog_Debug("\tTapiCall.CalledId-CalledName: " + tapiCall.CalledId + "-" + tapiCall.CalledName); 
               Logger.WriteLog_Debug("\tTapiCall.CallerId-CallerName: " + tapiCall.CallerId + "-" + tapiCall.CallerName); 
               Logger.WriteLog_Debug("\tTapiCall.ConnectedId-ConnectedName: " + tapiCall.ConnectedId + "-" + tapiCall.ConnectedName); 
            }
            else
            {
                Logger.WriteLog_Debug("TapiCall is null!");
            }


        }// static public void WriteLog_Debug(TCall tCall, TapiCall tapiCall)

        #endregion
    } // public class Logger
}// namespace fennodor
