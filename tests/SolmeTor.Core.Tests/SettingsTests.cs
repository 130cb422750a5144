/*
 * Loads the same JSON into SettingsService from a temp file and from a stream, through both
 * Connect and ConnectAsync, then checks the typed getters with AssertSettings. WatchLoaded must
 * subscribe to DefaultSettingsLoaded before the load starts, because its task completes only when
 * that event fires. The last test checks that bad JSON makes ConnectAsync fail without raising the
 * event.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Services;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class SettingsTests
    {
        private const string SETTINGS = "{\"Url\":\"http://127.0.0.1/\",\"Enabled\":true,\"Retries\":3}";

        /// <summary>
        /// Each getter gives null for a missing key and also for a value of the wrong JSON type.
        /// Retries is a number, so GetBool returns null; Enabled is a boolean, so GetInt returns
        /// null.
        /// </summary>
        private static void AssertSettings(ISettingsService settings)
        {
            Assert.True(settings.HasSetting("Url"));
            Assert.False(settings.HasSetting("Missing"));
            Assert.Equal("http://127.0.0.1/", settings.GetString("Url"));
            Assert.Null(settings.GetString("Missing"));
            Assert.True(settings.GetBool("Enabled"));
            Assert.Null(settings.GetBool("Retries"));
            Assert.Equal(3, settings.GetInt("Retries"));
            Assert.Null(settings.GetInt("Enabled"));
            Assert.Null(settings.GetInt("Missing"));
        }

        private static Task WatchLoaded(ISettingsService settings)
        {
            // RunContinuationsAsynchronously keeps the awaiting test code off the thread that
            // raises the event, and TrySetResult tolerates the event firing more than once.
            var loaded = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            settings.DefaultSettingsLoaded += (sender, e) => loaded.TrySetResult(true);
            return loaded.Task;
        }

        private static Stream SettingsStream()
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(SETTINGS));
        }

        [Fact]
        public async Task SettingsLoadFromAFileAndRaiseDefaultSettingsLoaded()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, SETTINGS);
            try
            {
                var settings = new SettingsService();
                var loaded = WatchLoaded(settings);
                settings.Connect(file, null);
                // After the synchronous Connect from a file, the test waits for the event before
                // checking values.
                await loaded.TimeoutAfter(TimeSpan.FromSeconds(5));
                AssertSettings(settings);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public async Task SettingsLoadAsyncFromAFileAndFromAStream()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, SETTINGS);
            try
            {
                var fromFile = new SettingsService();
                await fromFile.ConnectAsync(file, null);
                AssertSettings(fromFile);
            }
            finally
            {
                File.Delete(file);
            }

            var fromStream = new SettingsService();
            var loaded = WatchLoaded(fromStream);
            await fromStream.ConnectAsync(SettingsStream(), null);
            await loaded.TimeoutAfter(TimeSpan.FromSeconds(5));
            AssertSettings(fromStream);
        }

        [Fact]
        public void SettingsLoadFromAStream()
        {
            var settings = new SettingsService();
            // From a stream, the values are checked right after Connect with no wait for the
            // event.
            settings.Connect(SettingsStream(), null);
            AssertSettings(settings);
        }

        [Fact]
        public async Task ABadFileFailsTheAsyncLoad()
        {
            var settings = new SettingsService();
            var loaded = WatchLoaded(settings);
            await Assert.ThrowsAnyAsync<Exception>(() => settings.ConnectAsync(new MemoryStream(Encoding.UTF8.GetBytes("{ not json")), null));
            // Task.WhenAny returns the delay task, not the loaded task, when the event does not
            // fire within 500 ms.
            Assert.NotSame(loaded, await Task.WhenAny(loaded, Task.Delay(500)));
        }
    }
}
