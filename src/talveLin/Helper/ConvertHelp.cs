using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;

namespace talveLin.Helper
{
    /// <summary>
    /// Conversions for the radio reader and for the .dat files.
    /// </summary>
    public class ConvertHelp
    {
        /// <summary>
        /// A table as text: the column names on the first line, then one line per row, the cells
        /// separated by tabs. It holds neither '~' nor '$', which the .dat text uses as separators.
        /// </summary>
        const char cellSeparator = '\t';
        const char rowSeparator = '\n';

        /// <summary>
        /// The mask of the n low bits: 1 gives 1, 2 gives 3. A length of 0 marks a whole-byte
        /// field and gives 0xFF.
        /// </summary>
        public static int bitmask(int n)
        {
            if (n == 0)
                return 0xFF;
            return (1 << n) - 1;
        }

        public static string DataTableToString(DataTable dt)
        {
            StringBuilder sb = new StringBuilder();
            for (int j = 0; j < dt.Columns.Count; j++)
            {
                if (j > 0) sb.Append(cellSeparator);
                sb.Append(dt.Columns[j].ColumnName);
            }
            foreach (DataRow row in dt.Rows)
            {
                sb.Append(rowSeparator);
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    if (j > 0) sb.Append(cellSeparator);
                    sb.Append(row[j].ToString());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The reverse of DataTableToString: string columns, and "" for every empty cell.
        /// </summary>
        public static DataTable StringToDataTable(string text)
        {
            DataTable dt = new DataTable();
            string[] lines = text.Split(rowSeparator);
            foreach (string name in lines[0].Split(cellSeparator))
            {
                dt.Columns.Add(name, typeof(string));
            }
            for (int i = 1; i < lines.Length; i++)
            {
                dt.Rows.Add(lines[i].Split(cellSeparator));
            }
            return dt;
        }

        /// <summary>
        /// Stores the text in the file as a serialized string. False on any failure.
        /// </summary>
        public static bool WriteDat(string fileName, string text)
        {
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    new BinaryFormatter().Serialize(fs, text);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The text that WriteDat stored, or "" for a file that holds none.
        /// </summary>
        public static string Deserialize(string fileName)
        {
            try
            {
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    return new BinaryFormatter().Deserialize(fs) as string ?? "";
                }
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
