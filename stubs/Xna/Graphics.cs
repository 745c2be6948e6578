// Stand-in for the XNA graphics library (Microsoft.Xna.Framework.Graphics), which can't be had
// here. Only what ImageHandler calls: the device is a plain stand-in, while Texture2D really
// decodes a .dds (through the Pfim package) and really writes it out as a BMP.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum DeviceType
    {
        Hardware
    }

    public enum ImageFileFormat
    {
        Bmp
    }

    public class PresentationParameters
    {
        private bool _enableAutoDepthStencil = true;

        public bool EnableAutoDepthStencil
        {
            get { return _enableAutoDepthStencil; }
            set { _enableAutoDepthStencil = value; }
        }
    }

    public class GraphicsAdapter
    {
        private static readonly GraphicsAdapter _defaultAdapter = new GraphicsAdapter();

        public static GraphicsAdapter DefaultAdapter
        {
            get { return _defaultAdapter; }
        }
    }

    /// <summary>
    /// Stands in for the hardware device: no rendering is done here.
    /// </summary>
    public class GraphicsDevice : IDisposable
    {
        /// <summary>
        /// Empty in this stub, so no device is created and no argument is checked, unlike XNA,
        /// whose constructor creates a Direct3D device for the window.
        /// </summary>
        public GraphicsDevice(GraphicsAdapter adapter, DeviceType deviceType, IntPtr renderWindowHandle, PresentationParameters presentationParameters)
        {
        }

        public void Dispose()
        {
        }
    }

    public class Texture2D : IDisposable
    {
        private readonly Bitmap _bitmap;

        private Texture2D(Bitmap bitmap)
        {
            _bitmap = bitmap;
        }

        public static Texture2D FromFile(GraphicsDevice graphicsDevice, string filename)
        {
            using (Pfim.IImage image = Pfim.Pfim.FromFile(filename))
            {
                PixelFormat format = PixelFormat.Format32bppArgb;
                if (image.Format == Pfim.ImageFormat.Rgb24)
                {
                    format = PixelFormat.Format24bppRgb;
                }
                else if (image.Format != Pfim.ImageFormat.Rgba32)
                {
                    throw new NotSupportedException("Unsupported pixel format " + image.Format + " in " + filename);
                }
                Bitmap bitmap = new Bitmap(image.Width, image.Height, format);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.WriteOnly, format);
                int rowLength = Math.Min(image.Stride, data.Stride);
                for (int y = 0; y < image.Height; y++)
                {
                    Marshal.Copy(image.Data, y * image.Stride, data.Scan0 + y * data.Stride, rowLength);
                }
                bitmap.UnlockBits(data);
                return new Texture2D(bitmap);
            }
        }

        /// <summary>
        /// The format argument is ignored and a BMP is always written, whereas XNA saves in the
        /// format it is given.
        /// </summary>
        public void Save(string filename, ImageFileFormat format)
        {
            using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                _bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }

        public void Dispose()
        {
            _bitmap.Dispose();
        }
    }
}
