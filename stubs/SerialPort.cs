// Stand-in for System.IO.Ports.SerialPort, compiled in only when the build is not on Windows:
// Mono's own SerialPort never raises DataReceived and cannot open a pseudo-terminal, and there
// is no radio here. It holds only the members PortCommunication uses. At the other end of
// port COM3 sits a stand-in RA86 on a single-wire cable: every frame written comes back as an
// echo, then the radio's reply, raised through DataReceived on a worker thread. Its 64 KiB
// memory starts blank (0xFF) and lasts as long as the program. On any other port nothing
// answers.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace System.IO.Ports
{
    public class SerialPort
    {
        const string radioPort = "COM3";
        static readonly byte[] memory = NewMemory();

        private string portName;
        private bool isOpen;
        private int baudRate = 9600;
        private Parity parity = Parity.None;
        private StopBits stopBits = StopBits.One;
        private int dataBits = 8;
        private Handshake handshake = Handshake.None;
        private int readTimeout = -1;
        private int writeTimeout = -1;

        private readonly Queue<byte> received = new Queue<byte>();
        private Task delivery = Task.FromResult(0);

        public event SerialDataReceivedEventHandler DataReceived;

        public SerialPort(string portName)
        {
            this.portName = portName;
        }

        public string PortName
        {
            get { return portName; }
            set
            {
                // As the real port does: the name of an open port cannot change.
                if (isOpen)
                    throw new InvalidOperationException("The port is already open.");
                portName = value;
            }
        }

        public bool IsOpen
        {
            get { return isOpen; }
        }

        public int BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; }
        }

        public Parity Parity
        {
            get { return parity; }
            set { parity = value; }
        }

        public StopBits StopBits
        {
            get { return stopBits; }
            set { stopBits = value; }
        }

        public int DataBits
        {
            get { return dataBits; }
            set { dataBits = value; }
        }

        public Handshake Handshake
        {
            get { return handshake; }
            set { handshake = value; }
        }

        public int ReadTimeout
        {
            get { return readTimeout; }
            set { readTimeout = value; }
        }

        public int WriteTimeout
        {
            get { return writeTimeout; }
            set { writeTimeout = value; }
        }

        public int BytesToRead
        {
            get { lock (received) return received.Count; }
        }

        public void Open()
        {
            isOpen = true;
        }

        public void Close()
        {
            isOpen = false;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                int n = Math.Min(count, received.Count);
                for (int i = 0; i < n; i++)
                    buffer[offset + i] = received.Dequeue();
                return n;
            }
        }

        public void DiscardInBuffer()
        {
            lock (received) received.Clear();
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (portName != radioPort)
                return;
            byte[] frame = new byte[count];
            Array.Copy(buffer, offset, frame, 0, count);
            byte[] reply = Answer(frame);
            // One worker after another, so the echo and the replies keep the order of the writes.
            lock (received)
                delivery = delivery.ContinueWith(t => { Deliver(frame); Deliver(reply); }, TaskScheduler.Default);
        }

        private void Deliver(byte[] bytes)
        {
            if (bytes.Length == 0)
                return;
            lock (received)
            {
                foreach (byte b in bytes)
                    received.Enqueue(b);
            }
            // No event data: the program's handler reads only BytesToRead.
            SerialDataReceivedEventHandler handler = DataReceived;
            if (handler != null)
                handler(this, null);
        }

        /// <summary>
        /// The radio's side: the handshake, a read "52 hi lo n" answered by "57 hi lo n" and the
        /// n bytes from address hi*256+lo, a write "57 hi lo n" and n bytes stored and answered by
        /// 06, and the exit byte 62 with no answer.
        /// </summary>
        private static byte[] Answer(byte[] frame)
        {
            switch (frame[0])
            {
                case 0x02:
                    if (frame.Length == 1)
                        return new byte[] { 0x53, 0x4D, 0x50, 0x35, 0x35, 0x38, 0xFF, 0xFF };
                    return new byte[] { 0x06 };
                case 0x06:
                    return new byte[] { 0x06 };
                case 0x52:
                    {
                        int address = frame[1] * 256 + frame[2];
                        byte[] reply = new byte[4 + frame[3]];
                        reply[0] = 0x57; reply[1] = frame[1]; reply[2] = frame[2]; reply[3] = frame[3];
                        lock (memory) Array.Copy(memory, address, reply, 4, frame[3]);
                        return reply;
                    }
                case 0x57:
                    {
                        int address = frame[1] * 256 + frame[2];
                        lock (memory) Array.Copy(frame, 4, memory, address, frame[3]);
                        return new byte[] { 0x06 };
                    }
                default:
                    return new byte[0];
            }
        }

        private static byte[] NewMemory()
        {
            byte[] blank = new byte[65536];
            for (int i = 0; i < blank.Length; i++)
                blank[i] = 0xFF;
            return blank;
        }
    }
}
