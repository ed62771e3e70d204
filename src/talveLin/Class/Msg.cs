/*
 * Holds the user-facing message texts as instance fields with English defaults, each behind a
 * get/set property. A caller can swap in other wording on one Msg instance without affecting any
 * other instance. The setters take any value, null included, and the getters return it unchanged.
 */
namespace talveLin.Class
{
    public  class Msg
    {
        //超出范围提示
     private string  outfreq = "Out of frequency range!";

        public string Outfreq
        {
            get
            {
                return outfreq;
            }

            set
            {
                outfreq = value;
            }
        }

        /// <summary>
        /// Readcomplete and Writecomplete are the two transfer-result texts, each in its own field,
        /// so changing one leaves the other as it was.
        /// </summary>
        private string readcomplete = "Read complete!";

        public string Readcomplete
        {
            get
            {
                return readcomplete;
            }

            set
            {
                readcomplete = value;
            }
        }

        private string writecomplete = "Write complete!";

        public string Writecomplete
        {
            get
            {
                return writecomplete;
            }

            set
            {
                writecomplete = value;
            }
        }

        /// <summary>
        /// Savetitle holds a title, "Save As", while Savesuccess and Savefailed below carry the two
        /// outcomes of a save.
        /// </summary>
        private string savetitle="Save As";

        public string Savetitle
        {
            get
            {
                return savetitle;
            }

            set
            {
                savetitle = value;
            }
        }

        private string savesuccess = "Save Success !";

        public string Savesuccess
        {
            get
            {
                return savesuccess;
            }

            set
            {
                savesuccess = value;
            }
        }

        private string savefailed = "Save Filed!";

        public string Savefailed
        {
            get
            {
                return savefailed;
            }

            set
            {
                savefailed = value;
            }
        }

        /// <summary>
        /// Open and Openfailed pair up the same way as the save texts: a plain label followed by
        /// its failure text.
        /// </summary>
        private string open = "Open";

        public string Open
        {
            get
            {
                return open;
            }

            set
            {
                open = value;
            }
        }

        private string openfailed = "Open Filed Please Check File !";

        public string Openfailed
        {
            get
            {
                return openfailed;
            }

            set
            {
                openfailed = value;
            }
        }

        /// <summary>
        /// The last three texts cover connecting: a timeout, a prompt to check the Com setting, and
        /// a failure to open Com.
        /// </summary>
        private string connecttimeout = "Connect Time Out !";

        public string Connecttimeout
        {
            get
            {
                return connecttimeout;
            }

            set
            {
                connecttimeout = value;
            }
        }

        private string checkCom = "Please Check Com";

        public string CheckCom
        {
            get
            {
                return checkCom;
            }

            set
            {
                checkCom = value;
            }
        }

        private string comOpenFail = "Com Open Fail !";

        public string ComOpenFail
        {
            get
            {
                return comOpenFail;
            }

            set
            {
                comOpenFail = value;
            }
        }
    }
}
