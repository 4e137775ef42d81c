// Stand-in for the parallel-port printer control (LPT1 to LPT3 opened as files on Windows): the
// text goes to the port's device file, LPT1 being /dev/lp0, LPT2 /dev/lp1 and LPT3 /dev/lp2,
// in the GB2312 code page that Chinese receipt printers read.
using System;
using System.IO;
using System.Text;

namespace pos
{
    public class LPTControl
    {
        private FileStream port = null;

        /// <summary>
        /// Opens LPT1, LPT2 or LPT3 for writing; false when the port cannot be opened.
        /// </summary>
        public bool Open(string portName)
        {
            try
            {
                int number = Convert.ToInt32(portName.Substring(3)) - 1;
                port = new FileStream("/dev/lp" + number, FileMode.Open, FileAccess.Write);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void NewRow()
        {
            Write(new byte[] { 13, 10 });
        }

        /// <summary>
        /// The text and a line end.
        /// </summary>
        public void WriteLine(string text)
        {
            Write(Encoding.GetEncoding("gb2312").GetBytes(text ?? ""));
            NewRow();
        }

        public void Close()
        {
            if (port != null)
            {
                port.Close();
                port = null;
            }
        }

        private void Write(byte[] data)
        {
            port.Write(data, 0, data.Length);
            port.Flush();
        }
    }
}
