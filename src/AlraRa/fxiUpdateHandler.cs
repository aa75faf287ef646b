using System;
using System.Collections;
using System.IO;
using System.Net;

namespace AlraRa
{
    /// <summary>
    /// Checks the update FTP server, whose directories are named as the library's versions.
    /// </summary>
    internal class fxiUpdateHandler
    {
        public ArrayList versionDirectories = new ArrayList();

        /// <summary>
        /// Lists the names of the directories in the server's folder into versionDirectories.
        /// </summary>
        public void getFTPDirectories(String server, String user, String pw)
        {
            FtpWebRequest request;
            String line;

            versionDirectories.Clear();
            try {
                request = (FtpWebRequest)WebRequest.Create(server);
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                request.Credentials = new NetworkCredential(user, pw);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream())) {
                    // A Unix listing: a directory's line starts with 'd' and ends with its name.
                    while ((line = reader.ReadLine()) != null) {
                        if (line.StartsWith("d")) {
                            versionDirectories.Add(line.Substring(line.LastIndexOf(' ') + 1));
                        }
                    }
                }
            } catch (SystemException e) {
                Module1.fxiDebug("fxiUpdateHandler) FTP ERROR: " + e.Message);
            }
        }

        /// <summary>
        /// Alerts the user when the server holds a version newer than the library's; true when it does.
        /// </summary>
        public bool updateAlert(String server, String user, String pw)
        {
            String current = FXILibrary.LoadLibVersion();

            getFTPDirectories(server, user, pw);
            foreach (String version in versionDirectories) {
                if (String.Compare(version, current) > 0) {
                    System.Windows.Forms.MessageBox.Show("Cur. Ver: " + current + "\nNew Ver: " + version, "FX Internals - Update Available",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    return (true);
                }
            }
            return (false);
        }
    }
}
