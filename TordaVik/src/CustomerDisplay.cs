/*
 * The customer pole display on a serial port. The till makes a new one each time it reloads its
 * settings and never closes the old one, so the port is opened for each write and closed again.
 */
using System.IO;
using System.IO.Ports;
using System.Text;

namespace TordaVik
{
    public class CustomerDisplay
    {
        private string portName;
        private int baudRate;
        private StopBits stopBits;
        private int dataBits;

        public CustomerDisplay(string portName, int baudRate, StopBits stopBits, int dataBits)
        {
            this.portName = portName;
            this.baudRate = baudRate;
            this.stopBits = stopBits;
            this.dataBits = dataBits;
        }

        /// <summary>
        /// Shows text (the amount) on the display: ESC Q A, the text, then CR.
        /// </summary>
        public void DisplayData(string text)
        {
            Send("\x1BQA" + text + "\r");
        }

        /// <summary>
        /// Passes the cash drawer command through the display's port, one byte per character.
        /// </summary>
        public void KQX(string data)
        {
            Send(data);
        }

        // Latin-1 turns each character 0-255 into the byte of the same value.
        private void Send(string data)
        {
            byte[] bytes = Encoding.GetEncoding(28591).GetBytes(data);
            try
            {
                using (SerialPort port = new SerialPort(portName, baudRate, Parity.None, dataBits, stopBits))
                {
                    port.Open();
                    port.Write(bytes, 0, bytes.Length);
                    port.Close();
                }
            }
            catch (IOException)
            {
                // A pseudo-terminal has no modem lines for SerialPort to set, so it cannot be
                // opened as a serial port; the bytes are written to it as a file.
                using (FileStream port = new FileStream(portName, FileMode.Open, FileAccess.Write))
                {
                    port.Write(bytes, 0, bytes.Length);
                }
            }
        }
    }
}
