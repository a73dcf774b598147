/*
 * Tests of the adapter through NLog itself: loggers come from NLogLoggerFactory and the entries
 * are read back from an NLog MemoryTarget. NLog's configuration is global, so all tests stay in
 * this one class, which xunit runs one test at a time.
 */
using System;
using EPiServer.Logging;
using NLog.Config;
using NLog.Targets;
using Obrarix.Episerver.Logging.NLog;
using Xunit;

/// <summary>
/// Checks that entries written through the adapter carry the logger name, the NLog level mapped
/// from the EPiServer Level, the formatter's text and the exception, and that disabled levels skip
/// the formatter. Each test calls Create first, which routes the global configuration to this
/// instance's MemoryTarget, then compares the target's rendered lines.
/// </summary>
public class NLogLoggerTests
{
    /// <summary>
    /// The pipe-joined layout makes an entry with no exception end in a bare "|". xunit builds a
    /// new class instance per test, so Logs starts empty each time.
    /// </summary>
    private readonly MemoryTarget _memory = new MemoryTarget { Layout = "${logger}|${level}|${message}|${exception}" };

    private ILogger Create(global::NLog.LogLevel minimum)
    {
        var config = new LoggingConfiguration();
        // The rule spans minimum to Fatal, so every level below minimum is disabled.
        config.AddRule(minimum, global::NLog.LogLevel.Fatal, _memory);
        // Assigning Configuration replaces the global one, dropping the previous test's rule.
        global::NLog.LogManager.Configuration = config;
        return new NLogLoggerFactory().Create("jobs");
    }

    [Fact]
    public void CreateWritesUnderTheNamedLogger()
    {
        Create(global::NLog.LogLevel.Trace).Log(Level.Error, "s", (Exception)null, (s, e) => "text", null);
        Assert.Equal(new[] { "jobs|Error|text|" }, _memory.Logs);
    }

    [Fact]
    public void IsEnabledUsesTheMappedLevel()
    {
        var logger = Create(global::NLog.LogLevel.Warn);
        Assert.False(logger.IsEnabled(Level.Information));
        Assert.True(logger.IsEnabled(Level.Warning));
    }

    [Fact]
    public void LogWritesTheFormatterTextWithTheException()
    {
        Create(global::NLog.LogLevel.Trace).Log(Level.Critical, 1, new InvalidOperationException("boom"), (s, e) => $"{s} {e.Message}", null);
        // Critical is expected as Fatal, and the exception renders as type name then message.
        Assert.Equal(new[] { "jobs|Fatal|1 boom|System.InvalidOperationException: boom" }, _memory.Logs);
    }

    [Fact]
    public void LogFallsBackToTheStateThenTheExceptionMessage()
    {
        var logger = Create(global::NLog.LogLevel.Trace);
        // A throwing formatter and a null formatter both fall back to the state's text.
        logger.Log<int, Exception>(Level.Debug, 42, null, (s, e) => throw new InvalidOperationException(), null);
        logger.Log<int, Exception>(Level.Debug, 7, null, null, null);
        // The state is null and the formatter returns whitespace, so the exception message "why"
        // is expected.
        logger.Log<object, Exception>(Level.Debug, null, new Exception("why"), (s, e) => " ", null);
        Assert.Equal(new[] { "jobs|Debug|42|", "jobs|Debug|7|", "jobs|Debug|why|System.Exception: why" }, _memory.Logs);
    }

    [Fact]
    public void LogDoesNotCallTheFormatterWhenTheLevelIsDisabled()
    {
        var called = false;
        Create(global::NLog.LogLevel.Error).Log<int, Exception>(Level.Warning, 1, null, (s, e) => { called = true; return "x"; }, null);
        Assert.False(called);
        Assert.Empty(_memory.Logs);
    }

    [Theory]
    [InlineData(Level.Trace, "Trace")]
    [InlineData(Level.Debug, "Debug")]
    [InlineData(Level.Information, "Info")]
    [InlineData(Level.Warning, "Warn")]
    [InlineData(Level.Error, "Error")]
    [InlineData(Level.Critical, "Fatal")]
    [InlineData((Level)99, "Info")]
    public void MapEpiserverLogLevelMapsEachLevel(Level level, string expected)
    {
        // The undefined value 99 is expected to map to Info.
        Assert.Equal(expected, NLogLogger.MapEpiserverLogLevel(level).Name);
    }
}
