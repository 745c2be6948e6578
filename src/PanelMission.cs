using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CampaignGenerator
{
 public partial class PanelMission : UserControl
 {
  /// <summary>
  /// Extra world units padded around each map edge. The minimap image is taken to span the edges
  /// widened by this margin on every side, so all world-to-pixel conversions must use the same
  /// value.
  /// </summary>
  public const int FogMargin = 500;

  private Map _map;
  private int _edge;
  private MapManager _mapmanager;
  private Operation _operation;
  private MissionData _missiondata;
  private Bitmap _bmp;
  /// <summary>
  /// Setup area bounds in world units, set by drawSetupArea. MouseUp tests clicks against them and
  /// displayMaps scrolls to the point (_x2, _y2).
  /// </summary>
  private float _x1;
  private float _x2;
  private float _y1;
  private float _y2;

  /// <summary>
  /// Fills the unit tree before displayMaps, because drawUnits reads the selected tree node while
  /// the minimap is drawn.
  /// </summary>
  public PanelMission(MapManager mapmanager, Operation operation, MissionData missiondata, string message, ImageList imagelist)
  {
   InitializeComponent();

   _mapmanager = mapmanager;
   _operation = operation;
   _missiondata = missiondata;

   this.treeUnits.ImageList = imagelist;
   PanelPurchase.fillUnitTree(this.treeUnits, _missiondata);

   displayMaps();
   // Set once the text box has its handle: text set before it wraps at the box's default width under Mono.
   this.Load += delegate { this.txtMessage.Text = message; };

  }

  /// <summary>
  /// Loads the current map and redraws it. On a load failure the error is logged and shown, and the
  /// scroll step is skipped while _bmp is still null.
  /// </summary>
  public void displayMaps()
  {
   try
   {
    _map = _operation.getCurrentMap(_mapmanager);

    // instantiate the setup area
    _edge = _missiondata.getFirstPlayer().Edge;
    displayCurrentMap();
   }
   catch (Exception ex)
   {
    Logger.WriteToLog("Error:" + ex.Message);
    MessageBox.Show("Error loading minimaps: " + ex.Message, "Error");
   }
   Point point = new Point();

   // automatically scroll to player Zone Center position
   if (_bmp != null)
   {
    // Converts the zone corner to a pixel on the rotated image, because that is the image
    // picMission shows.
    point = convertToScreenPixel(_bmp, new PointF(_x2, _y2));

    this.picMission.ScrollTo(point.X, point.Y);
   }

  }

  /// <summary>
  /// Rebuilds the minimap from file on every call. Markers are drawn on a fresh bitmap each time,
  /// so a redraw never stacks old markers.
  /// </summary>
  private void displayCurrentMap()
  {

   // try to load map/???/minimap.dds [if not, try ./minimap.dds]
   string minimapfile = Application.StartupPath + "/" +_map.MapFilename.Remove(_map.MapFilename.Length - 3) + "minimap.dds";
   if (!File.Exists(minimapfile))
   {
    // if for some reason Application.StartupPath fails [but it shouldn't]
    minimapfile = _map.MapFilename.Remove(_map.MapFilename.Length - 3) + "minimap.dds";
   }
   Bitmap bmp = ImageHandler.LoadBitmap(minimapfile);
   // The images of the last redraw are released once replaced.
   Image previous = this.picMission.Image;
   if (bmp != null)
   {
    // draw it on our own backup copy
    // draw editing area
    if (_bmp != null)
    {
     _bmp.Dispose();
    }
    _bmp = (Bitmap)bmp.Clone();
    // The setup area is drawn first because it also sets _x1.._y2, which the MouseUp hit test
    // uses.
    drawSetupArea(bmp, 0.1f);
    displayMarkers(bmp);
    drawUnits(bmp);

    // rotate according to edge
    rotateBitmap(bmp, _operation.getCurrentMapRotation());

    // draw it on screen
    this.picMission.Image = bmp;
   }
   else
   {
    // otherwise, map doesn't have a minimap, presumably
    // so, set picture to no_minimap.dds
    bmp = ImageHandler.LoadBitmap(Application.StartupPath + "\\map\\_nominimap.dds");
    this.picMission.Image = bmp;
   }
   if (previous != null)
   {
    previous.Dispose();
   }
  }

  /// <summary>
  /// If the mission has explicit objectives, each one is circled. The element type is read from the
  /// first item only and applied to all, so the list must hold only PointF or only Point3D. With no
  /// objectives, a zone centre is circled instead.
  /// </summary>
  private void displayMarkers(Bitmap bmp)
  {
   if (_missiondata.Objectives.Count > 0)
   {
    string type = _missiondata.Objectives[0].GetType().ToString();
    for (int i = 0; i < _missiondata.Objectives.Count; i++)
    {
     if (type.Equals("System.Drawing.PointF"))
      Drawing.drawCircle(bmp, convertPosition(bmp, (PointF)_missiondata.Objectives[i]), Color.Red, 10, 3);
     else
      Drawing.drawCircle(bmp, convertPosition(bmp, (Point3D)_missiondata.Objectives[i]), Color.Red, 10, 3);
    }

    return;
   }

   // For tactics other than Assault or Raid, zone stays -1, and getZone(-1) is then dereferenced.
   int zone = -1;

   if (_missiondata.getFirstPlayer().Tactics == (int)PlayerTactics.Assault)
   {
    zone = _missiondata.getFirstPlayer().Edge;
   }
   else if (_missiondata.getFirstPlayer().Tactics == (int)PlayerTactics.Raid)
   {
    // The zone two edges away from the player's edge, passed through Map.Rollover.
    zone = Map.Rollover(_missiondata.getFirstPlayer().Edge + 2);
   }

   Drawing.drawCircle(bmp, convertPosition(bmp, new PointF(_map.getZone(zone).CenterX, _map.getZone(zone).CenterY)), Color.Red, 10, 3);
  }

  private Point convertPosition(Bitmap bmp, Point3D point3D)
  {
   return convertPosition(bmp, new PointF(point3D.X, point3D.Y));
  }

  /// <summary>
  /// Maps world coordinates linearly onto the unrotated bitmap. Example: edges 0..1000 with a 500
  /// margin give a span of -500..1500, so x = 500 on a 200 px wide image lands at 0.5 * 200 = 100.
  /// </summary>
  private Point convertPosition(Bitmap bmp, PointF pointF)
  {
   float x1 = _map.getEdge(Map.Left) - FogMargin;
   float y1 = _map.getEdge(Map.Top) - FogMargin;
   float x2 = _map.getEdge(Map.Right) + FogMargin;
   float y2 = _map.getEdge(Map.Bottom) + FogMargin;
   float width = x2 - x1;
   float height = y2 - y1;
   float fractWidth = (pointF.X - x1) / width;
   float fractHeight = (pointF.Y - y1) / height;
   int px = Convert.ToInt32(fractWidth * bmp.Width);
   int py = Convert.ToInt32(fractHeight * bmp.Height);
   return new Point(px, py);
  }

  /// <summary>
  /// Inverse of convertToScreenPixel. It first undoes the display rotation to get an unrotated
  /// pixel, then maps that pixel back to world units. Results are rounded to whole units.
  /// </summary>
  private PointF convertFromScreenPixel(Bitmap bmp, int pixelX, int pixelY)
  {
   float xx = 0;
   float yy = 0;
   switch (_operation.getCurrentMapRotation())
   {
    case (int)Edge.Left:
     xx = pixelX;
     yy = pixelY;
     break;
    case (int)Edge.Top:
     // These rotation cases mix Width and Height, so they only invert exactly on square minimaps.
     xx = bmp.Width - pixelY;
     yy = pixelX;
     break;
    case (int)Edge.Right:
     xx = bmp.Width - pixelX;
     yy = bmp.Height - pixelY;
     break;
    case (int)Edge.Bottom:
     xx = pixelY;
     yy = bmp.Height - pixelX;
     break;
   }
   // calculate dimensions of the area
   float x1 = _map.getEdge(Map.Left) - FogMargin;
   float y1 = _map.getEdge(Map.Top) - FogMargin;
   float x2 = _map.getEdge(Map.Right) + FogMargin;
   float y2 = _map.getEdge(Map.Bottom) + FogMargin;
   float width = x2 - x1;
   float height = y2 - y1;
   float fractWidth = xx / bmp.Width;
   float fractHeight = yy / bmp.Height;
   int px = Convert.ToInt32(fractWidth * width + x1);
   int py = Convert.ToInt32(fractHeight * height + y1);
   return new PointF(px, py);
  }
     
  /// <summary>
  /// Applies the same rotation as rotateBitmap to an unrotated pixel, so the result lines up with
  /// the displayed image.
  /// </summary>
  private Point convertToScreenPixel(Bitmap bmp, PointF pointF)
  {
   Point point = convertPosition(bmp, pointF);
   int xx = 0, yy = 0;

   switch (_operation.getCurrentMapRotation())
   {
    case (int)Edge.Left:
     xx = point.X;
     yy = point.Y;
     break;
    case (int)Edge.Top:
     xx = point.Y;
     yy = bmp.Width - point.X;
     break;
    case (int)Edge.Right:
     xx = bmp.Width - point.X;
     yy = bmp.Height - point.Y;
     break;
    case (int)Edge.Bottom:
     xx = bmp.Height - point.Y;
     yy = point.X;
     break;
   }

   return new Point(xx, yy);      
  }

  /// <summary>
  /// Bitmap.RotateFlip works in place. For non-square images, the 90 and 270 degree turns swap the
  /// bitmap's Width and Height.
  /// </summary>
  private void rotateBitmap(Bitmap bitmap, int edge)
  {
   switch (edge)
   {
    case (int)Edge.Left:
     // no rotation needed
     break;
    case (int)Edge.Top:
     bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
     break;
    case (int)Edge.Right:
     bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
     break;
    case (int)Edge.Bottom:
     bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
     break;
   }
  }

  /// <summary>
  /// Uses the same mapping as convertPosition, with the size scaled by the same factors. It assumes
  /// X2 &gt;= X1 and Y2 &gt;= Y1, otherwise the rectangle size is negative.
  /// </summary>
  private Rectangle convertRectangle(Bitmap bmp, float X1, float Y1, float X2, float Y2)
  {
   // calculate dimensions of the area
   float x1 = _map.getEdge(Map.Left) - FogMargin;
   float y1 = _map.getEdge(Map.Top) - FogMargin;
   float x2 = _map.getEdge(Map.Right) + FogMargin;
   float y2 = _map.getEdge(Map.Bottom) + FogMargin;
   float width = x2 - x1;
   float height = y2 - y1;
   float fractX = (X1 - x1) / width;
   float fractY = (Y1 - y1) / height;
   int px = Convert.ToInt32(fractX * bmp.Width);
   int py = Convert.ToInt32(fractY * bmp.Height);
   float relwidth = (X2 - X1) / width;
   float relheight = (Y2 - Y1) / height;
   int pwidth = Convert.ToInt32(relwidth * bmp.Width);
   int pheight = Convert.ToInt32(relheight * bmp.Height);
   return new Rectangle(px, py, pwidth, pheight);
  }

  /// <summary>
  /// Draws only player 1's units. The tree selection is matched by index together with the node
  /// name prefix: "e" for vehicles, "h" for humans and "s" for squads. The selected unit is drawn
  /// white and the others cyan.
  /// </summary>
  private void drawUnits(Bitmap bmp)
  {
   if (bmp != null)
   {
    TreeNode node;
    int index = -1;
    node = this.treeUnits.SelectedNode;
    if (node != null)
    {
     index = PanelPurchase.getUnitIndex(node);
    }

    // draw enabled units
    EntityManager entitymanager = _missiondata.getEntityManager();
    for (int i = 0; i < entitymanager.getCount(); i++)
    {
     Entity entity = entitymanager.getEntity(i);
     if (!entity.Human && entity.player.Number == 1)
     {
      if (node != null && node.Name.StartsWith("e") && i == index)
      {
       Drawing.drawMarker(bmp, convertPosition(bmp, entity.Position), Color.White, 8);
      }
      else
      {
       Drawing.drawMarker(bmp, convertPosition(bmp, entity.Position), Color.Cyan, 8);
      }
     }
     else if(entity.Human && entity.player.Number == 1 && entity.squad == null && entity.Parent == null)
     {
      if (node != null && node.Name.StartsWith("h") && i == index)
      {
       Drawing.drawMarker(bmp, convertPosition(bmp, entity.Position), Color.White, 4);
      }
      else
      {
       Drawing.drawMarker(bmp, convertPosition(bmp, entity.Position), Color.Cyan, 4);
      }
     }

    }
    // draw enabled squads
    SquadManager squadmanager = _missiondata.getSquadManager();
    for (int i = 0; i < squadmanager.getCount(); i++)
    {
     Squad squad = squadmanager.getSquad(i);
     if (!squad.Crew && squad.player.Number == 1)
     {
      if (node != null && node.Name.StartsWith("s") && i == index)
      {
       // squad is selected, highlight all the squad members
       if (squad.Members.Count > 0)
       {
        foreach (Entity entity in squad.Members)
        {
         Drawing.drawMarker(bmp, convertPosition(bmp, entity.Position), Color.White, 4);
        }
       }
      }
      else
      {
       // squad not selected
       if (squad.Members.Count > 0)
       {
        foreach (Entity entity in squad.Members)
        {
         Drawing.drawMarker(bmp, convertPosition(bmp, entity.Position), Color.Cyan, 4);
        }
       }
      }
     }
    }
   }
  }

  /// <summary>
  /// Uses the map's zone for the player's edge if one exists. Otherwise it builds a strip 500 units
  /// deep, centred on a line inset by buffer (a fraction of the map size) from that edge. Example:
  /// bounds 0..1000 with buffer 0.1 on the left edge give x from -150 to 350.
  /// </summary>
  private void drawSetupArea(Bitmap bmp, float buffer)
  {
   // first, see if there's a specified Zone
   if (_map.getZone(_edge) != null)
   {
    Zone zone = _map.getZone(_edge);
    _x1 = zone.X1;
    _x2 = zone.X2;
    _y1 = zone.Y1;
    _y2 = zone.Y2;
   }
   else
   {
    // get map bounds
    float leftbound = _map.getBound(Map.Left);
    float topbound = _map.getBound(Map.Top);
    float rightbound = _map.getBound(Map.Right);
    float bottombound = _map.getBound(Map.Bottom);
    float xlen = rightbound - leftbound;
    float ylen = bottombound - topbound;
    _x1 = leftbound + xlen * buffer;
    _y1 = topbound + ylen * buffer;
    _x2 = rightbound - xlen * buffer;
    _y2 = bottombound - ylen * buffer;
    switch (_edge)
    {
     case (int)Edge.Left:
      _x2 = _x1 + 250;
      _x1 -= 250;
      break;
     case (int)Edge.Top:
      _y2 = _y1 + 250;
      _y1 -= 250;
      break;
     case (int)Edge.Right:
      _x1 = _x2 - 250;
      _x2 += 250;
      break;
     case (int)Edge.Bottom:
      _y1 = _y2 - 250;
      _y2 += 250;
      break;
    }
   }
   Rectangle r = convertRectangle(bmp, _x1, _y1, _x2, _y2);
   Drawing.drawRectangle(bmp, r, Color.CadetBlue);
  }

  private void treeUnits_AfterSelect(object sender, TreeViewEventArgs e)
  {
   // whenever a tree node is selected, redraw the map
   displayCurrentMap();
   // also, display details
   if (this.treeUnits.SelectedNode != null)
   {
    TreeNode node = this.treeUnits.SelectedNode;
    PanelPurchase.displayUnitInfo(_missiondata, node, this.picUnit, this.txtUnit);
   }
  }

  private void picMission_MouseUp(object sender, MouseEventArgs e)
  {
   if (_bmp != null)
   {
    PointF pt = convertFromScreenPixel(_bmp, e.X, e.Y);

    // move currently selected unit to this location, if within setup area
    // first, check if inside
    if (_x1 < pt.X && pt.X < _x2 && _y1 < pt.Y && pt.Y < _y2)
    {
     // if true, then check if there is currently selected unit
     TreeNode node = this.treeUnits.SelectedNode;
     if (node != null)
     {
      // then get the unit index and change its position
      int index = PanelPurchase.getUnitIndex(node);
      if (node.Name.StartsWith("e"))
      {
       // entity
       EntityManager entitymanager = _missiondata.getEntityManager();
       Entity entity = entitymanager.getEntity(index);
       entity.Position = pt;
      }
      else if (node.Name.StartsWith("s"))
      {
       // squad, effectively second click during purchase component
       SquadManager squadmanager = _missiondata.getSquadManager();
       Squad squad = squadmanager.getSquad(index);
       squad.RepositionAllMembers(_map, pt);
      }
      else if (node.Name.StartsWith("h"))
      {
       // human
       EntityManager entitymanager = _missiondata.getEntityManager();
       Entity entity = entitymanager.getEntity(index);
       entity.Position = pt;
      }
     }
    }
   }
   // The map is redrawn even when no unit moved, so the image stays in sync with the selection.
   displayCurrentMap();
  }

 }
}
