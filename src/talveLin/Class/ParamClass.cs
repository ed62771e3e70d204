/*
 * Describes one parameter: its display and default texts, a System.Drawing.Point, where its value
 * lies by byte and bit address and length, and an optional list of item texts. It uses the same
 * four address and length properties as ChannelColumnClass. One static paramAdr array is shared
 * across all parameters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace talveLin.Class
{
    public class ParamClass
    {
        /// <summary>
        /// Because it is static, one array serves every ParamClass instance; it is null until
        /// assigned.
        /// </summary>
        public static byte[] paramAdr;

        private ValueType type;

        public ValueType Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        private  string  defaultText;

        public string DefaultText
        {
            get
            {
                return defaultText;
            }

            set
            {
                defaultText = value;
            }
        }

        private Point point;

        /// <summary>
        /// Point is a struct, so the getter returns a copy. To change a position, assign a whole
        /// new Point; the compiler rejects setting X or Y directly on the property.
        /// </summary>
        public Point Point
        {
            get
            {
                return point;
            }

            set
            {
                point = value;
            }
        }

        private int byteAdr;

        public int ByteAdr
        {
            get
            {
                return byteAdr;
            }

            set
            {
                byteAdr = value;
            }
        }

        private int bitAdr;

        public int BitAdr
        {
            get
            {
                return bitAdr;
            }

            set
            {
                bitAdr = value;
            }
        }

        private int byteLength;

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

        private int bitLength;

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

        private string name;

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

        private string showText;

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

        private List<string> items;

        /// <summary>
        /// The getter returns the stored list, not a copy, so edits through it change this
        /// parameter's items; the field starts as null.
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
