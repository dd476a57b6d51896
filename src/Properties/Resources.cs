using System.Drawing;

namespace DraviTix.Properties
{
    /// <summary>
    /// The program's art is missing: each image is a plain one-colour placeholder of the size the
    /// layouts use; toggle_on is green, toggle_off grey.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap back => Placeholder(32, 32, Color.SteelBlue);
        internal static Bitmap duplicate_b => Placeholder(32, 32, Color.SteelBlue);
        internal static Bitmap edit2_b => Placeholder(32, 32, Color.SteelBlue);
        internal static Bitmap logoGS_60 => Placeholder(60, 60, Color.LightGray);
        internal static Bitmap logoIZPlot_60 => Placeholder(60, 60, Color.LightGray);
        internal static Bitmap ok_green => Placeholder(32, 32, Color.ForestGreen);
        internal static Bitmap plus_b => Placeholder(32, 32, Color.SteelBlue);
        internal static Bitmap toggle_off => Placeholder(40, 20, Color.Gray);
        internal static Bitmap toggle_on => Placeholder(40, 20, Color.LimeGreen);
        internal static Bitmap trash_b => Placeholder(32, 32, Color.SteelBlue);

        private static Bitmap Placeholder(int _width, int _height, Color _color)
        {
            Bitmap bitmap = new Bitmap(_width, _height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(_color);
            return bitmap;
        }
    }
}
