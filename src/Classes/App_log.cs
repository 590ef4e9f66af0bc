/*
 * Keeps a plain-text error log under the user's local application data folder. CreateLogFile
 * creates the folder and an empty log file when either is missing, and stores the file name in a
 * static property. MyLogFile appends one line to that file and swallows any failure. Because the
 * name is static, CreateLogFile must have run once, from any instance, before MyLogFile can write.
 */
using zalvovik.Model;
using System;
using System.IO;
using System.Linq;


namespace zalvovik.Classes
{
    public class App_log
    {
        public string file_Name;
        private string userFilePath;

        private string localAppData;

        public static string fileName { get; set; }

        public void CreateLogFile()
        {
            localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            userFilePath = Path.Combine(localAppData, "rsErrorlog");

            if (!Directory.Exists(userFilePath))
            {
                Directory.CreateDirectory(userFilePath);
            }
            DirectoryInfo i = new DirectoryInfo(userFilePath);
            fileName ="ErrorLog.txt";
            string path = Path.Combine(i.FullName, fileName);
            // The empty using block closes the stream File.Create returns, so the new file is not
            // left locked.
            if (!File.Exists(path)) { using (File.Create(path)) { } }

        }

        public void MyLogFile(string strCategory, string strMessage)
        {
            try
            {
                localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                userFilePath = Path.Combine(localAppData, "rsErrorlog");

                using (StreamWriter sw = new StreamWriter(new FileStream(Path.Combine(new DirectoryInfo(userFilePath).FullName, fileName), FileMode.Append)))
                {
                    sw.WriteLine("{0}{1}", strCategory, strMessage);
                }
            }
            catch (Exception)
            {


            }
        }



      

    }



}
