using System.Drawing;

namespace Converter.Properties
{
    /// <summary>
    /// The tray icon and the tray menu's images. They are blank placeholders: the product's own
    /// pictures are not part of this source.
    /// </summary>
    public static class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        public static Icon CD
        {
            get { return Icon.FromHandle(Blank().GetHicon()); }
        }

        public static Image Close
        {
            get { return Blank(); }
        }

        public static Image FF
        {
            get { return Blank(); }
        }

        public static Image NullCD
        {
            get { return Blank(); }
        }

        public static Image RemovalDisk
        {
            get { return Blank(); }
        }
    }
}
