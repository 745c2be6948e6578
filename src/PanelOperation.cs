/*
 * Draws an operation's map grid as one bitmap and lets the human player drag their own units
 * between map cells. The constructor loads the shared images and calls displayMaps, which paints
 * each minimap into its cell, draws the ownership borders, saves that picture as _canvas and then
 * paints the units and movement arrows on top. Each thumbnail's Topleft, Size and Gridtopleft are
 * set while its minimap is placed, and the border, unit, arrow and hit-test drawing later reads
 * them, so maps must be placed first. Mouse down, move and up share _selectedUnit, _canvas and
 * _unitcanvas to lift one unit off the picture, follow the cursor and redraw after the move.
 */
namespace CampaignGenerator
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class PanelOperation : UserControl
    {
        /// <summary>
        /// Side in pixels of the square cell each minimap is scaled to fit.
        /// </summary>
        private const int MAPSIZE = 200;
        /// <summary>
        /// Gap in pixels between cells and the margin before the first row and column, so cell n
        /// starts at n * 220 + 20.
        /// </summary>
        private const int SPACING = 20;
        private IContainer components;
        private ScrollPictureBox picOperation;
        public Button btnDone;
        private MapManager _mapmanager;
        private Operation _operation;
        private Image _arrowimage;
        private Image _playerflagimage;
        private Image _computerflagimage;
        private Image _unitimage;
        private Image _playerunitimage;
        private Image _supplyimage;
        private Image _nosupplyimage;
        /// <summary>
        /// Map, border and flag picture without any units, saved in displayMaps and copied back
        /// before units are redrawn.
        /// </summary>
        private Image _canvas;
        /// <summary>
        /// Canvas plus every unit except the one being dragged, saved on mouse down and repainted
        /// under the dragged unit on each mouse move.
        /// </summary>
        private Image _unitcanvas;
        private Unit _selectedUnit;
        private string _seamap;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.btnDone = new Button();
            this.picOperation = new ScrollPictureBox();
            base.SuspendLayout();
            this.btnDone.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDone.DataBindings.Add(new Binding("Text", Properties.Settings.Default, "PanelOperation_Done", true, DataSourceUpdateMode.OnPropertyChanged));
            this.btnDone.Location = new Point(561, 499);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new Size(104, 23);
            this.btnDone.TabIndex = 0;
            this.btnDone.Text = Properties.Settings.Default.PanelOperation_Done;
            this.btnDone.UseVisualStyleBackColor = true;
            this.picOperation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.picOperation.AutoScroll = true;
            this.picOperation.Image = null;
            this.picOperation.Location = new Point(13, 9);
            this.picOperation.Name = "picOperation";
            this.picOperation.Size = new Size(653, 483);
            this.picOperation.TabIndex = 2;
            this.picOperation.TabStop = false;
            this.picOperation.MouseMove += new MouseEventHandler(this.picOperation_MouseMove);
            this.picOperation.MouseDown += new MouseEventHandler(this.picOperation_MouseDown);
            this.picOperation.MouseUp += new MouseEventHandler(this.picOperation_MouseUp);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.btnDone);
            base.Controls.Add(this.picOperation);
            base.Name = "PanelOperation";
            base.Size = new Size(679, 534);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Overlay images keyed by the unit's Overlay name, loaded once per distinct name in the
        /// constructor.
        /// </summary>
        private Dictionary<string, Image> _overlays = new Dictionary<string, Image>();
        /// <summary>
        /// Loads every image from paths under the application start folder; the two flags come from
        /// the nation icons of Players[0] and Players[1], so the operation needs both players
        /// before the panel is built.
        /// </summary>
        public PanelOperation(MapManager mapmanager, Operation operation)
        {
            this.InitializeComponent();
            this._mapmanager = mapmanager;
            this._operation = operation;
            this._arrowimage = Image.FromFile(Application.StartupPath + "/map/_arrow.png");
            this._unitimage = Image.FromFile(Application.StartupPath + "/map/_unit.png");
            this._playerunitimage = Image.FromFile(Application.StartupPath + "/map/_playerunit.png");
            this._supplyimage = Image.FromFile(Application.StartupPath + "/map/_supply.png");
            this._nosupplyimage = Image.FromFile(Application.StartupPath + "/map/_nosupply.png");
            this._playerflagimage = Image.FromFile(Application.StartupPath + this._operation.Players[0].Nation.Icon);
            this._computerflagimage = Image.FromFile(Application.StartupPath + this._operation.Players[1].Nation.Icon);
            _seamap = "/map/_seamap.dds";
            foreach (Unit unit in this._operation.Units)
            {
                // Units with a null or empty Overlay get no overlay; a name whose png is missing
                // is skipped and that unit is later drawn without one.
                if ((unit.Overlay != null) && (unit.Overlay != string.Empty))
                {
                    string fileName = Application.StartupPath + "/map/" + unit.Overlay + ".png";

                    // The ContainsKey test stops a second unit with the same overlay name from
                    // loading the file again or making Add throw on a duplicate key.
                    if (System.IO.File.Exists(fileName) && !_overlays.ContainsKey(unit.Overlay))
                    {
                        Image overlayImage = Image.FromFile(fileName);
                        if ((overlayImage != null) && !_overlays.ContainsKey(unit.Overlay))
                        {
                            _overlays.Add(unit.Overlay, overlayImage);
                        }
                    }
                }

            }

            this.displayMaps();
        }

        /// <summary>
        /// Rebuilds the whole picture from scratch; any failure while loading or drawing is logged
        /// and shown in a message box, and the scroll step after the try block still runs.
        /// </summary>
        public void displayMaps()
        {
            // One cell plus one gap per column and a trailing margin, e.g. 3 columns give 3 * 220
            // + 20 = 680 pixels.
            int width = (this._operation.Cols * (MAPSIZE + SPACING)) + SPACING;
            int height = (this._operation.Rows * (MAPSIZE + SPACING)) + SPACING;
            this.picOperation.Image = new Bitmap(width, height);
            try
            {
                Graphics box = Graphics.FromImage(this.picOperation.Image);
                box.Clear(Color.Black);
                for (int i = 0; i < this._operation.MapCount; i++)
                {
                    Map map = this._operation.getMap(this._mapmanager, i);
                    MapThumbnail thumbnail = this._operation.getMapThumbnail(i);
                    int edge = this._operation.getMapRotation(i);
                    string minimaptype = string.Empty;
                    // Sea cells share one sea minimap; for land maps the last three characters of
                    // MapFilename are replaced, so "a/b.xyz" becomes "a/b.minimap.dds", first
                    // looked up under the start folder and then as the bare relative path.
                    if (thumbnail.Sea) minimaptype = Application.StartupPath + _seamap;
                    else if (map != null) 
                    {
                        minimaptype = Application.StartupPath + "/" + map.MapFilename.Remove(map.MapFilename.Length - 3) + "minimap.dds";
                        if (!System.IO.File.Exists(minimaptype)) minimaptype = map.MapFilename.Remove(map.MapFilename.Length - 3) + "minimap.dds";
                    }

                    // When the map is null and the cell is not sea, the path stays empty; whenever
                    // no bitmap comes back, the placeholder minimap is drawn in that cell instead.
                    Bitmap bitmap = ImageHandler.LoadBitmap(minimaptype);
                    if (bitmap != null)
                    {
                        PanelOperation.rotateBitmap(bitmap, edge);
                        this.putMapAtPosition(bitmap, thumbnail);
                    }
                    else
                    {
                        bitmap = ImageHandler.LoadBitmap(Application.StartupPath + "\\map\\_nominimap.dds");
                        this.putMapAtPosition(bitmap, thumbnail);
                    }
                }
                // Borders need the Gridtopleft values that putMapAtPosition has just set, and
                // _canvas is cloned before units are added so later redraws can restore a
                // unit-free background.
                this.DrawBorders();
                this._canvas = (Image)this.picOperation.Image.Clone();
                this.DrawUnits();
            }
            catch (Exception ex)
            {
                Logger.WriteToLog("Error:" + ex.Message);
                MessageBox.Show("Error loading minimaps: " + ex.Message, "Error");
            }

            // The scroll target is half the image size plus half the control size, passed to
            // ScrollTo.
            int offsetx = (width / 2) + (this.picOperation.Width / 2);
            int offsety = (height / 2) + (this.picOperation.Height / 2);
            this.picOperation.ScrollTo(offsetx, offsety);
        }

        /// <summary>
        /// Turns a minimap to match the map's rotation: edge 1 rotates 270 degrees, 2 rotates 180,
        /// 3 rotates 90, and any other value leaves the bitmap unchanged; the bitmap is changed in
        /// place.
        /// </summary>
        public static void rotateBitmap(Bitmap bitmap, int edge)
        {
            switch (edge)
            {
                case 1:
                    bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
                case 2:
                    bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 3:
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
            }
        }

        /// <summary>
        /// Draws one cell on the panel image with this panel's flags and supply icon, then covers
        /// it with the no-supply marker when the operation reports the cell out of supply.
        /// </summary>
        private void putMapAtPosition(Bitmap bmpScale, MapThumbnail thumbnail)
        {
            Graphics box = Graphics.FromImage(this.picOperation.Image);
            putMapAtPosition(bmpScale, thumbnail, box, _playerflagimage, _computerflagimage, _supplyimage);
            if (!this._operation.IsInSupply(thumbnail))
            {
                box.DrawImage(this._nosupplyimage, new Point(thumbnail.Topleft.X, thumbnail.Topleft.Y));
            }
        }

        /// <summary>
        /// Scales the minimap to fit a 200-pixel cell while keeping its aspect ratio, centres it
        /// along the shorter side, writes the resulting pixel geometry back into the thumbnail and
        /// then draws the owner flag, supply icon, victory points and label.
        /// </summary>
        public static void putMapAtPosition(Bitmap bmpScale, MapThumbnail thumbnail, Graphics box, 
            Image PlayerFlag, Image ComputerFlag, Image SupplySource)
        {
            Point position = thumbnail.Position;
            int height = bmpScale.Height;
            int width = bmpScale.Width;
            float ratio = Convert.ToSingle(height) / Convert.ToSingle(width);
            int scaledWidth;
            int offsetX;
            int portraitLeft;
            int portraitTop;
            int scaledHeight;
            int offsetY;
            int landscapeLeft;
            int landscapeTop;
            // Portrait case: a 300x600 bitmap gives ratio 2, width 200 / 2 = 100 and offset (200 -
            // 100) / 2 = 50, so at grid position (1,0) it is drawn at (1 * 220 + 20 + 50, 20) =
            // (290, 20) with size 100x200.
            if (ratio > 1f)
            {
                scaledWidth = Convert.ToInt32(MAPSIZE * (1f / ratio));
                offsetX = (MAPSIZE - scaledWidth) / 2;
                portraitLeft = (position.X * (MAPSIZE + SPACING)) + SPACING + offsetX;
                portraitTop = (position.Y * (MAPSIZE + SPACING)) + SPACING;
                thumbnail.Topleft = new Point(portraitLeft, portraitTop);
                thumbnail.Size = new Size(scaledWidth, MAPSIZE);
                box.DrawImage(bmpScale, new Rectangle(thumbnail.Topleft, thumbnail.Size));
            }
            else
            {
                // Landscape or square case: a 400x200 bitmap gives ratio 0.5, height 100 and
                // offset 50, so at grid position (0,1) it is drawn at (20, 220 + 20 + 50) = (20,
                // 290) with size 200x100.
                scaledHeight = Convert.ToInt32(MAPSIZE * ratio);
                offsetY = (MAPSIZE - scaledHeight) / 2;
                landscapeLeft = (position.X * (MAPSIZE + SPACING)) + SPACING;
                landscapeTop = ((position.Y * (MAPSIZE + SPACING)) + SPACING) + offsetY;
                thumbnail.Topleft = new Point(landscapeLeft, landscapeTop);
                thumbnail.Size = new Size(MAPSIZE, scaledHeight);
                box.DrawImage(bmpScale, new Rectangle(thumbnail.Topleft, thumbnail.Size));
            }
            // The grid box is the full 200x200 cell whatever the image shape; borders and arrows
            // are placed from it rather than from the scaled image.
            thumbnail.Gridtopleft = new Point((position.X * (MAPSIZE + SPACING)) + SPACING, (position.Y * (MAPSIZE + SPACING)) + SPACING);
            thumbnail.Gridsize = new Size(MAPSIZE, MAPSIZE);
            thumbnail.Gridspacing = SPACING;
            // The flag is centred over the drawn image, 8 pixels left of centre and 10 pixels
            // above its top edge.
            int flagX = (thumbnail.Topleft.X + (thumbnail.Size.Width / 2)) - 8;
            int flagY = thumbnail.Topleft.Y - 10;
            // Owner 0 gets the player flag; every other owner, and owner 0 when no player flag is
            // given, gets the computer flag if one is given.
            if ((thumbnail.Owner == 0) && (PlayerFlag != null))
            {
                box.DrawImage(PlayerFlag, new Point(flagX, flagY));
            }
            else if (ComputerFlag != null)
            {
                box.DrawImage(ComputerFlag, new Point(flagX, flagY));
            }
            if (thumbnail.Supply && (SupplySource != null))
            {
                box.DrawImage(SupplySource, new Point(thumbnail.Topleft.X, thumbnail.Topleft.Y));
            }
            // Points and label are both drawn 5 pixels above the flag row, the points beside the
            // flag and the label from the image's left edge.
            if (thumbnail.Victorypoints > 0)
            {
                Font font = new Font("Arial", 10f);
                SolidBrush brush = new SolidBrush(Color.White);
                box.DrawString("Points: " + thumbnail.Victorypoints, font, brush, new Point(flagX + 16, flagY - 5));
            }
            if ((thumbnail.Label != null) && (thumbnail.Label != string.Empty))
            {
                Font labelFont = new Font("Arial", 10f);
                SolidBrush labelBrush = new SolidBrush(Color.White);
                box.DrawString(thumbnail.Label, labelFont, labelBrush, new Point(thumbnail.Topleft.X, flagY - 5));
            }
        }

        /// <summary>
        /// Replaces each pixel whose red, green and blue exactly match oldcolor with newcolor;
        /// alpha is not compared.
        /// </summary>
        private void Recolor(Bitmap bitmap, Color oldcolor, Color newcolor)
        {
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    if (bitmap.GetPixel(x, y).R == oldcolor.R)
                    {
                        if (bitmap.GetPixel(x, y).G == oldcolor.G)
                        {
                            if (bitmap.GetPixel(x, y).B == oldcolor.B)
                            {
                                bitmap.SetPixel(x, y, newcolor);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces each pixel whose red channel equals R with newcolor, whatever its green and
        /// blue; arrows use this with 255.
        /// </summary>
        private void Recolor(Bitmap bitmap, int R, Color newcolor)
        {
            for (int x = 0; x < bitmap.Width; x++)
            {
                for (int y = 0; y < bitmap.Height; y++)
                {
                    if (bitmap.GetPixel(x, y).R == R)
                    {
                        bitmap.SetPixel(x, y, newcolor);
                    }
                }
            }
        }

        /// <summary>
        /// For each border, draws two parallel 2-pixel lines in the middle of the gap on the side
        /// of the player's cell that faces the computer's cell: the player's colour on the player
        /// side and the computer's colour just beyond it.
        /// </summary>
        private void DrawBorders()
        {
            Graphics box = Graphics.FromImage(this.picOperation.Image);
            List<MapBorder> list = this._operation.getAllBorders();
            foreach (MapBorder border in list)
            {
                Pen playerPen = new Pen(this._operation.Players[0].Nation.Color, 2f);
                Pen computerPen = new Pen(this._operation.Players[1].Nation.Color, 2f);
                MapThumbnail playerSide = border.getOwnerSide(0);
                MapThumbnail computerSide = border.getOwnerSide(1);
                // The player's grid box is grown by 10 pixels, half the spacing, so lines fall
                // midway in the gap; with the player at column 0 and the computer at column 1,
                // right is 20 + 200 + 10 = 230, the player line runs at x 229 and the computer
                // line at x 231.
                int left = playerSide.Gridtopleft.X - 10;
                int right = (playerSide.Gridtopleft.X + MAPSIZE) + 10;
                int top = playerSide.Gridtopleft.Y - 10;
                int bottom = (playerSide.Gridtopleft.Y + MAPSIZE) + 10;
                Point playerStart = new Point();
                Point playerEnd = new Point();
                Point computerStart = new Point();
                Point computerEnd = new Point();
                // If both sides have the same grid position, none of the branches match and both
                // lines are drawn from (0,0) to (0,0).
                if (playerSide.Position.X < computerSide.Position.X)
                {
                    playerStart = new Point(right - 1, top);
                    playerEnd = new Point(right - 1, bottom);
                    computerStart = new Point(right + 1, top);
                    computerEnd = new Point(right + 1, bottom);
                }
                else if (playerSide.Position.X > computerSide.Position.X)
                {
                    playerStart = new Point(left + 1, top);
                    playerEnd = new Point(left + 1, bottom);
                    computerStart = new Point(left - 1, top);
                    computerEnd = new Point(left - 1, bottom);
                }
                else if (playerSide.Position.Y > computerSide.Position.Y)
                {
                    playerStart = new Point(left, top + 1);
                    playerEnd = new Point(right, top + 1);
                    computerStart = new Point(left, top - 1);
                    computerEnd = new Point(right, top - 1);
                }
                else if (playerSide.Position.Y < computerSide.Position.Y)
                {
                    playerStart = new Point(left, bottom - 1);
                    playerEnd = new Point(right, bottom - 1);
                    computerStart = new Point(left, bottom + 1);
                    computerEnd = new Point(right, bottom + 1);
                }
                box.DrawLine(playerPen, playerStart, playerEnd);
                box.DrawLine(computerPen, computerStart, computerEnd);
                playerPen.Dispose();
                computerPen.Dispose();
            }
            box.Dispose();
        }

        /// <summary>
        /// Draws every unit except the one being dragged, then one arrow for each move, or a pair
        /// of opposite arrows when two units are moving across the same border in opposite
        /// directions.
        /// </summary>
        private void DrawUnits()
        {
            Dictionary<MapBorder, Unit> movingUnits = new Dictionary<MapBorder, Unit>();
            Graphics box = Graphics.FromImage(this.picOperation.Image);
            foreach (Unit unit in this._operation.Units)
            {
                if (!unit.Equals(this._selectedUnit))
                {
                    MapThumbnail currentMap = unit.getCurrentMap(this._operation);
                    int x = 0;
                    int y = 0;
                    // A halted unit sits at the centre of its current map; a moving unit stays
                    // drawn at the centre of the map it came from, and its move is recorded for an
                    // arrow; the -25 and -15 offsets match the ones used while dragging.
                    if (unit.IsHalted)
                    {
                        x = (currentMap.Topleft.X + (currentMap.Size.Width / 2)) - 25;
                        y = (currentMap.Topleft.Y + (currentMap.Size.Height / 2)) - 15;
                    }
                    else
                    {
                        MapThumbnail mapOfOrigin = unit.getMapOfOrigin(this._operation);
                        x = (mapOfOrigin.Topleft.X + (mapOfOrigin.Size.Width / 2)) - 25;
                        y = (mapOfOrigin.Topleft.Y + (mapOfOrigin.Size.Height / 2)) - 15;
                        MapBorder key = new MapBorder(mapOfOrigin, currentMap);
                        movingUnits.Add(key, unit);
                    }
                    // DrawUnit builds or updates the unit's cached image before it is stamped onto
                    // the panel.
                    this.DrawUnit(unit);
                    box.DrawImage(unit.Unitimage, new Point(x, y));
                }
            }
            // A working copy of the moves lets each border be removed once drawn, so its opposing
            // move is not drawn a second time when the loop reaches it.
            List<MapBorder> list = new List<MapBorder>(movingUnits.Keys);
            foreach (MapBorder border in movingUnits.Keys)
            {
                if (MapBorder.FindMapBorder(list, border) != null)
                {
                    Unit movingUnit = movingUnits[border];
                    list.Remove(border);
                    // After this border is removed, another match from FindMapBorder is taken as
                    // the opposing move across the same pair of maps and is removed as well.
                    MapBorder opposingBorder = MapBorder.FindMapBorder(list, border);
                    // Each unit's arrow is cloned from the base arrow and recoloured once in its
                    // owner's nation colour, then kept on the unit for later redraws.
                    if (movingUnit.Arrowimage == null)
                    {
                        movingUnit.Arrowimage = (Image)this._arrowimage.Clone();
                        this.Recolor((Bitmap)movingUnit.Arrowimage, 255, this._operation.Players[movingUnit.Owner].Nation.Color);
                    }
                    if (opposingBorder == null)
                    {
                        this.DrawArrow(movingUnit.Arrowimage, border.getOwnerSide(movingUnit.Owner), border.getOppositeSide(movingUnit.Owner), null);
                    }
                    else
                    {
                        list.Remove(opposingBorder);
                        // The reverse arrow takes the colour of the opposite map's owner and is
                        // only needed for this one draw, so it is disposed straight after.
                        Image reverseArrow = (Image)this._arrowimage.Clone();
                        this.Recolor((Bitmap)reverseArrow, 255, this._operation.Players[border.getOppositeSide(movingUnit.Owner).Owner].Nation.Color);
                        this.DrawArrow(movingUnit.Arrowimage, border.getOwnerSide(movingUnit.Owner), border.getOppositeSide(movingUnit.Owner), reverseArrow);
                        reverseArrow.Dispose();
                    }
                }
            }
            box.Dispose();
        }

        /// <summary>
        /// The unit image is cloned from the player or computer unit image on first use, with its
        /// pure red pixels recoloured to the owner's nation colour, and cached on the unit; the
        /// overlay and the name are then drawn onto that cached image on every call.
        /// </summary>
        private void DrawUnit(Unit unit)
        {
            if (unit.Unitimage == null)
            {
                if (unit.Player)
                {
                    unit.Unitimage = (Image)this._playerunitimage.Clone();
                    this.Recolor((Bitmap)unit.Unitimage, Color.Red, this._operation.Players[unit.Owner].Nation.Color);
                }
                else
                {
                    unit.Unitimage = (Image)this._unitimage.Clone();
                    this.Recolor((Bitmap)unit.Unitimage, Color.Red, this._operation.Players[unit.Owner].Nation.Color);
                }
            }
            Graphics box = Graphics.FromImage(unit.Unitimage);
            // The overlay is drawn at the left edge, centred vertically on the unit image.
            if ((_overlays != null) && _overlays.Count > 0 && (unit.Overlay != null) && _overlays.ContainsKey(unit.Overlay) && _overlays[unit.Overlay] != null)
            {
                Image _overlayimage = _overlays[unit.Overlay];
                Point point = new Point(0, (unit.Unitimage.Height - _overlayimage.Height) / 2);
                box.DrawImage(_overlayimage, point);
            }
            // The name is centred and drawn in black at the four diagonal one-pixel offsets and
            // then in white on top, giving an outline readable on any nation colour.
            Font font = new Font("Arial", 8f);
            SizeF textSize = box.MeasureString(unit.Name, font);
            float x = (unit.Unitimage.Width / 2) - (textSize.Width / 2f);
            float y = (unit.Unitimage.Height / 2) - (textSize.Height / 2f);
            PointF position = new PointF(x - 1f, y - 1f);
            SolidBrush brush = new SolidBrush(Color.Black);
            box.DrawString(unit.Name, font, brush, position);
            brush.Dispose();
            position = new PointF(x + 1f, y - 1f);
            brush = new SolidBrush(Color.Black);
            box.DrawString(unit.Name, font, brush, position);
            brush.Dispose();
            position = new PointF(x - 1f, y + 1f);
            brush = new SolidBrush(Color.Black);
            box.DrawString(unit.Name, font, brush, position);
            brush.Dispose();
            position = new PointF(x + 1f, y + 1f);
            brush = new SolidBrush(Color.Black);
            box.DrawString(unit.Name, font, brush, position);
            brush.Dispose();
            position = new PointF(x, y);
            brush = new SolidBrush(Color.White);
            box.DrawString(unit.Name, font, brush, position);
            brush.Dispose();
            font.Dispose();
            box.Dispose();
        }

        /// <summary>
        /// Places the arrow 10 pixels past the origin cell's grid edge toward the destination; the
        /// unrotated arrow is used as is for moves to the left, and every other direction rotates
        /// it first and rotates it back afterwards because the arrow image is the one cached on the
        /// unit.
        /// </summary>
        private void DrawArrow(Image arrow, MapThumbnail origin, MapThumbnail destination, Image reversearrow)
        {
            Graphics box = Graphics.FromImage(this.picOperation.Image);
            int x = 0;
            int y = 0;
            if (origin.Position.X < destination.Position.X)
            {
                // Moving right: the arrow is turned 180 degrees; with a reverse arrow the two are
                // drawn 12 pixels above and below the centre line, and the reverse arrow keeps the
                // base orientation.
                arrow.RotateFlip(RotateFlipType.Rotate180FlipNone);
                x = ((origin.Gridtopleft.X + origin.Gridsize.Width) - 25) + 10;
                y = (origin.Gridtopleft.Y + (origin.Gridsize.Height / 2)) - 25;
                if (reversearrow != null)
                {
                    box.DrawImage(arrow, new Point(x, y - 12));
                    box.DrawImage(reversearrow, new Point(x, y + 12));
                }
                else
                {
                    box.DrawImage(arrow, new Point(x, y));
                }
                arrow.RotateFlip(RotateFlipType.Rotate180FlipNone);
            }
            else if (origin.Position.X > destination.Position.X)
            {
                // Moving left: the arrow needs no rotation, while the reverse arrow is turned 180
                // degrees; the reverse arrow is not turned back because the caller disposes it.
                x = (origin.Gridtopleft.X - 25) - 10;
                y = (origin.Gridtopleft.Y + (origin.Gridsize.Height / 2)) - 25;
                if (reversearrow != null)
                {
                    reversearrow.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    box.DrawImage(arrow, new Point(x, y - 12));
                    box.DrawImage(reversearrow, new Point(x, y + 12));
                }
                else
                {
                    box.DrawImage(arrow, new Point(x, y));
                }
            }
            else if (origin.Position.Y > destination.Position.Y)
            {
                // Moving up: a 90-degree turn here is undone by the 270-degree turn below; paired
                // arrows sit 12 pixels left and right of the centre line.
                arrow.RotateFlip(RotateFlipType.Rotate90FlipNone);
                x = (origin.Gridtopleft.X + (origin.Gridsize.Width / 2)) - 25;
                y = (origin.Gridtopleft.Y - 25) - 10;
                if (reversearrow != null)
                {
                    reversearrow.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    box.DrawImage(arrow, new Point(x - 12, y));
                    box.DrawImage(reversearrow, new Point(x + 12, y));
                }
                else
                {
                    box.DrawImage(arrow, new Point(x, y));
                }
                arrow.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            else if (origin.Position.Y < destination.Position.Y)
            {
                // Moving down: a 270-degree turn here is undone by the 90-degree turn below, and
                // the reverse arrow is turned the other way.
                arrow.RotateFlip(RotateFlipType.Rotate270FlipNone);
                x = (origin.Gridtopleft.X + (origin.Gridsize.Width / 2)) - 25;
                y = ((origin.Gridtopleft.Y + origin.Gridsize.Height) - 25) + 10;
                if (reversearrow != null)
                {
                    reversearrow.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    box.DrawImage(arrow, new Point(x - 12, y));
                    box.DrawImage(reversearrow, new Point(x + 12, y));
                }
                else
                {
                    box.DrawImage(arrow, new Point(x, y));
                }
                arrow.RotateFlip(RotateFlipType.Rotate90FlipNone);
            }
            box.Dispose();
        }

        /// <summary>
        /// Picks up a unit only when the press lands on a map that holds a unit owned by player 0;
        /// the picture is restored to _canvas and redrawn without that unit, and the result becomes
        /// the drag background.
        /// </summary>
        private void picOperation_MouseDown(object sender, MouseEventArgs e)
        {
            MapThumbnail mapAtPixel = this._operation.getMapAtPixel(e.Location);
            if (mapAtPixel != null)
            {
                Unit unitAtPosition = this._operation.getUnitAtPosition(mapAtPixel.Position);
                if ((unitAtPosition != null) && (unitAtPosition.Owner == 0))
                {
                    this._selectedUnit = unitAtPosition;
                    this._selectedUnit.Selected = true;
                    Graphics box = Graphics.FromImage(this.picOperation.Image);
                    box.DrawImage(this._canvas, 0, 0);
                    box.Dispose();
                    this.DrawUnits();
                    if (this._unitcanvas != null)
                    {
                        this._unitcanvas.Dispose();
                    }
                    this._unitcanvas = (Image)this.picOperation.Image.Clone();
                }
            }
        }

        /// <summary>
        /// While the left button is held with a unit selected, repaints the saved background and
        /// draws the unit image at the cursor with the same -25 and -15 offset used for units on
        /// the map.
        /// </summary>
        private void picOperation_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (this._selectedUnit != null))
            {
                Graphics box = Graphics.FromImage(this.picOperation.Image);
                box.DrawImage(this._unitcanvas, 0, 0);
                int x = e.X - 25;
                int y = e.Y - 15;
                box.DrawImage(this._selectedUnit.Unitimage, new Point(x, y));
                box.Dispose();
                this.picOperation.Refresh();
            }
        }

        /// <summary>
        /// Drops the selected unit; releasing over a map asks the operation to move it there,
        /// releasing elsewhere moves nothing, and in both cases the selection is cleared and all
        /// units are redrawn over _canvas.
        /// </summary>
        private void picOperation_MouseUp(object sender, MouseEventArgs e)
        {
            if (this._selectedUnit != null)
            {
                this._selectedUnit.Selected = false;
                MapThumbnail mapAtPixel = this._operation.getMapAtPixel(e.Location);
                if (mapAtPixel != null)
                {
                    this._operation.moveUnitTo(this._selectedUnit, mapAtPixel.Position);
                }
                this._selectedUnit = null;
                Graphics box = Graphics.FromImage(this.picOperation.Image);
                box.DrawImage(this._canvas, 0, 0);
                box.Dispose();
                this.DrawUnits();
                this.picOperation.Refresh();
            }
        }
    }
}
