/*
 * Reports whether the backend is reachable: the device's network state is checked first, then a
 * database check result that one shared instance caches.
 */
namespace SurveyEngine.Other
{
    public class Connectivity
    {
        private static Connectivity _instance;
        /// <summary>
        /// Starts true, so a connected device counts as reachable before any check has run.
        /// </summary>
        private bool _connectionAvailable = true;

        private Connectivity()
        {
        }

        public static Connectivity GetInstance()
        {
            return _instance ?? (_instance = new Connectivity());
        }

        /// <summary>
        /// Passing false reuses the last stored result; passing true runs a new check and stores
        /// it.
        /// </summary>
        public bool ConnectionAvailable(bool checkConnection)
        {
            if (!Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                return false;
            if (!checkConnection)
                return _connectionAvailable;
            _connectionAvailable = new Database.ZalletroDatabase().CheckConnection();
            return _connectionAvailable;
        }

        public void CheckConnectionAvailability()
        {
            _connectionAvailable = new Database.ZalletroDatabase().CheckConnection();
        }
    }
}
