/*
 * Static helpers that paint outlined shapes onto a bitmap by drawing a black shape first and the
 * requested color over it, so the colored figure keeps a dark edge. Each call opens and disposes
 * its own Graphics object, pens and brushes, and SourceCopy mode replaces target pixels, alpha
 * included, instead of blending.
 */
using System.Drawing;
using System.Drawing.Imaging;


namespace CampaignGenerator
{
    public static class Drawing
    {
        // Draw a rectangular border outline
        public static void drawRectangle(Bitmap bmp, Rectangle rectangle, Color color)
        {
            Graphics hGraphics = Graphics.FromImage(bmp);
            hGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;

            Pen borderPen = new Pen(Color.Black, 2);
            hGraphics.DrawRectangle(borderPen, rectangle);
            borderPen.Dispose();

            borderPen = new Pen(color, 2);

            // Moving the copy two pixels up and left offsets the colored outline from the black
            // one, so both stay visible; rectangle is a struct copy, so the caller's value is
            // unchanged.
            rectangle.X -= 2;
            rectangle.Y -= 2;
            hGraphics.DrawRectangle(borderPen, rectangle);
            borderPen.Dispose();
            hGraphics.Dispose();
        }
        public static void drawCircle(Bitmap bmp, Point point, Color color, int size, int thickness)
        {
            Graphics hGraphics = Graphics.FromImage(bmp);
            hGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;

            Pen borderPen = new Pen(Color.Black, thickness + 1);
            hGraphics.DrawEllipse(borderPen, point.X, point.Y, size, size);
            borderPen.Dispose();

            borderPen = new Pen(color, thickness);
            hGraphics.DrawEllipse(borderPen, point.X + 2, point.Y + 2, size, size);
            borderPen.Dispose();
            hGraphics.Dispose();
        }

        public static void drawMarker(Bitmap bmp, Point point, Color color, int size)
        {
            Graphics hGraphics = Graphics.FromImage(bmp);
            hGraphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;

            Brush markerBrush = new SolidBrush(Color.Black);
            // Both discs share the top-left point, so the larger black disc shows as a rim only on
            // the right and bottom.
            hGraphics.FillEllipse(markerBrush, point.X, point.Y, (size + 2), (size + 2));
            markerBrush.Dispose();

            markerBrush = new SolidBrush(color);
            hGraphics.FillEllipse(markerBrush, point.X, point.Y, size, size);
            markerBrush.Dispose();
            hGraphics.Dispose();
        }
    }
}
