/*
 * Checks HSPLog's level filter and line format by capturing what is printed through Engine.Output.
 */
using Xunit;

namespace EVDANO.Hsp.Tests
{
    public class LogTests
    {
        [Fact]
        public void ALevelAdmitsItselfAndTheLevelsAfterItAndErrorsAlways()
        {
            HSPLog.ComponentName = null;
            string[] lines = { "debug line", "info line", "warn line", "error line" };
            foreach (LogLevelType level in new[] { LogLevelType.DEBUG, LogLevelType.INFO, LogLevelType.WARN, LogLevelType.ERROR })
            {
                HSPUnityPlugin.LogLevel = level;
                Assert.Equal(level, HSPLog.LogLevel);
                string output = Engine.Output(() =>
                {
                    HSPLog.Debug(lines[0]);
                    HSPLog.Info(lines[1]);
                    HSPLog.Warn(lines[2]);
                    HSPLog.Error(lines[3]);
                });
                for (int i = 0; i < lines.Length; i++)
                {
                    // A line appears only when its index reaches the level's number; at WARN,
                    // which is 2, the debug and info lines are absent and the warn and error lines
                    // are present.
                    Assert.Equal(i >= (int)level, output.Contains(lines[i]));
                }
            }
            // The level is static and shared, so it is put back for the tests that follow.
            HSPUnityPlugin.LogLevel = LogLevelType.DEBUG;
        }

        [Fact]
        public void ALineNamesItsComponentClassAndMethod()
        {
            HSPUnityPlugin.LogLevel = LogLevelType.DEBUG;
            HSPLog.ComponentName = "Net";
            string full = Engine.Output(() => HSPLog.Info("hi", this, "Run"));
            HSPLog.ComponentName = null;
            string methodAlone = Engine.Output(() => HSPLog.Warn("hi", null, "Run"));

            Assert.Equal("[Net][LogTests::Run] hi", full.Trim());
            // With no component and a null object, the brackets reduce to "[::Run]".
            Assert.Equal("[::Run] hi", methodAlone.Trim());
        }
    }
}
