/*
 * Loads images for the forms, turning a DDS texture into a BMP file beside it through an XNA
 * graphics device on first use and reading that BMP on every later call. It returns an in-memory
 * copy of the bitmap, or null when the requested file does not exist.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CampaignGenerator
{
    public class ImageHandler
    {
        /// <summary>
        /// The cast is unchecked, and null passes straight through when the file is missing.
        /// </summary>
        public static Bitmap LoadBitmap(string filename)
        {
            return (Bitmap)LoadImage(filename);
        }

        public static Image LoadImage(string filename)
        {
            if (File.Exists(filename))
            {
                // A name without the lowercase ".dds" maps to itself, so it counts as already
                // converted and the device step is skipped.
                string converted = filename.Replace(".dds", ".bmp");
                if (!File.Exists(converted))
                {
                    // The device is needed only to decode the texture, so no depth buffer is
                    // requested. The temporary panel supplies the window handle that the
                    // constructor needs.
                    PresentationParameters pp = new PresentationParameters();
                    pp.EnableAutoDepthStencil = false;
                    using (Panel window = new Panel())
                    using (GraphicsDevice device = new GraphicsDevice(GraphicsAdapter.DefaultAdapter,
                                                               DeviceType.Hardware,
                                                               window.Handle,
                                                               pp))
                    using (Microsoft.Xna.Framework.Graphics.Texture2D cfd = Microsoft.Xna.Framework.Graphics.Texture2D.FromFile(device, filename))
                    {
                        cfd.Save(converted, ImageFileFormat.Bmp);
                    }
                }
                // Copied into memory: under Mono, libgdiplus crashes when a bitmap read from a file is
                // drawn on and then rotated, as PanelMission does. The file itself is closed again.
                using (Bitmap file = new Bitmap(converted.Replace('\\', '/')))
                {
                    Bitmap sprite = new Bitmap(file);
                    return sprite;
                }
            }
            return null;
        }
    }
}
