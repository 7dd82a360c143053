/*
 * Wraps log4net in static methods, so callers log through one logger named MasterPackager in this
 * assembly's repository.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace MasterPackager.Logging
{
    /// <summary>
    /// The program's log over log4net; Configure reads the log4net settings file.
    /// </summary>
    public static class Logger
    {
        private static readonly ILog Log = GetLogger("MasterPackager");

        public static void Configure(string configFilePath)
        {
            // Loads the XML settings file into this assembly's repository, the one that GetLogger
            // and the shared Log use.
            XmlConfigurator.Configure(LogManager.GetRepository(typeof(Logger).Assembly), new FileInfo(configFilePath));
        }

        public static ILog GetLogger(string name)
        {
            // Other named loggers share the repository, and so the configuration, of the shared
            // one.
            return LogManager.GetLogger(typeof(Logger).Assembly, name);
        }

        public static void Info(string message)
        {
            Log.Info(message);
        }

        public static void Error(string message)
        {
            Log.Error(message);
        }

        public static void Error(string message, Exception exception)
        {
            Log.Error(message, exception);
        }
    }
}
