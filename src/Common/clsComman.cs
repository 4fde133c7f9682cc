using System;
using System.IO;

namespace Common
{
    /// <summary>
    /// Where the vendor files live: their web address (VENDOR_FILES_URL) and their folders under VENDOR_FILES_ROOT.
    /// </summary>
    public class clsComman
    {
        public string GetURL()
        {
            return Environment.GetEnvironmentVariable("VENDOR_FILES_URL") ?? "http://127.0.0.1/files/";
        }

        public string GetFilePath(string vFolder)
        {
            string vRoot = Environment.GetEnvironmentVariable("VENDOR_FILES_ROOT")
                ?? Path.Combine(Path.GetTempPath(), "VendorFiles");
            return Path.Combine(vRoot, vFolder);
        }
    }
}
