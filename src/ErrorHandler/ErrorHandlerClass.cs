using System;
using System.IO;

namespace ErrorHandler
{
    /// <summary>
    /// Writes error messages, with their date and time, to named logs in the VENDOR_LOG_DIR folder.
    /// </summary>
    public class ErrorHandlerClass
    {
        public void GetErrorMessage(string vMessage, string vLogName)
        {
            string vFolder = Environment.GetEnvironmentVariable("VENDOR_LOG_DIR")
                ?? Path.Combine(Path.GetTempPath(), "VendorLogs");
            Directory.CreateDirectory(vFolder);
            File.AppendAllText(Path.Combine(vFolder, vLogName + ".log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + vMessage + Environment.NewLine);
        }
    }
}
