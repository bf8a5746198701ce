/*
 * Tests the start sequence. A first launch unpacks the app data folder, with its App_Info.ini
 * build marker and db folder, before MainActivity opens. Later launches unpack again only when the
 * stored build id differs. A refused storage permission shows a toast and is then asked for again.
 */
using System.IO;
using AndroidHost;
using Teldanor.MobileNav;
using Xunit;

namespace Teldanor.Tests
{
    [Collection("app")]
    public class StartTests
    {
        [Fact]
        public void FirstStartUnpacksAppDataAndOpensMainActivity()
        {
            // Removing the folder makes this launch a true first start.
            if (Directory.Exists(AppFixture.AppFolder))
            {
                Directory.Delete(AppFixture.AppFolder, true);
            }
            AppFixture.StartGranted();
            Assert.IsType<MainActivity>(Device.Top);
            Assert.Single(Device.Activities);
            Assert.Equal("BuildId:1", File.ReadAllText(Path.Combine(AppFixture.AppFolder, "App_Info.ini")).Trim());
            Assert.True(Directory.Exists(Path.Combine(AppFixture.AppFolder, "db")));
        }

        [Fact]
        public void OnlyAChangedBuildIdUnpacksAgain()
        {
            AppFixture.StartGranted();
            string marker = Path.Combine(AppFixture.AppFolder, "db", "marker");
            File.WriteAllText(marker, "");
            // With the same build id nothing is unpacked: the marker file survives, and a deleted
            // db folder is not recreated either.
            AppFixture.StartGranted();
            Assert.True(File.Exists(marker));
            Directory.Delete(Path.Combine(AppFixture.AppFolder, "db"), true);
            AppFixture.StartGranted();
            Assert.False(Directory.Exists(Path.Combine(AppFixture.AppFolder, "db")));

            // A different build id triggers unpacking again, which restores db and rewrites the
            // marker to BuildId:1.
            File.WriteAllText(Path.Combine(AppFixture.AppFolder, "App_Info.ini"), "BuildId:0\n");
            AppFixture.StartGranted();
            Assert.Equal("BuildId:1", File.ReadAllText(Path.Combine(AppFixture.AppFolder, "App_Info.ini")).Trim());
            Assert.True(Directory.Exists(Path.Combine(AppFixture.AppFolder, "db")));
        }

        [Fact]
        public void DeniedStorageShowsTheToastAndAsksAgain()
        {
            Device.Granted.Clear();
            Device.Launch();
            Assert.IsType<SplashActivity>(Device.Top);
            Assert.NotNull(Device.RequestedPermissions);
            Device.Screen();
            Device.AnswerPermissions(false);
            Assert.Contains("toast: We really need your permission", Device.Screen());
            // After the refusal the pending request is cleared; WaitFor polls until the splash
            // screen asks again.
            Assert.Null(Device.RequestedPermissions);
            AppFixture.WaitFor(() => Device.RequestedPermissions != null);
            Device.AnswerPermissions(true);
            Assert.IsType<MainActivity>(Device.Top);
        }
    }
}
