/*
 * Adapts EPiServer's ILogger contract to a single NLog logger held in a readonly field. IsEnabled
 * and Log both pass the EPiServer level through MapEpiserverLogLevel before calling NLog, so both
 * use the same NLog level. Log gives NLog a delegate that builds the text from the formatter, then
 * the state, then the exception.
 */
using System;
using EPiServer.Logging;
using static NLog.ILoggerExtensions;


namespace Obrarix.Episerver.Logging.NLog
{
    /// <summary>
    /// An EPiServer logger using NLog to write logs
    /// </summary>
    public class NLogLogger : ILogger
    {
        /// <summary>
        /// The NLog logger that receives every call; it is set once in the constructor and is never
        /// null afterwards.
        /// </summary>
        private readonly global::NLog.ILogger _logger;

        /// <summary>
        /// Creates a logger backed by <paramref name="logger"/>
        /// </summary>
        /// <param name="logger"></param>
        public NLogLogger(global::NLog.ILogger logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Determines whether the logger is enabled or not for the given <paramref name="level" />
        /// </summary>
        /// <param name="level"></param>
        public bool IsEnabled(Level level) => _logger.IsEnabled(MapEpiserverLogLevel(level));

        /// <summary>
        /// Writes one entry at the mapped level and passes the exception to NLog alongside the
        /// text.
        /// </summary>
        public void Log<TState, TException>(Level level, TState state, TException exception, Func<TState, TException, string> messageFormatter, Type boundaryType)
            where TException : Exception
        {
            var nlogLevel = MapEpiserverLogLevel(level);
            // The text is built inside a delegate rather than before the call, so the formatter
            // runs only when NLog invokes it.
            _logger.Log(nlogLevel, exception, () =>
            {
                string message = null;
                if (messageFormatter != null)
                {
                    try
                    {
                        // formats the content using the given formatter func
                        message = messageFormatter(state, exception);
                    }
                    catch (Exception)
                    {
                        //Throwing exceptions from the formatter isn't what you'd expect, hence swallowing it. 
                    }
                }

                // Catches a missing formatter, a formatter that threw, or one that returned
                // whitespace; for example, a throwing formatter with state 42 gives the text "42",
                // and a null state with a null exception leaves the text null.
                if (string.IsNullOrWhiteSpace(message))
                {
                    // formatter yielded empty string, falling back to the state text or the exception message. 
                    message = state?.ToString() ?? exception?.Message;
                }

                return message;
            });
        }

        /// <summary>
        /// Public and static so a level can be mapped without an instance; for example,
        /// Level.Information becomes Info and Level.Critical becomes Fatal.
        /// </summary>
        public static global::NLog.LogLevel MapEpiserverLogLevel(Level level)
        {
            switch(level)
            {
                case Level.Trace:
                    return global::NLog.LogLevel.Trace;
                case Level.Debug:
                    return global::NLog.LogLevel.Debug;
                case Level.Information:
                    return global::NLog.LogLevel.Info;
                case Level.Warning:
                    return global::NLog.LogLevel.Warn;
                case Level.Error:
                    return global::NLog.LogLevel.Error;
                case Level.Critical:
                    return global::NLog.LogLevel.Fatal;
                // Any value outside the six listed levels is logged as Info.
                default:
                    //safe fallback (without throwing exception)
                    return global::NLog.LogLevel.Info;
            }
        }

    }



}
