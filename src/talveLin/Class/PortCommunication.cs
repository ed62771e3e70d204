using System;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace talveLin.Class
{
    /// <summary>
    /// Drives one serial port that every instance shares through the static field. Replies collect
    /// in receive_buf as DataReceived fires, and the exchange methods poll receive_count until enough
    /// bytes have arrived.
    /// </summary>
    public class PortCommunication
    {
        /// <summary>
        /// Static, so a second instance that opens a port reuses this object under its own ComName.
        /// </summary>
        static SerialPort sp;
        string comName;
        bool issingle = true;
        public string ComName
        {
            get { return comName; }
            set { comName = value; }
        }
        /// <summary>
        /// Each exchange resets receive_count to zero before sending, so the echo plus the reply must
        /// fit in these 256 bytes.
        /// </summary>
        byte[] receive_buf = new byte[256];
        int receive_count = 0;

        /// <summary>
        /// Raised on a serial port worker thread, not the UI thread. It appends everything pending
        /// at receive_count.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int bytenum = sp.BytesToRead;
            // The event can fire with nothing buffered.
            if (bytenum <= 0)
                return;

            byte[] received = new byte[bytenum];
            sp.Read(received, 0, bytenum);
            for (int i = 0; i < bytenum; i++)
            {
                // Bytes past the end of receive_buf are dropped; no exchange reads that far.
                if (receive_count >= receive_buf.Length)
                    break;
                receive_buf[receive_count] = received[i];
                receive_count++;
            }
        }

        public void openPort(Model mode)
        {
            if(sp == null)
            {
                sp = new SerialPort(comName);
            }
            else if (!sp.IsOpen)
            {
                // An open port cannot take a new name, so it is reused as it is.
                sp.PortName = comName;
            }

           
            // Settings apply only when the port is closed. An already open port keeps its earlier
            // speed and line mode.
            if (!sp.IsOpen)
            {
                sp.BaudRate = mode.baudrate;
                sp.Parity = Parity.None;
                sp.StopBits = StopBits.One;
                sp.DataBits = 8;
                sp.Handshake = Handshake.None;

                sp.ReadTimeout = 288;
                sp.WriteTimeout = 200;
                // A nonzero linesingle means a single-wire link, where our own sent bytes come
                // back before the reply. The reads skip send.Length bytes for that echo.
                issingle = mode.linesingle != 0;

                sp.Open();
                // Attached once the port is open, so a failed Open leaves no handler behind.
                sp.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                // Gives the line 100 ms before the first write.
                Thread.Sleep(100);
            }
        }

        public void closePort()
        {
            if(sp == null)
                return;
            if (sp.IsOpen)
                sp.DataReceived -= new SerialDataReceivedEventHandler(serialPort_DataReceived);
            // Waits a full second even when the port is already closed.
            Thread.Sleep(1000);
            sp.Close();
        }

        public void sendbyte(byte[] send)
        {

            // Drops bytes still in the driver buffer so they are not taken as the reply.
            // receive_buf itself is reset only through receive_count.
            sp.DiscardInBuffer();
            sp.Write(send, 0, send.Count());
        }

        public void sendbyte(byte send)
        {
            sp.DiscardInBuffer();
            byte[] sendarray=new byte[1]{send};
            sp.Write(sendarray, 0, 1);
        }

        /// <summary>
        /// There is no await, so this runs synchronously and blocks the caller, polling every 5 ms.
        /// There is no timeout here, so if the device never answers, only the token ends the wait.
        /// The result is false on cancellation or when the reply differs.
        /// </summary>
        public async Task<bool> sendReceiveByte(byte[] send, byte[] receive, CancellationToken cancellationToken)
        {
            try
            {
                receive_count = 0;

                sendbyte(send);
                if(issingle)
                {
                    // Single wire example: sending 3 bytes and expecting 2 waits for 5 bytes, then
                    // compares receive_buf[3..4].
                    while (receive_count < receive.Count() + send.Count())
                    {
                        if (cancellationToken.IsCancellationRequested)
                            return false;
                        Thread.Sleep(5);
                    }
                }
                else
                {
                    while (receive_count < receive.Count())
                    {
                        if (cancellationToken.IsCancellationRequested)
                            return false;
                        Thread.Sleep(5);
                    }
                }

                bool mismatch = true;
                // Returns true only if every byte matches. The compared bytes no longer change, so
                // a mismatch returns false at once.
                while (mismatch)
                {
                    mismatch = false;
                    if(issingle)
                    {
                        for (int i = send.Count(); i < send.Count() + receive.Count(); i++)
                        {
                            if (receive_buf[i] != receive[i - send.Count()])
                                mismatch = true;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < receive.Count(); i++)
                        {
                            if (receive_buf[i] != receive[i])
                                mismatch = true;
                        }
                    }
 
                    if (mismatch || cancellationToken.IsCancellationRequested)
                        return false;
                }

                // Adds 20 ms after a single-wire exchange before the next command.
                if(issingle)
                    Thread.Sleep(20);
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same as the array overload with a one-byte expected reply.
        /// </summary>
        public async Task<bool> sendReceiveByte(byte[] send, byte receive, CancellationToken cancellationToken)
        {
            try
            {
                receive_count = 0;

                sendbyte(send);
                if (issingle)
                {
                    while (receive_count < send.Count() + 1)
                    {
                        if (cancellationToken.IsCancellationRequested)
                            return false;

                        Thread.Sleep(5);
                    }
                }
                else
                {
                    while (receive_count < 1)
                    {
                        if (cancellationToken.IsCancellationRequested)
                            return false;

                        Thread.Sleep(5);
                    }
                }

                
              

                bool mismatch = true;
                while (mismatch)
                {
                    mismatch = false;
                    if(issingle)
                    {
                        for (int i = send.Count(); i < 1 + send.Count(); i++)
                        {
                            if (receive_buf[i] != receive)
                                mismatch = true;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 1; i++)
                        {
                            if (receive_buf[i] != receive)
                                mismatch = true;
                        }
                    }

                    if (mismatch || cancellationToken.IsCancellationRequested)
                        return false;
                }

                if (issingle)
                    Thread.Sleep(20);
                return true;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Returns relength bytes of reply after any echo, or null on cancellation. Example: single
        /// wire, 4 sent and relength 6 waits for 10 bytes and copies receive_buf[4..9].
        /// </summary>
        public async Task<byte[]> ReceiveMsg(byte[] send, int relength, CancellationToken cancellationToken)
        {
            try
            {
                receive_count = 0;

                sendbyte(send);
                byte[] received = new byte[relength];
                
                if(issingle)
                {
                    while (receive_count < send.Count() + relength)
                    {
                        if (cancellationToken.IsCancellationRequested)
                            return null;
                        Thread.Sleep(20);
                    }
                }
                else
                {
                    while (receive_count < relength)
                    {
                        if (cancellationToken.IsCancellationRequested)
                            return null;
                        Thread.Sleep(20);
                    }
                }
                

 
                if (issingle)
                {
                    for (int i = 0; i < relength; i++)
                    {
                        received[i] = receive_buf[i + send.Count()];
                    }
                }
                else
                {
                    for (int i = 0; i < relength; i++)
                    {
                        received[i] = receive_buf[i];
                    }
                }

                if(issingle)
                    Thread.Sleep(20);
                return received;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Each value under SERIALCOMM holds a port name as data; the value names are not port
        /// names. A missing key yields one empty entry, while a key with no values yields an empty
        /// array.
        /// </summary>
        public static string[] GetCom()
        {
            string[] ComPorts;
            RegistryKey keyCom = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            if (keyCom != null)
            {
                string[] valueNames = keyCom.GetValueNames();
                ComPorts = new string[valueNames.Length];
                for (int i = 0; i < valueNames.Length; i++)
                {
                    ComPorts[i] = (string)keyCom.GetValue(valueNames[i]);
                }
                keyCom.Close();
            }
            else
            {
                ComPorts = new string[1];
                ComPorts[0] = "";
            }
            return ComPorts;
        }
    }
}
