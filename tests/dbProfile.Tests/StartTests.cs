/*
 * Checks that the first start on a new day shows the About dialog, records today as the last run
 * date and writes the settings file, and that a second start on the same day does not show About.
 */
using System;
using System.IO;
using System.Linq;
using DaldaTra.Common;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dbProfile.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsAboutAtTheFirstStartOfTheDayOnly()
        {
            var app = new AppHarness();
            clsAppSettings.Initialize();
            clsAppSettings.dbProfile_Application_LastRunDate = "2000-01-01";

            app.Run(form => Assert.StartsWith("dbProfile", form.Text));
            Assert.Contains(app.Dialogs, d => d == "About");
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), clsAppSettings.dbProfile_Application_LastRunDate);
            Assert.True(File.Exists(Path.Combine(clsAppSettings.Application_DataFolder, "dbTools.settings.txt")));

            var again = new AppHarness();
            again.Run(form => { });
            Assert.DoesNotContain(again.Dialogs, d => d == "About");
        }
    }
}
