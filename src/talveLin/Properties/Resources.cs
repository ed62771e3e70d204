/*
 * Supplies the toolbar button images as static properties. Each read builds a new 32x32 bitmap
 * that is fully transparent, so the buttons show no picture, and two reads of the same property
 * never give the same object.
 */
using System.Drawing;

namespace talveLin.Properties
{
    /// <summary>
    /// The toolbar button images. The art is missing, so each is a blank 32x32 placeholder.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap btnNew_BackgroundImage
        {
            // A fresh bitmap on every get. Nothing here keeps or disposes it, so whoever reads the
            // property owns the result.
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap btnOpen_BackgroundImage
        {
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap btnSave_BackgroundImage
        {
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap btnPrint_BackgroundImage
        {
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap btnRead_BackgroundImage
        {
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap btnWrite_BackgroundImage
        {
            get { return new Bitmap(32, 32); }
        }

        internal static Bitmap btnSetting_BackgroundImage
        {
            get { return new Bitmap(32, 32); }
        }
    }
}
