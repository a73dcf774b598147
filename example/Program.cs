/*
 * Does the host's part, as the CMS would: configures NLog to write to the console, creates the
 * logger factory, and logs a few entries through the EPiServer ILogger.
 */
using System;
using EPiServer.Logging;
using NLog;
using Obrarix.Episerver.Logging.NLog;

LogManager.Setup().LoadConfiguration(b => b.ForLogger(LogLevel.Debug)
    .WriteToConsole("${level} ${logger}: ${message} ${exception}"));

ILoggerFactory factory = new NLogLoggerFactory();
var logger = factory.Create("Example");

Console.WriteLine($"Trace enabled: {logger.IsEnabled(Level.Trace)}, Debug enabled: {logger.IsEnabled(Level.Debug)}");
logger.Log<string, Exception>(Level.Trace, "not written", null, (s, e) => s, null);
logger.Log<string, Exception>(Level.Information, "home", null, (s, e) => $"Page '{s}' published", null);
logger.Log<object, Exception>(Level.Error, null, new TimeoutException("Database timed out"), (s, e) => "", null);
