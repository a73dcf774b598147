/*
 * Stand-in for the EPiServer logging API, which no package source here serves. It holds only the
 * members this library implements: the ILogger and ILoggerFactory contracts and the Level enum.
 */
using System;

namespace EPiServer.Logging
{
    /// <summary>
    /// The severity of a log entry
    /// </summary>
    public enum Level
    {
        /// <summary>Most detailed tracing</summary>
        Trace,
        /// <summary>Debugging information</summary>
        Debug,
        /// <summary>General information</summary>
        Information,
        /// <summary>Something unexpected that does not stop the work</summary>
        Warning,
        /// <summary>A failure of the current operation</summary>
        Error,
        /// <summary>A failure of the whole application</summary>
        Critical
    }

    /// <summary>
    /// A logger that EPiServer writes through
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Whether entries at <paramref name="level"/> are written
        /// </summary>
        bool IsEnabled(Level level);

        /// <summary>
        /// Writes one entry at <paramref name="level"/>
        /// </summary>
        void Log<TState, TException>(Level level, TState state, TException exception, Func<TState, TException, string> messageFormatter, Type boundaryType)
            where TException : Exception;
    }

    /// <summary>
    /// Creates named loggers
    /// </summary>
    public interface ILoggerFactory
    {
        /// <summary>
        /// Creates the logger named <paramref name="name"/>
        /// </summary>
        ILogger Create(string name);
    }
}
