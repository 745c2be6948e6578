/*
 * Shows an image at full pixel size in a scrollable area and reports mouse positions in image
 * coordinates. Setting Image sizes the scroll range to the image and repaints. OnPaint shifts the
 * drawing by AutoScrollPosition, and the three mouse overrides add the scroll distance back, so a
 * handler such as PanelMission's MouseUp sees image pixels. ScrollTo scrolls a given image point
 * into view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CampaignGenerator
{
 public class ScrollPictureBox : ScrollableControl
 {

  private Image _image;
  private System.ComponentModel.IContainer components;

  public ScrollPictureBox()
  {
   // All drawing happens in OnPaint through a back buffer, and a resize triggers a repaint.
   SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
   this.AutoScroll = true;
  }

  [Description("The image to be displayed"), Category("Appearance")]
  public Image Image
  {
   get
   {
    return _image;
   }
   set
   {
    _image = value;            
    if (_image == null)
    {
     // Without an image the scroll range equals the control, so nothing scrolls.
     this.AutoScrollMinSize = this.Size;
    }
    else
     this.AutoScrollMinSize = new Size(_image.Width, _image.Height);
    this.Invalidate();
   }
  }

  /// <summary>
  /// Places a zero-size temporary label at the target and lets ScrollControlIntoView scroll the
  /// least needed to show it. For example, scrolled to (-100,-50), target (300,200) puts the label
  /// at client (200,150).
  /// </summary>
  public void ScrollTo(int x, int y)
  {
   this.SuspendLayout(); 
   //create dummy
   Label dummy = new Label();
   dummy.Width = 0;
   dummy.Height = 0;
   //set it to our coordinates
   dummy.Location = new Point(x + this.AutoScrollPosition.X, y + this.AutoScrollPosition.Y);
   //and add it to our control
   this.Controls.Add(dummy);
   //scroll our control so that the dummy is in view
   ScrollControlIntoView(dummy);
   //remove the dummy again
   this.Controls.Remove(dummy);
   dummy.Dispose();
   dummy = null;
   this.ResumeLayout(); 
  }

  protected override void OnMouseMove(MouseEventArgs e)
  {
   //get 'real' coordinates
   int x = e.X + Math.Abs(this.AutoScrollPosition.X);
   int y = e.Y + Math.Abs(this.AutoScrollPosition.Y);
   MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta);
   base.OnMouseMove(args);
  }

  protected override void OnMouseUp(MouseEventArgs e)
  {
   //get 'real' coordinates
   int x = e.X + Math.Abs(this.AutoScrollPosition.X);
   int y = e.Y + Math.Abs(this.AutoScrollPosition.Y);
   MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta);
   base.OnMouseUp(args);
  }

  protected override void OnMouseDown(MouseEventArgs e)
  {
   //get 'real' coordinates
   int x = e.X + Math.Abs(this.AutoScrollPosition.X);
   int y = e.Y + Math.Abs(this.AutoScrollPosition.Y);
   MouseEventArgs args = new MouseEventArgs(e.Button, e.Clicks, x, y, e.Delta);
   base.OnMouseDown(args);
  }

  protected override void OnPaintBackground(PaintEventArgs e)
  {
   //do nothing 
  }

  protected override void OnPaint(PaintEventArgs e)
  {
   if (_image == null)
   {
    base.OnPaintBackground(e);
    return;
   }
   // The translation moves the image with the scrollbars.
   Matrix matrix = new Matrix(1, 0, 0, 1, this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
   e.Graphics.Transform = matrix;
   matrix.Dispose();
   e.Graphics.DrawImage(_image, new Rectangle(0, 0, _image.Width, _image.Height), 0, 0, _image.Width, _image.Height, GraphicsUnit.Pixel);
   base.OnPaint(e);
  }

  protected override void Dispose(bool disposing)
  {
   if (disposing && (components != null))
   {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
  }

 }
}
