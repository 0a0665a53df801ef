using SurveyEngine.Helpers;
using Xunit;

namespace SurveyApp.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void AnAnswerEncryptedWithAPasswordDecryptsBackWithThatPasswordOnly()
        {
            TestHome.Use();
            Encryption.CreateSalt();
            for (var i = 0; i < 50; i++)
            {
                var answer = "answer " + i;
                var encrypted = Encryption.EncryptAnswer(answer, "secret");

                Assert.NotEqual(answer, encrypted);
                Assert.Equal(answer, Encryption.DecryptAnswer(encrypted, "secret"));
                Assert.NotEqual(answer, Encryption.DecryptAnswer(encrypted, "other"));
            }
        }

        /// <summary>
        /// The salt that CreateSalt returns is the stored one that the keys are derived from, also
        /// when its random bytes are no valid UTF-16 (about one salt in five).
        /// </summary>
        [Fact]
        public void TheSaltReturnedIsTheSaltStored()
        {
            TestHome.Use();
            for (var i = 0; i < 50; i++)
            {
                var salt = Encryption.CreateSalt();

                Assert.Equal(System.Text.Encoding.Unicode.GetBytes(Plugin.Settings.CrossSettings.Current.GetValueOrDefault<string>("Salt", null)), salt);
            }
        }
    }
}
