// Stand-in for the Windows spooler's raw printing helper (winspool.drv OpenPrinter /
// StartDocPrinter / WritePrinter): the bytes go unchanged to the CUPS queue of that name through
// `lp -d NAME -o raw`. Text goes in the GB2312 code page that Chinese receipt printers read.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace pos
{
    public static class RawPrinterHelper
    {
        /// <summary>
        /// Sends count bytes starting at bytes to the printer as one raw job.
        /// </summary>
        public static bool SendBytesToPrinter(string printerName, IntPtr bytes, int count)
        {
            byte[] data = new byte[count];
            Marshal.Copy(bytes, data, 0, count);
            return SendToPrinter(printerName, data);
        }

        public static bool SendStringToPrinter(string printerName, string text)
        {
            return SendToPrinter(printerName, Encoding.GetEncoding("gb2312").GetBytes(text ?? ""));
        }

        /// <summary>
        /// A line feed, which moves the receipt printer to the next line.
        /// </summary>
        public static bool PrintLF(string printerName)
        {
            return SendToPrinter(printerName, new byte[] { 10 });
        }

        private static bool SendToPrinter(string printerName, byte[] data)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo("lp", "-s -d \"" + printerName + "\" -o raw");
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardInput = true;
                using (Process process = Process.Start(startInfo))
                {
                    process.StandardInput.BaseStream.Write(data, 0, data.Length);
                    process.StandardInput.Close();
                    process.WaitForExit();
                    return process.ExitCode == 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
