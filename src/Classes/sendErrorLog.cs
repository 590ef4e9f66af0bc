/*
 * Emails the local error log to a fixed support address with a short HTML description of the
 * machine, then deletes the log. SystemInfo fills its properties from a WMI query of the operating
 * system and from the registry entry for the first processor. SEND_SUCCESS_MAIL builds the subject
 * and body from a SystemInfo, then attaches the log file and sends it over SMTP with SSL on port
 * 587. It releases the message and attachment, and deletes the file only after the send returns.
 */
using System; 
using System.Linq;
using System.Security.Cryptography;
using System.Net;
using System.Net.Mail;
using System.Management;
using System.Runtime.InteropServices;
using System.IO.Compression;
using System.Windows;
using System.IO;
using Microsoft.Win32;

namespace zalvovik.Classes
{
    public class sendErrorLog
    {
        

        public class SystemInfo
        {
            public string machineName { get; set; }
            public string OsArch { get; set; }
            public string caption { get; set; }
            public string processor { get; set; }

            /// <summary>
            /// Each returned instance overwrites the properties, so with several results the last
            /// one wins; a property whose WMI value is null keeps its previous value.
            /// </summary>
            public void getOperatingSystemInfo()    // Getting OS details
            {
                ManagementObjectSearcher mosQ = new ManagementObjectSearcher("select * from Win32_OperatingSystem");
                foreach (ManagementObject moQ in mosQ.Get())
                {
                    if (moQ["Caption"] != null)
                    {
                        caption = moQ["Caption"].ToString();
                    }
                    if (moQ["OSArchitecture"] != null)
                    {   //Check whether OS Architecture is Available
                        OsArch = moQ["OSArchitecture"].ToString();
                    }
                    machineName = Environment.MachineName;

                }
                mosQ.Dispose();
            }

            public void getProcessorInfo()

            {    // Getting CPU details

                // Key 0 describes the first processor; if the key or its ProcessorNameString value
                // is missing, processor stays null and the body shows an empty field there.
                RegistryKey processor_name = Registry.LocalMachine.OpenSubKey(@"Hardware\Description\System\CentralProcessor\0", RegistryKeyPermissionCheck.ReadSubTree);   //This registry entry contains entry for processor info.

                if (processor_name != null)
                {

                    if (processor_name.GetValue("ProcessorNameString") != null)
                    {
                        processor = processor_name.GetValue("ProcessorNameString").ToString();
                    }
                    processor_name.Dispose();

                }

            }


        }

        private string strSubject;
        private string strBody;
        public void SEND_SUCCESS_MAIL()
        {

            void prepare_success_mail()
                {
                    SystemInfo x = new SystemInfo();
                    x.getOperatingSystemInfo();
                    x.getProcessorInfo();

                    strSubject = "elleRel Error log file";
                    
                    // The <br/> tags rely on IsBodyHtml being set to true before sending.
                    strBody = string.Format("Windows version: {0} <br/> Machine Name: {1} <br/> Architecture : {2} <br/> Processor: {3}", x.caption, x.machineName, x.OsArch, x.processor);
                }

            string getFile()
            {
                string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                string userFilePath = Path.Combine(localAppData, "rsErrorlog");
                DirectoryInfo i = new DirectoryInfo(userFilePath);
                // Opening the file read-only throws if it is missing or held open elsewhere, which
                // aborts the send through the outer catch. When the directory itself is missing,
                // no check is made, and the returned path fails later in the Attachment
                // constructor.
                if (Directory.Exists(userFilePath))
                {
                    // This statement ensures that no other program is using the log file while it's emailing it.Ensure the file can be open.
                    using (FileStream resource = new FileStream(Path.Combine(i.FullName,"ErrorLog.txt"), FileMode.Open, FileAccess.Read))
                    {
                        resource.Dispose();
                    }
                }
               return Path.Combine(i.FullName, "ErrorLog.txt");
            }


            // Runs before the try, so a failure while reading WMI or the registry reaches the
            // caller instead of being caught here.
            prepare_success_mail();
            MailMessage _email = new MailMessage();
            try
            {
                   // Implement an ssl certificated email  by configuring your meail client with the right credentials
                    _email.From = new MailAddress("errorlog@mail.example");
                    _email.To.Add("support@mail.example");
                    _email.Subject = strSubject;
                    _email.Body = strBody; 
                    Attachment x = new Attachment(getFile());
                    _email.Attachments.Add(x);
                    _email.IsBodyHtml = true;

                    using (SmtpClient client = new SmtpClient("smtp.gmail.com"))
                    {
                        client.Port = 587;
                        client.UseDefaultCredentials = false;
                        client.Credentials = new NetworkCredential("errorlog@mail.example", "<SMTP_PASSWORD>");
                        client.EnableSsl = true;

                        client.Send(_email);
                        // Disposing the message also disposes its attachments, closing the stream
                        // on the log file so it can be deleted below.
                        _email.Dispose();
                        x.Dispose();


                    // This statement ensures that  file is deleted after sending email.Ensure the file can be open.
                    string i = getFile();
                    // The file is opened once more to confirm nothing else holds it before
                    // File.Delete; a failure here is caught, leaving the file in place after the
                    // mail was already sent.
                    if (File.Exists(i))
                    {
                        using (FileStream resource = new FileStream(i, FileMode.Open, FileAccess.Read))
                        {
                            resource.Dispose();
                        }
                        File.Delete(i);
                    }
                    }



                

            }

            catch (Exception)
            {
                // Releases the attachment, so the log file is not left locked.
                _email.Dispose();
            }

        }









    }
}
