/*
 * Sets up the login screen: it calls the logger's CreateLogFile, exposes its progress ring through
 * a static property, and binds a new view model only when the SQLite check finds no stored user.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using zalvovik.Classes;
using zalvovik.Model;
using System;
using System.ComponentModel;
using System.Management;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows;

namespace zalvovik
{
    /// <summary>
    /// Interaction logic for loginWindow.xaml
    /// </summary>
    public partial class loginWindow : MetroWindow
    {
        /// <summary>
        /// Static, so it holds the ring of whichever window last assigned it; construction and each
        /// activation reassign it to this window's ring.
        /// </summary>
        public static ProgressRing pProgress { get; set; }
        public bool userExist { get; private set; }
        public LoginViewModel ViewModel;
        SqliteHelper sqlhelper = new SqliteHelper();
        App_log app = new App_log();

        public loginWindow()
        {
            InitializeComponent();
            app.CreateLogFile();
            pProgress = progrssBar;

            userExist = sqlhelper.checkUserExistence();
            // check user existence in SQLite database
            if (!userExist)
            {
                pProgress = progrssBar;
                ViewModel = new LoginViewModel();
                // When a user already exists, no DataContext is set here, so the window's bindings
                // have no source.
                this.DataContext = ViewModel;
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            pProgress = progrssBar;
        }
        
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing this window ends the whole application, not just this window.
            Application.Current.Shutdown();
        }
    }
}
