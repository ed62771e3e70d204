/*
 * Describes one model's serial-link settings and memory layout. These cover port parameters, the
 * fixed byte sequences for a three-step connection exchange with their expected replies, command
 * header bytes, page size, timeout, start address and the ordered list of channel table columns.
 * The constructor fills all of these with one model's values. It also writes the shared static
 * limits and row count on ChannelColumnClass, so building a second Model overwrites them for every
 * column. The static string arrays hold display texts for port and transfer choices.
 */
using System.Collections.Generic;
using System.IO.Ports;

namespace talveLin.Class
{
    public class Model
    {
        /// <summary>
        /// Entries follow the order of System.IO.Ports.Parity (None 0, Odd 1, Even 2, Mark 3, Space
        /// 4), so an index into this array equals the enum value; for example, index 2 is
        /// Parity.Even.
        /// </summary>
        public static string[] paritytext = new string[] {"None(无)",
        "Odd(奇)",
        "Even(偶)",
        "Mark(=1)",
        "Space(=0)" };
        /// <summary>
        /// Rates are in ascending order; the constructor's 115200 is entry 11, counting from 0.
        /// </summary>
        public static string[] baudratetext = new string[] {"110",
        "300",
        "600",
        "1200",
        "2400",
        "4800",
        "9600",
        "14400",
        "19200",
        "38400",
        "57600",
        "115200",
        "128000",
        "230400",
        "256000",
        "460800",
        "500000",
        "512000",
        "600000",
        "750000",
        "921600",
        "1000000",
        "1500000",
        "2000000"
    };
        /// <summary>
        /// Ten entries, each double the previous one, from 8 up to 4096.
        /// </summary>
        public static string[] packsizetext = new string[] {"8",
        "16",
        "32",
        "64",
        "128",
        "256",
        "512",
        "1024",
        "2048",
        "4096"};

        /// <summary>
        /// As with paritytext, the order matches System.IO.Ports.StopBits (None 0, One 1, Two 2,
        /// OnePointFive 3), so index 1 is StopBits.One, the constructor's choice.
        /// </summary>
        public static string[] stopbitstext = new string[] {"None(无)",
            "One(1位)",
            "Two(2位)",
        "OnePointFive(1.5位)" };
        public static string[] databitstext = new string[] { "5", "6", "7", "8" };

        /// <summary>
        /// linesingle is 0 by default and 1 after the constructor, the same two indexes this array
        /// has.
        /// </summary>
        public static string[] linesingletext = new string[] { "双线通讯", "单线通讯" };
        /// <summary>
        /// These instance fields have defaults of their own, but the constructor overwrites name,
        /// baudrate and linesingle (9600 becomes 115200, 0 becomes 1) and sets parity and stopbits
        /// again. databits is not touched and keeps 8.
        /// </summary>
        public string name;
        public int baudrate = 9600;
        public Parity parity = Parity.None;
        public StopBits stopbits = StopBits.One;
        public int databits = 8;
        public int linesingle = 0;

        private byte[] firstconn;//拿到第一型号第一次交互发送的
        private byte[] firstconnre;//拿型号第一次交互收到的
        private byte[] secondconn;//拿型号第二次交互发送的
        private byte[] secondconnre;//拿到型号第二次交互收到的
        private byte[] thirdconn;//拿第三次
        private byte[] thirdconnre;//第三次收到
        private byte readhead;//读取指令的头
        private byte writehead;//写数据时头
        private byte response;//应答。
        private byte exitconn;//退出连接数据


        /// <summary>
        /// Stored as a byte, so a page size can only be 0 to 255; the constructor uses 16.
        /// </summary>
        private byte pagesize;//页大小
        private List<ChannelColumnClass> channelColumnList;//通道事项表
        private List<ParamClass> paramList;//参数表
        private int timeouttime;
        private int startadr;
        public Model()
        {
            name = "GXT-67";
            baudrate = 115200;
            parity = Parity.None;
            stopbits = StopBits.One;
            linesingle = 1;
            firstconn = new byte[] { 0x02,0x50, 0x52,0x4F,0x47,0x52,0x41,0x4D};
            firstconnre = new byte[] {0x06 };
            secondconn = new byte[] { 0x02 };
            secondconnre = new byte[] { 0x53, 0x4D,0x50,0x35,0x35,0x38,0xFF,0xFF };
            thirdconn = new byte[] { 0x06 };
            thirdconnre = new byte[] { 0x06 };
            readhead = 0x52;
            writehead = 0x57;
            response = 0x06;
            exitconn = 0x62;

            pagesize = 16;
            timeouttime = 2000;
            startadr = 0;

            // These writes go to ChannelColumnClass statics, not to this Model, so the last Model
            // constructed decides rowcount 107 and the 450 to 490 limits for every column.
            ChannelColumnClass.rowcount = 107;
            ChannelColumnClass.maxfreq = 490;
            ChannelColumnClass.minfreq = 450;
            channelColumnList = new List<ChannelColumnClass>();
            
            // One variable is reused, and each block below assigns a new instance before adding
            // it, so the list holds distinct objects. The order of the Add calls is the column
            // order, starting with "ch".
            ChannelColumnClass channel;
            {
                // The "ch" column sets no type, addresses or lengths, so it keeps the enum's
                // default value, zero offsets and lengths, width 50 and null Items.
                channel = new ChannelColumnClass();
                channel.Name = "ch";
                channel.ShowText = "Ch.";
                channelColumnList.Add(channel);
            }

            {
                // Byte-sized fields such as this one set ByteLength and leave BitLength 0, while
                // the bit fields further down do the reverse. Laid out, rxfreq takes bytes 0–3,
                // rxctc 4–5, txfreq 6–9 and txctc 10–11, with no gaps or overlaps.
                channel = new ChannelColumnClass();
                channel.Name = "rxfreq";
                channel.ColumnType = ColumnType.num;
                channel.ShowText = "RX Frequency";
                channel.WideSize = 112;
                channel.ByteAddr = 0;
                channel.BitAddr = 0;
                channel.ByteLength = 4;
                channel.BitLength = 0;
                channelColumnList.Add(channel);
            }

            {
                channel = new ChannelColumnClass();
                channel.Name = "rxctc";
                channel.ColumnType = ColumnType.ctc;
                channel.ShowText = "RX Privacy";
                channel.WideSize = 80;
                channel.ByteAddr = 4;
                channel.BitAddr = 0;
                channel.ByteLength = 2;
                channel.BitLength = 0;
                channelColumnList.Add(channel);
            }

            {
                channel = new ChannelColumnClass();
                channel.Name = "txfreq";
                channel.ColumnType = ColumnType.num;
                channel.ShowText = "TX Frequency";
                channel.WideSize = 112;
                channel.ByteAddr = 6;
                channel.BitAddr = 0;
                channel.ByteLength = 4;
                channel.BitLength = 0;
                channelColumnList.Add(channel);
            }

            {
                channel = new ChannelColumnClass();
                channel.Name = "txctc";
                channel.ColumnType = ColumnType.ctc;
                channel.ShowText = "TX Privacy";
                channel.WideSize = 80;
                channel.ByteAddr = 10;
                channel.BitAddr = 0;
                channel.ByteLength = 2;
                channel.BitLength = 0;
                channelColumnList.Add(channel);
            }

            {
                // txpower and band share byte 12 on separate bits. BitAddr 1 with BitLength 2
                // covers bits 1 and 2, and BitAddr 3 with BitLength 1 covers bit 3, so the two
                // ranges never overlap.
                channel = new ChannelColumnClass();
                channel.Name = "txpower";
                channel.ColumnType = ColumnType.items;
                channel.ShowText = "TX Power";
                channel.Items = new List<string>() { "Low", "High" };
                channel.WideSize = 70;
                channel.ByteAddr = 12;
                channel.BitAddr = 1;
                channel.ByteLength = 0;
                channel.BitLength = 2;
                channelColumnList.Add(channel);
            }

            {
                channel = new ChannelColumnClass();
                channel.Name = "band";
                channel.ColumnType = ColumnType.items;
                channel.ShowText = "Wide/Narrow Band";
                // Narrow is at index 0 and Wide at index 1: two entries for a one-bit field, which
                // can hold only 0 or 1.
                channel.Items = new List<string>() { "Narrow","Wide"};
                channel.WideSize = 100;
                channel.ByteAddr = 12;
                channel.BitAddr = 3;
                channel.ByteLength = 0;
                channel.BitLength = 1;
                channelColumnList.Add(channel);
            }
        }

        /// <summary>
        /// Getters for the six exchange arrays return the stored arrays themselves, so changing an
        /// element through Firstconn or any of the others changes this Model's bytes, not a copy.
        /// </summary>
        public byte[] Firstconn
        {
            get
            {
                return firstconn;
            }

            set
            {
                firstconn = value;
            }
        }

        public byte[] Firstconnre
        {
            get
            {
                return firstconnre;
            }

            set
            {
                firstconnre = value;
            }
        }

        public byte[] Secondconn
        {
            get
            {
                return secondconn;
            }

            set
            {
                secondconn = value;
            }
        }

        public byte[] Secondconnre
        {
            get
            {
                return secondconnre;
            }

            set
            {
                secondconnre = value;
            }
        }

        public byte[] Thirdconn
        {
            get
            {
                return thirdconn;
            }

            set
            {
                thirdconn = value;
            }
        }

        public byte[] Thirdconnre
        {
            get
            {
                return thirdconnre;
            }

            set
            {
                thirdconnre = value;
            }
        }

        public byte Readhead
        {
            get
            {
                return readhead;
            }

            set
            {
                readhead = value;
            }
        }

        public byte Writehead
        {
            get
            {
                return writehead;
            }

            set
            {
                writehead = value;
            }
        }

        public byte Response
        {
            get
            {
                return response;
            }

            set
            {
                response = value;
            }
        }

        public byte Exitconn
        {
            get
            {
                return exitconn;
            }

            set
            {
                exitconn = value;
            }
        }

        public byte Pagesize
        {
            get
            {
                return pagesize;
            }

            set
            {
                pagesize = value;
            }
        }

        /// <summary>
        /// Returns the list the constructor built, not a copy, so adding, removing or reordering
        /// columns through it changes the Model's column order.
        /// </summary>
        public List<ChannelColumnClass> ChannelColumnList
        {
            get
            {
                return channelColumnList;
            }

            set
            {
                channelColumnList = value;
            }
        }

        /// <summary>
        /// Null unless a caller assigns a list; the constructor never creates one.
        /// </summary>
        public List<ParamClass> ParamList
        {
            get
            {
                return paramList;
            }

            set
            {
                paramList = value;
            }
        }

        public int Timeouttime
        {
            get
            {
                return timeouttime;
            }

            set
            {
                timeouttime = value;
            }
        }

        public int Startadr
        {
            get
            {
                return startadr;
            }

            set
            {
                startadr = value;
            }
        }
    }
}
