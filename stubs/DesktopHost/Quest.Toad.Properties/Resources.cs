// Stand-in for the desktop application's own image resources (Toad.exe Properties.Resources): the 16x16 images the parts use, drawn blank.
using System.Drawing;

namespace Quest.Toad.Properties
{
    public static class Resources
    {
        private static Bitmap Blank() { return new Bitmap(16, 16); }

        public static Bitmap Add16 { get { return Blank(); } }
        public static Bitmap Remove16 { get { return Blank(); } }
        public static Bitmap ArrowUp16 { get { return Blank(); } }
        public static Bitmap ArrowDown16 { get { return Blank(); } }
        public static Bitmap ArrowLeft16 { get { return Blank(); } }
        public static Bitmap ArrowRight16 { get { return Blank(); } }
        public static Bitmap Ok16 { get { return Blank(); } }
        public static Bitmap Edit16 { get { return Blank(); } }
    }
}
