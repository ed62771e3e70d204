/*
 * Describes one column of the channel table: its display text and width, where its value sits in a
 * channel's bytes (a byte offset and byte length, or a bit offset and bit length), and, for
 * list-type columns, the allowed item texts. Model creates these objects and fills them through
 * the plain get/set properties. The static members hold values shared by all columns, so each new
 * Model overwrites them.
 */
using System.Collections.Generic;

namespace talveLin.Class
{
    public class ChannelColumnClass
    {
        string name = "";
        private ColumnType columnType;
        private string showText = "";
        /// <summary>
        /// A column whose width is never set keeps 50, which is what Model's "ch" column gets.
        /// </summary>
        private int wideSize= 50;
        private int byteAddr=0;
        private int bitAddr=0;
        private int byteLength=0;
        private int bitLength = 0;
        /// <summary>
        /// Stays null unless assigned; Model fills it only for columns of type items.
        /// </summary>
        private List<string> items;
        /// <summary>
        /// The static members below are shared by every column. Model's constructor sets maxfreq,
        /// minfreq and rowcount.
        /// </summary>
        public static Dictionary<string, string> ctcsTextToCode;
        /// <summary>
        /// Neither dictionary is assigned in this class, so both are null until something outside
        /// sets them.
        /// </summary>
        public static Dictionary<string, string> ctcsCodeToText;
        public static decimal maxfreq;
        public static decimal minfreq;
        public static int rowcount;

        public ColumnType ColumnType
        {
            get
            {
                return columnType;
            }

            set
            {
                columnType = value;
            }
        }

        public string ShowText
        {
            get
            {
                return showText;
            }

            set
            {
                showText = value;
            }
        }

        public int WideSize
        {
            get
            {
                return wideSize;
            }

            set
            {
                wideSize = value;
            }
        }

        public int ByteAddr
        {
            get
            {
                return byteAddr;
            }

            set
            {
                byteAddr = value;
            }
        }

        public int BitAddr
        {
            get
            {
                return bitAddr;
            }

            set
            {
                bitAddr = value;
            }
        }

        public int ByteLength
        {
            get
            {
                return byteLength;
            }

            set
            {
                byteLength = value;
            }
        }

        public int BitLength
        {
            get
            {
                return bitLength;
            }

            set
            {
                bitLength = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        /// <summary>
        /// The getter hands back the same list object, so adding or removing entries through it
        /// changes this column's items directly.
        /// </summary>
        public List<string> Items
        {
            get
            {
                return items;
            }

            set
            {
                items = value;
            }
        }
    }
}
