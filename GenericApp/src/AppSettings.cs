/*
 * Holds the logged-in participant for the running app: subject id, the password that encrypts the
 * answers, and the study id.
 */
namespace GenericApp
{
    public class AppSettings
    {
        private static AppSettings _instance;

        private AppSettings()
        {
        }

        public static AppSettings GetInstance()
        {
            return _instance ?? (_instance = new AppSettings());
        }

        public int SubjectId { get; set; }

        public string SecurityKey { get; set; }

        public int StudyId { get; set; }
    }
}
