// Stand-in for the outside framework's logging, and the folder of this machine that every stand-in
// works on: SEEDWIZARD_STANDINS names it (see README.md). Log lines are appended to <root>/log.txt.
using System;
using System.IO;
using WelmeVio.Diagnostics;

namespace WelmeVio {
    /// <summary>
    /// The stand-in root, read on every call so that a test may point it at a fresh folder.
    /// </summary>
    internal static class StandInRoot {
        public const string Variable = "SEEDWIZARD_STANDINS";

        public static string Folder {
            get { return Environment.GetEnvironmentVariable(Variable) ?? ""; }
        }

        public static string Combine(params string[] parts) {
            return Path.Combine(Folder, Path.Combine(parts));
        }

        /// <summary>
        /// "E:\" (or "E") is the folder drives/E.
        /// </summary>
        public static string DriveFolder(string drive) {
            return Combine("drives", drive.Substring(0, 1).ToUpperInvariant());
        }
    }
}

namespace WelmeVio.Logging {
    public enum ErrorLevel {
        Warning,
        Error
    }

    public static class EventLog {
        private static readonly object logLock = new object();

        public static void LogError(ErrorLevel level, string category, string source, string message, Exception exception) {
            string details = exception == null ? "" : exception.GetType().Name + ": " + exception.GetAllMessages();
            Write(string.Format("{0} [{1}] {2} {3} {4}", level, category, source, message, details));
        }

        public static void AlternateLog(string source, string message) {
            Write(source + ": " + message);
        }

        private static void Write(string line) {
            lock(logLock) {
                File.AppendAllText(StandInRoot.Combine("log.txt"), DateTime.Now.ToString("s") + " " + line + Environment.NewLine);
            }
        }
    }
}
