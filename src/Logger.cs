using System;
using System.IO;

namespace CampaignGenerator
{
    public class Logger
    {
        // Fetch the name of the file and path for the log file. It is just stored in 
        // the same directory as the executable
        public static string GetLogFilename()
        {
            return frmMain.startupPath + "\\log.txt";
        }

        // Clear old information from the log
        public static void ClearLog()
        {
            // CreateText creates the file or truncates it, so everything logged before is lost.
            StreamWriter file = File.CreateText(GetLogFilename());
            try
            {
                string toWrite = string.Format("{0:G}: {1}", DateTime.Now, "Log cleared.");
                file.WriteLine(toWrite);
            }
            finally
            {
                file.Close();
            }
        }

        // write text to the log. The time the message occurred is prepended to the text supplied
        public static void WriteToLog(string msg)
        {
            // The file is opened, appended and closed for each message, so each line is written
            // out once the call returns. finally closes it even when the write throws.
            StreamWriter file = File.AppendText(GetLogFilename());
            try
            {
                string toWrite = string.Format("{0:G}: {1}", DateTime.Now, msg);
                file.WriteLine(toWrite);
            }
            finally
            {
                file.Close();
            }
        }
    }
}
