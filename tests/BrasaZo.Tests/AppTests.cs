/*
 * Runs the app through Phone.Program.Main with a scripted console and checks the printed lines.
 * Main prints a screen line before it reads any input, so the output ends with a newline and the
 * split leaves an empty last element, which is why assertions count from the end with ^n. Scripts
 * open with "y" to answer the location prompt.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace BrasaZo.Tests
{
    // One class, so that the tests never share the console or Xamarin.Forms' static state at once.
    public class AppTests
    {
        static string[] Run(string input, params string[] args)
        {
            var output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            Phone.Program.Main(args);
            return output.ToString().Split(Environment.NewLine);
        }

        [Theory]
        [InlineData("abc", "loaded https://portal.example/connexion.php?token=abc")]
        [InlineData("", "loaded https://portal.example/index.php")]
        public void PortalOpensWithTheTokenWhenOneIsGiven(string token, string loaded)
        {
            // An empty token reaches App.Token as "", not null, yet the portal is expected to open
            // index.php rather than connexion.php.
            Assert.Contains(loaded, Run("y\n", token));
        }

        [Theory]
        [InlineData("y\n", 1)]
        [InlineData("n\nn\n", 2)]
        public void LocationPermissionIsAskedAgainWhenRefused(string answers, int prompts)
        {
            var output = Run(answers);
            Assert.Equal(prompts, output.Count(line => line == "permission LocationWhenInUse? [y/n]"));
            Assert.Contains("loaded https://portal.example/index.php", output);
        }

        [Theory]
        [InlineData("Android")]
        [InlineData("iOS")]
        public void LinkToAnotherSiteOpensInTheBrowser(string platform)
        {
            // PhonePlatform reads this variable when Main creates it, so it must be set before
            // Run; the finally restores the Android default for the tests that follow.
            Environment.SetEnvironmentVariable("PHONE_PLATFORM", platform);
            try
            {
                var output = Run("y\ntap https://other.example/page\n");
                // No loaded or failed line comes before the browser line, so the app cancelled the
                // navigation before the renderer looked for the file.
                Assert.Equal(new[] { "browser https://other.example/page", "screen: web page", "" }, output[^3..]);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PHONE_PLATFORM", null);
            }
        }

        [Fact]
        public void FailedPageShowsTheMessageAndRefreshTriesItAgain()
        {
            var output = Run("y\ntap https://portal.example/missing.php\nrefresh\n");
            // ^4 is the screen after the tap; ^3 shows that refresh retried the same URL, which
            // fails again.
            Assert.Equal("screen: Un problème est survenu merci de réessayer [Refresh]", output[^4]);
            Assert.Equal("failed https://portal.example/missing.php", output[^3]);
        }

        [Fact]
        public void OfflineShowsTheMessageUntilRefreshLoadsThePage()
        {
            var output = Run("y\noffline\ntap https://portal.example/connexion.php\nonline\nrefresh\n");
            // ^5 is the screen after the offline tap; refresh then reloads connexion.php, not
            // index.php.
            Assert.Equal("screen: Aucun accès à Internet [Refresh]", output[^5]);
            Assert.Equal(new[] { "loaded https://portal.example/connexion.php", "screen: web page", "" }, output[^3..]);
        }

        [Fact]
        public void BackGoesThroughTheHistoryAndLeavesTheAppOnTheFirstPage()
        {
            var output = Run("y\ntap https://portal.example/connexion.php\nback\nback\nback\n");
            // The first back returns to index.php; the second finds no history, so Main returns
            // and the third back is never read.
            Assert.Equal(new[] { "loaded https://portal.example/connexion.php", "screen: web page", "loaded https://portal.example/index.php", "screen: web page", "" }, output[^5..]);
        }
    }
}
