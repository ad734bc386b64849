// The texts of the TorraTec design editors (Resources.resx beside this file), written for this build:
// the part carries the Properties.Resources that its editors name, but not their resources. The pegging editors'
// tool images are plain squares drawn for this build.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Alrizo.TorraTec.Design.Properties
{
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new ResourceManager("Alrizo.TorraTec.Design.Properties.Resources", typeof(Resources).Assembly));

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// "{0}: {1} is null." (the method, the argument).
        /// </summary>
        internal static string EXCEPTION_ARG_NULL => ResourceManager.GetString(nameof(EXCEPTION_ARG_NULL), Culture);

        /// <summary>
        /// "'{0}' already exists." (the name).
        /// </summary>
        internal static string STR_ERROR_ALEADY_EXIST => ResourceManager.GetString(nameof(STR_ERROR_ALEADY_EXIST), Culture);

        internal static Bitmap peg_area => Square(nameof(peg_area), Color.AliceBlue);
        internal static Bitmap peg_stock => Square(nameof(peg_stock), Color.Wheat);
        internal static Bitmap peg_nflow => Square(nameof(peg_nflow), Color.White);
        internal static Bitmap peg_pflow => Square(nameof(peg_pflow), Color.MistyRose);
        internal static Bitmap peg_stage => Square(nameof(peg_stage), Color.Honeydew);
        internal static Bitmap peg_switch => Square(nameof(peg_switch), Color.LightYellow);
        internal static Bitmap peg_align => Square(nameof(peg_align), Color.Lavender);
        internal static Bitmap peg_func => Square(nameof(peg_func), Color.LightCyan);
        internal static Bitmap refresh => Square(nameof(refresh), Color.LightGreen);
        internal static Bitmap add => Square(nameof(add), Color.PaleGreen);
        internal static Bitmap unbind => Square(nameof(unbind), Color.LightCoral);
        internal static Bitmap open => Square(nameof(open), Color.LightSteelBlue);

        private static readonly Dictionary<string, Bitmap> squares = new Dictionary<string, Bitmap>();

        /// <summary>
        /// A 16x16 square of the colour with a dark border, one per name.
        /// </summary>
        private static Bitmap Square(string name, Color color)
        {
            lock (squares)
            {
                if (!squares.TryGetValue(name, out var bitmap))
                {
                    bitmap = new Bitmap(16, 16);
                    using (var g = Graphics.FromImage(bitmap))
                    using (var brush = new SolidBrush(color))
                    {
                        g.FillRectangle(brush, 1, 1, 14, 14);
                        g.DrawRectangle(Pens.DimGray, 1, 1, 13, 13);
                    }
                    squares[name] = bitmap;
                }
                return bitmap;
            }
        }
    }
}
