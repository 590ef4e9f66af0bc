// Stand-in for Autoupdater.NET: the library is not served here. Only the call this project makes.
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        /// <summary>
        /// Reads the feed (&lt;item&gt;&lt;version&gt;1.2.3.4&lt;/version&gt;&lt;url&gt;…&lt;/url&gt;&lt;/item&gt;) and, when its
        /// version is newer than the running program's, asks the user and opens the download address.
        /// </summary>
        public static void Start(string appCast)
        {
            XElement item;
            using (var client = new WebClient())
                item = XDocument.Parse(client.DownloadString(appCast)).Root;
            var latest = new Version(item.Element("version").Value.Trim());
            var url = item.Element("url").Value.Trim();
            var installed = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            if (latest <= installed)
                return;
            var answer = MessageBox.Show(string.Format("Version {0} is available; you have {1}. Download it now?", latest, installed),
                "Update Available", MessageBoxButton.YesNo, MessageBoxImage.Information);
            if (answer == MessageBoxResult.Yes)
                Process.Start(url);
        }
    }
}
