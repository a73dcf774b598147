/*
 * Supplies EPiServer with NLog-backed loggers by name. Create asks NLog's LogManager for the
 * logger with that name and wraps it in a new NLogLogger, which handles level mapping and message
 * formatting.
 */
using EPiServer.Logging;


namespace Obrarix.Episerver.Logging.NLog
{
    /// <summary>
    /// Creates instances of NLog backed logger
    /// </summary>
    public class NLogLoggerFactory : ILoggerFactory
    {
        /// <summary>
        /// Creates an <see cref="ILogger"/> instance using NLog.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>A new instance of NLog backed logger</returns>
        public ILogger Create(string name)
        {
            var logger = global::NLog.LogManager.GetLogger(name);
            return new NLogLogger(logger);
        }
    }
}
