using System;
using System.Windows;
using System.Windows.Threading;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        static System.Threading.Mutex _mutex;
        Classes.App_log app = new Classes.App_log();

        protected override void OnStartup(StartupEventArgs e)
        {
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            bool createdNew;
            // The mutex is created already owned, under the name "ellerel". createdNew is false when
            // another running copy holds it, so this copy shuts down. The static field keeps the
            // mutex referenced while the process lives.
            _mutex = new System.Threading.Mutex(true, "ellerel", out createdNew);
            if (!createdNew)
            {
                Current.Shutdown();
            }
            
            base.OnStartup(e);
        }
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // This handler only writes the exception to the log file. The runtime still ends the
            // process after an unhandled exception.
            app.MyLogFile(DateTime.Now.ToString(),"  (CurrentDomain_UnhandledException())=>  "+ e.ExceptionObject.ToString());
        }
    }
}
