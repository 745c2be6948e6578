/*
 * Holds a rectangle given by two corners, with its centre worked out once at construction. It is
 * built from four numbers or a space-separated string, and ToString writes the same string format.
 */
using System;

namespace CampaignGenerator
{
 public class Zone
 {
  public float X1;
  public float Y1;
  public float X2;
  public float Y2;
  public float CenterX;
  public float CenterY;
  public int Type;

  public Zone(float x1, float y1, float x2, float y2)
  {
   X1 = x1;
   Y1 = y1;
   X2 = x2;
   Y2 = y2;
   CenterX = (X1 + X2) / 2.0f;
   CenterY = (Y1 + Y2) / 2.0f;
  }

  public Zone(string coordinates)
  {
   // Needs at least four space-separated numbers. For example, "0 0 100 50" gives centre (50,25).
   string[] coords = coordinates.Split(' ');
   X1 = Convert.ToSingle(coords[0]);
   Y1 = Convert.ToSingle(coords[1]);
   X2 = Convert.ToSingle(coords[2]);
   Y2 = Convert.ToSingle(coords[3]);
   CenterX = (X1 + X2)/2.0f;
   CenterY = (Y1 + Y2)/2.0f;
  }

  public override string ToString()
  {
   // F0 rounds each value, so fractions are lost when this is parsed back.
   return X1.ToString("F0") + " " + Y1.ToString("F0") + " " + X2.ToString("F0") + " " + Y2.ToString("F0");
  }
 }
}
