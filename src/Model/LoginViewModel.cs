/*
 * Drives the login screen. A submit command, enabled only while a password is entered, checks
 * network access and runs the login request on a background thread. It then either unlocks and
 * restarts the application or shows an error. Credentials come from the bound UserName and
 * Password properties, and success is read from the static FP_DataModel.Result that the login
 * reply sets.
 */
using zalvovik.Classes;
using zalvovik.Model;
using SoftArcs.WPFSmartLibrary.MVVMCommands;
using SoftArcs.WPFSmartLibrary.MVVMCore;
using SoftArcs.WPFSmartLibrary.SmartUserControls;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading.Tasks;
using MahApps.Metro.Controls;
using System.Net.NetworkInformation;
using System.Windows.Media.Effects;

namespace zalvovik.Model
{
    public class LoginViewModel : ViewModelBase
    {
        private ProgressRing progress;

        private loginWindow m_Login;

        private bool validateuser;
        Connection_Client connectionClient = new Connection_Client();

        App_log app = new App_log();
        public LoginViewModel()
        {
            // In a designer the command and the log file are not set up, so no file access happens
            // at design time.
            if (!ViewModelHelper.IsInDesignModeStatic)
            {
                initializeAllCommands();
                app.CreateLogFile();
            }

        } 

        public string UserName
        {
            get { return GetValue(() => UserName); }
            set { SetValue(() => UserName, value); }
        }



        public string Password
        {
            get { return GetValue(() => Password); }
            set { SetValue(() => Password, value); }

        }


        public string UserImageSource
        {
            get { return GetValue(() => UserImageSource); }
            set { SetValue(() => UserImageSource, value); }
        }

        public ICommand SubmitCommand { get; private set; }

        private async void ExecuteSubmitAsync(object commandParameter)
        {
            SmartLoginOverlay accessControlSystem = commandParameter as SmartLoginOverlay;
            progress = loginWindow.pProgress;
            m_Login = main.lLogin;
            progress.Visibility = Visibility.Visible;

            if (accessControlSystem != null)
            {
                // ValidateUser sets validateuser before returning, so the flag is read only after
                // the await completes.
                await ValidateUser(this.UserName, this.Password);
                if (validateuser == true)
                {

                    progress.Visibility = Visibility.Hidden;
                    accessControlSystem.Unlock();
                    m_Login.Hide();


                    try
                    {
                        // Restart launches a new instance; whether or not it throws, the current
                        // WPF application is shut down next, and a failure is only logged.
                        System.Windows.Forms.Application.Restart();
                    }
                    catch (Exception x)
                    {
                        app.MyLogFile(DateTime.Now.ToString(), "  (ExecuteSubmitAsync())=>  " + x.Message);
                    }
                    Application.Current.Shutdown();

                }
                else
                {
                    progress.Visibility = Visibility.Hidden;
                    accessControlSystem.ShowWrongCredentialsMessage();
                }
            }
            else
            {
                progress.Visibility = Visibility.Hidden;
                accessControlSystem?.ShowNoCredentialsMessage();
            }

        }

        /// <summary>
        /// Returns false for a null or empty Password, which keeps the command disabled until
        /// something is typed.
        /// </summary>
        private bool CanExecuteSubmit(object commandParameter) { return !string.IsNullOrEmpty(Password); }

        private void initializeAllCommands()
        {
            SubmitCommand = new ActionCommand(this.ExecuteSubmitAsync, this.CanExecuteSubmit);
        }

        private async Task ValidateUser(string username, string password)
        {
            FP_DataModel.username = username;


            validateuser = false;
            // Two checks: a network interface must be up, and netCheck.IsOnline must report true.
            // Each failure hides the progress ring and shows its own message, leaving validateuser
            // false.
            bool netStatus = NetworkInterface.GetIsNetworkAvailable();
            bool webStatus = netCheck.IsOnline();
            if (netStatus == true)
            {
                if (webStatus == true)
                {
                    // The blocking request, which can wait up to five minutes per call, runs on
                    // the thread pool so the UI thread stays responsive.
                    await Task.Run(() =>
                    {
                        connectionClient.Get_login_Request(username, password);
                    });


                    // Reads the static flag that the deserialized login reply wrote.
                    validateuser = FP_DataModel.Result;
                }
                else
                {
                    progress.Visibility = Visibility.Hidden;
                    msgDisplay("Internet is connected but not accessible kindly check your connection!");
                }
            }
            else
            {
                progress.Visibility = Visibility.Hidden;
                msgDisplay("Kindly connect to a working network Interface!");
            }



        }

        private void msgDisplay(string msg)
        {
            progress.Visibility = Visibility.Hidden;
            BlurEffect blurEffect = new BlurEffect();

            // The background is saved, replaced with dark gray and blurred with radius 5 while the
            // modal message box is open. Show blocks until the box is dismissed, then the effect
            // and the original brush are restored.
            Brush temp = main.mMain.Background;
            blurEffect.Radius = 5;
            main.mMain.Background = new SolidColorBrush(Colors.DarkGray);
            main.mMain.Effect = blurEffect;
            System.Windows.MessageBox.Show(msg, "Alert", MessageBoxButton.OK, MessageBoxImage.Information);
            main.mMain.Effect = null;
            main.mMain.Background = temp;
        }


    }
}
