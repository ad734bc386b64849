using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Alrizo.Task.Execution.Design
{
    public static class IconHelper
    {
        /// <summary>
        /// Fills <paramref name="imageList"/> with the design icons, each at its <see cref="IconConstants"/> index
        /// (a missing icon leaves an empty image in its place).
        /// </summary>
        public static void FillImageList(ImageList imageList)
        {
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            imageList.Images.Clear();
            var count = IconConstants.IndexMap.Values.DefaultIfEmpty(0).Max() + 1;
            var byIndex = IconConstants.IndexMap.ToLookup(p => p.Value, p => p.Key);
            for (int i = 0; i < count; i++)
            {
                Image image = null;
                var name = byIndex[i].FirstOrDefault();
                using (var stream = name == null ? null : IconConstants.LoadResourceStream(name))
                    if (stream != null)
                        image = new Bitmap(Image.FromStream(stream));
                imageList.Images.Add(image ?? new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height));
            }
        }
    }
}
