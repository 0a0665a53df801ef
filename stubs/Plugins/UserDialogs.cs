/*
 * Stand-in for Acr.UserDialogs, which no registry here serves: the progress dialog the login shows
 * while the study is loaded. Showing it puts its title on Console.Error; disposing hides it.
 */
using System;

namespace Acr.UserDialogs
{
    public class ProgressDialogConfig
    {
        public string Title { get; set; }
        public bool IsDeterministic { get; set; }
    }

    public interface IProgressDialog : IDisposable
    {
        void Show();
    }

    public interface IUserDialogs
    {
        IProgressDialog Progress(ProgressDialogConfig config);
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; private set; } = new UserDialogs();

        public static void Init(object activity)
        {
            Instance = new UserDialogs();
        }

        public IProgressDialog Progress(ProgressDialogConfig config) => new ProgressDialog(config);

        class ProgressDialog : IProgressDialog
        {
            readonly ProgressDialogConfig _config;
            public ProgressDialog(ProgressDialogConfig config) => _config = config;
            public void Show() => Console.Error.WriteLine("[progress] " + _config.Title);
            public void Dispose() => Console.Error.WriteLine("[progress] done");
        }
    }
}
