/*
 * Runs the device program as a child process against a QuestionEngine address and checks its first
 * screen. With the fixture's service it shows the login view with its translated Dutch texts; with
 * nothing listening it shows the no-internet view until a service is started on that same address
 * and retry is tapped.
 */
extern alias QuestionEngineStandIn;

using System.IO;
using QuestionEngineStandIn::QuestionEngineService;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// First start of the app from its launcher: MainActivity → App → BackgroundView.
    /// </summary>
    [Collection(QuestionEngineCollection.Name)]
    public class StartTests
    {
        private readonly QuestionEngineFixture _fixture;

        public StartTests(QuestionEngineFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void WithTheServiceUpTheLanguagesAreSynchronisedAndTheLoginViewShowsItsTranslatedTexts()
        {
            using (var device = new DeviceSession(_fixture.Address))
            {
                Assert.Contains("label \"Gebruikersnaam\"", device.Screen);
                Assert.Contains("label \"Wachtwoord\"", device.Screen);
                Assert.Contains("button \"Inloggen\"", device.Screen);
            }
        }

        [Fact]
        public void WithTheServiceDownTheNoInternetViewShowsAndItsRetryLeadsToTheLoginViewOnceTheServiceAnswers()
        {
            // FreePort closes its listener again, so nothing answers on this port until the
            // service below is started.
            var url = "http://127.0.0.1:" + QuestionEngineFixture.FreePort();
            using (var device = new DeviceSession(url + QuestionEngineHost.ServicePath))
            {
                Assert.Contains("geen internetverbinding", device.Screen);
                Assert.DoesNotContain("Gebruikersnaam", device.Screen);

                // Retrying while the service is still down stays on the same view.
                Assert.Contains("geen internetverbinding", device.Tap("Opnieuw proberen"));

                // A folder under the fixture's data folder, so the fixture's recursive delete in
                // Dispose removes it too.
                using (QuestionEngineHost.Start(url, Path.Combine(_fixture.DataFolder, "later")))
                {
                    var screen = device.Tap("Opnieuw proberen");

                    Assert.Contains("label \"Gebruikersnaam\"", screen);
                    Assert.DoesNotContain("geen internetverbinding", screen);
                }
            }
        }
    }
}
