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
    }
}
