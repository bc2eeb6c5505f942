/*
 * Draws one grid cell as a rounded, gradient-filled tile with a light top-left edge and a shaded
 * bottom-right edge, showing either its single value or its candidate numbers. Update stores the
 * rectangles and data and rebuilds the three paths. UpdateColor or Highlight then compute the fill
 * and edge colours that Draw uses, so colours must be computed before drawing. Highlight can paint
 * another cell's data over this one, merging candidates but keeping this cell's markers. Cancel
 * hit-tests the mouse against the cell or its candidates, draws a red strike and records the hit
 * for NumberCanceled.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALRAVIO
{
	public class Cell : AbstractCell
	{
		private GraphicsPath      cellPath;
        private GraphicsPath      leftLightPath;
        private GraphicsPath      rightShadowPath;
        /// <summary>
        /// A one-element array is used as the gradient's surround colours, so every outline point
        /// takes the same colour.
        /// </summary>
        private Color[]           outerColor;
        private Color             centerColor;
        private Color             rightShadowColor;
        private Pen               leftPen;
        private Pen               rightPen;
        /// <summary>
        /// Holds the candidate last hit by Cancel; it is 0 when a scan of a non-empty candidate
        /// list hit nothing.
        /// </summary>
        private byte              numberToCancel;

        /// <summary>
        /// Because the field is static, all cells share one cursor value: Draw sets it to Default,
        /// and Cancel sets it to Cross over a candidate cell.
        /// </summary>
        public static Cursor Cursor = Cursors.Default;

        public Cell()
            : base()
        {
            cellPath = new GraphicsPath();
            leftLightPath = new GraphicsPath();
            rightShadowPath = new GraphicsPath();
            // The pens are made once and only their colour changes later, in ComputeColors; both
            // are 2 pixels wide.
            leftPen = new Pen(Color.White, 2.0f);
            rightPen = new Pen(Color.White, 2.0f);
            numberToCancel = 0;
        }
        
        //taille des cellules

        public override void Update(Point location, Size internalSize, Size size, Data.DataCell data)	
        {
            // Both rectangles start at location. Only the internal one shapes the paths; rect is
            // used for font fitting and for the background clip.
            internalRect = new Rectangle(location, internalSize);			
            rect = new Rectangle(location, size);
            this.data = data;
            ConstructShape(ref internalRect);     
    	}
        
        //couleur
		public override void UpdateColor()
		{
			// FREE cells keep whatever colours they last had, and every other state is recoloured
			// at full opacity.
			if( data.State != Data.DataCell.ENUM_State.FREE)
			{
				ComputeColors(data, Constants.Constants.OPACITY_MAX);                
			}
		}

        public void Highlight(Graphics g, Data.DataCell data, int opacity)
        {			
            // Skipped only when this cell is SINGLE and the incoming data is not, so a SINGLE cell
            // is highlighted only by SINGLE data. The colours come from the incoming data at the
            // given opacity.
            if( (this.data.State != Data.DataCell.ENUM_State.SINGLE) ||
                ((this.data.State == Data.DataCell.ENUM_State.SINGLE) &&
                 (data.State      == Data.DataCell.ENUM_State.SINGLE))
                )
            {
                ComputeColors(data, opacity);
                Draw(g, data);
			}
        }

        public byte NumberCanceled
        {
            get { return numberToCancel; }
        }

        protected override SizeF GetCandidateSize(Graphics g, string cand)
        {
            return g.MeasureString(cand, candidateFont);
        }

        protected override void Draw(Graphics g, Data.DataCell data)
        {
            // Drawing puts the shared cursor back to Default; a later Cancel may change it again.
            Cursor = Cursors.Default;
            PathGradientBrush brush = new PathGradientBrush(cellPath);
            brush.CenterColor = centerColor;
            brush.SurroundColors = outerColor;

            // The marker background goes first, so the gradient fill and the edges are drawn over
            // it.
            if (this.data.Marker != Data.DataCell.ENUM_Marker.NONE)
            {
                 ColorBackground(g, this.data.Marker, GetAlgoColor(this.data));
            }
            g.FillPath(brush, cellPath);   
            g.DrawPath(leftPen, leftLightPath);
            g.DrawPath(rightPen, rightShadowPath);
            
            Brush       candBrush = null;
            string      sTxt ;
            PointF      loc;
            string      strNb;
            Font        font = null;
            Color       color = Color.White;
            bool        bRet;
            byte        nb;
            SizeF       size;
            PointF      numPlace = new PointF();

            if (data.State == Data.DataCell.ENUM_State.CANDIDATE)
            {
                List<byte> alCand = null;
                // When another cell's data is shown over a candidate cell, the two lists are
                // merged, with this cell's candidates first and then the new ones. For own {1, 4}
                // and incoming {4, 7}, the list drawn is {1, 4, 7}.
                if ((this.data != data) && (this.data.State == Data.DataCell.ENUM_State.CANDIDATE))
                {
                    alCand = new List<byte>(this.data.Candidates);
                    foreach (byte bt in data.Candidates)
                    {
                        if (!alCand.Contains(bt))
                            alCand.Add(bt);
                    }
                }
                else
                {
                    // This uses the data's own list directly, not a copy.
                    alCand = data.Candidates;
                }
                foreach (byte b in alCand)
                {
                    loc = new PointF();
                    sTxt = b.ToString();
                    font = candidateFont;
                    // True when every bit set in Marker lies within SET_AND_REMOVE_AND_ALGO.
                    if ((this.data.Marker & Data.DataCell.ENUM_Marker.SET_AND_REMOVE_AND_ALGO) == this.data.Marker)
                    {
                        color = GetAlgoColor(this.data);                        
                        // The tests run in order and the first match wins: a user value that is
                        // also an algorithm value gets the set/algo checkerboard, and a removed
                        // value that is also an algorithm value gets the remove/algo checkerboard.
                        // After those come removed alone, algorithm alone and user value alone,
                        // and anything else gets the plain candidate colour.
                        if (this.data.UserStepValue == b               &&
                            this.data.AlgoStepValues.Contains(b))
                        {
                            font = candidateSoluceStepFont;
                            candBrush = new HatchBrush(HatchStyle.SmallCheckerBoard,
                                                       Constants.Constants.SOLUCE_STEP_SET_COLOR, 
                                                       color);
                        }
                        else if (this.data.RemoveStepValues.Contains(b) &&
                                this.data.AlgoStepValues.Contains(b))
                        {
                            font = candidateSoluceStepFont;
                            candBrush = new HatchBrush(HatchStyle.SmallCheckerBoard,
                                                       Constants.Constants.SOLUCE_STEP_REMOVE_COLOR, 
                                                       color);
                        }
                        else if (this.data.RemoveStepValues.Contains(b))
                        {
                            font = candidateSoluceStepFont;
                            candBrush = new SolidBrush(Constants.Constants.SOLUCE_STEP_REMOVE_COLOR);
                        }
                        else if (this.data.AlgoStepValues.Contains(b))
                        {
                            font = candidateSoluceStepFont;
                            candBrush = new SolidBrush(color);
                        }
                        else if (this.data.UserStepValue == b)
                        {
                            font = candidateSoluceStepFont;
                            candBrush = new SolidBrush(Constants.Constants.SOLUCE_STEP_SET_COLOR);
                        }
                        else
                        {
                            font = candidateFont;
                            candBrush = new SolidBrush(Constants.Constants.CANDIDATES_COLOR);
                        }
                    }
                    else if (this.data.Marker == Data.DataCell.ENUM_Marker.CHECKED)
                    {
                        bRet = true;
                        // bRet stays true only when the candidate is neither removed nor added; if
                        // it is both, the add colour wins because it is assigned last.
                        if (this.data.RemoveCheckValues.Contains(b))
                        {
                            font = candidateCheckFont;
                            candBrush = new SolidBrush(Constants.Constants.CHECK_REMOVE_COLOR);
                            bRet = false;
                        }
                        if (this.data.AddCheckValue == b)
                        {
                            font = candidateCheckFont;
                            candBrush = new SolidBrush(Constants.Constants.CHECK_ADD_COLOR);
                            bRet = false;
                        }
                        if (bRet)
                        {
                            font = candidateFont;
                            candBrush = new SolidBrush(Constants.Constants.CANDIDATES_COLOR);
                        }
                    }
                    else
                    {
                        font = candidateFont;
                        candBrush = new SolidBrush(Constants.Constants.CANDIDATES_COLOR);
                    }
                    PlaceCandidate(g, b, font, ref loc);
                    g.DrawString(sTxt, font, candBrush, loc);
                    // Each candidate has a brush of its own, freed once it is drawn.
                    candBrush.Dispose();
                    candBrush = null;
                }
            }
            else
            {                
                // A non-candidate cell shows its value centred in the internal rectangle, one
                // pixel below true centre. Example: a 40 by 40 rectangle at (0, 0) with text
                // measuring 14 by 20 places it at (13, 11).
                nb = data.Value;
                strNb = nb.ToString();
                size = g.MeasureString(strNb, numberFont);
                numPlace = new PointF();
                numPlace.X = internalRect.Left + (internalRect.Width - size.Width) / 2;
                numPlace.Y = internalRect.Top + 1 + (internalRect.Height - size.Height) / 2;

                // The value equal to the user's check value is drawn in the check background
                // colour, and any other value in black.
                if( this.data.UserCheckValue == nb )
                {
                    candBrush = new SolidBrush(Constants.Constants.CHECK_BACKGRD_COLOR);
                }
                else
                {
                    candBrush = new SolidBrush(Color.Black);
                }

                g.DrawString(strNb, numberFont, candBrush, numPlace);

            }

            // After the candidate loop the brush is already null, so this only frees the brush
            // made for a single value.
            if (candBrush != null)
                candBrush.Dispose();
                        
            brush.Dispose();
        }

        public void Cancel( Graphics g, Point mousePos )
        {            
            // A filled cell (neither CANDIDATE nor FREE) gets a red diagonal from bottom-left to
            // top-right, inset by 5 pixels, and numberToCancel is left as it was.
            if(( data.State != Data.DataCell.ENUM_State.CANDIDATE ) &&
               ( data.State != Data.DataCell.ENUM_State.FREE  ))
            {
                Cursor = Cursors.Default;
                Pen p = new Pen(Color.Red, 4.0f);
                Point p1 = new Point(internalRect.Left  + 5, internalRect.Bottom - 5);
                Point p2 = new Point(internalRect.Right - 5, internalRect.Top    + 5);
                g.DrawLine(p, p1, p2);
                p.Dispose();
                return;
            }

            if (data.State == Data.DataCell.ENUM_State.CANDIDATE)
            {
                Cursor = Cursors.Cross;
                List<byte>  alCand = data.Candidates;
                foreach(byte b in alCand)
                {
                    PointF      loc = new PointF();                    
                    PlaceCandidate(g, b, candidateFont, ref loc);                 
                    SizeF s = g.MeasureString(b.ToString(), candidateFont);
                    // The hit box is the candidate's text box shrunk by 2 pixels on each side:
                    // text at (10, 20) measuring 12 by 16 gives a box from (12, 22) to (20, 34).
                    RectangleF rect = new RectangleF(loc.X+2, loc.Y+2, s.Width-4, s.Height-4);
                    if (rect.Contains(mousePos))
                    {
                        // p1 to p2 and p3 to p4 are the two diagonals of the box, which draw a red
                        // cross over the hit candidate; break ends the scan so the value stays
                        // set.
                        numberToCancel = b;
                        Pen p = new Pen(Color.Red, 2.0f);
                        PointF p1 = new PointF(rect.Left + 1, rect.Bottom - 3);
                        PointF p2 = new PointF(rect.Right - 1, rect.Top + 1);
                        PointF p3 = new PointF(p1.X, p2.Y);
                        PointF p4 = new PointF(p2.X, p1.Y);
                        g.DrawLine(p, p1, p2);
                        g.DrawLine(p, p3, p4);
                        p.Dispose();
                        break;
                    }
                    else numberToCancel = 0;
                }
            }
            else 
                Cursor = Cursors.Default;
        }

        public void AdjustFontSize(Graphics g)
        {
            // The fonts are fitted to rect, so Update must run first. The bold fonts are made
            // after fitting, so they share the fitted candidate size.
            AdjustNormalFontSize(g);
            AdjustCandidateFontSize(g);
            candidateSoluceStepFont = new Font(candidateFont, FontStyle.Bold);
            candidateCheckFont      = new Font(candidateFont, FontStyle.Bold);
        }

        private void ConstructShape(ref Rectangle rect)
        {            
            // The corner radius is a quarter of the internal width: a width of 40 gives radius 10
            // and arc boxes 20 pixels square. Math.Max in each builder keeps the arc box at least
            // 1 pixel wide when the width is under 4.
            ConstructCellShape(ref rect, rect.Width / 4);
            ConstructLeftLightPath(ref rect, rect.Width / 4);
            ConstructRightShadowPath(ref rect, rect.Width / 4);
        }

        private void ConstructCellShape(ref Rectangle rect, int radius)
        {
            int diam = Math.Max(1, radius * 2);
            Rectangle arc = new Rectangle(rect.Location, new Size(diam, diam));

            cellPath.Reset();
            // Four quarter arcs run clockwise from the top-left corner. GraphicsPath joins
            // consecutive arcs with straight lines and FillPath closes the figure, which gives a
            // rounded rectangle.
            cellPath.AddArc(arc, 180.0f, 90.0f);
            arc.X = rect.Right - diam;
            cellPath.AddArc(arc, 270.0f, 90.0f);
            arc.Y = rect.Bottom - diam;
            cellPath.AddArc(arc, 0.0f, 90.0f);
            arc.X = rect.Left;
            cellPath.AddArc(arc, 90.0f, 90.0f);
        }

        private void ConstructLeftLightPath(ref Rectangle rect, int radius)
        {
            int diam = Math.Max(1, radius * 2);
            Rectangle arc = new Rectangle( rect.Location, new Size(diam, diam));

            leftLightPath.Reset();
            // This is an open path: the left edge going up, the top-left arc, then the top edge,
            // stopping where the right corner arc would begin.
            leftLightPath.AddLine(rect.Left, rect.Bottom - radius, rect.Left, rect.Top + radius);
            arc.X = rect.Left;
            leftLightPath.AddArc(arc, 180.0f, 90.0f);
            leftLightPath.AddLine(rect.Left + radius, rect.Top, rect.Right - radius, rect.Top);
        }

        private void ConstructRightShadowPath(ref Rectangle rect, int radius)
        {
            int diam = Math.Max(1, radius * 2);
            Rectangle arc = new Rectangle( rect.Location, new Size(diam, diam));

            rightShadowPath.Reset();
            // This mirrors the light path on the right and bottom edges, drawn 1 pixel in from
            // Right and Bottom because those coordinates lie just outside the rectangle; the arc
            // box is moved in by the same pixel.
            rightShadowPath.AddLine(rect.Right - 1, rect.Top + radius, rect.Right - 1, rect.Bottom - radius);
            arc.X = rect.Right - diam - 1;
            arc.Y = rect.Bottom - diam - 1;
            rightShadowPath.AddArc(arc, 0.0f, 90.0f);
            rightShadowPath.AddLine(rect.Right - radius, rect.Bottom - 1, rect.Left + radius, rect.Bottom - 1);
        }
        
        private void ComputeColors(Data.DataCell data, int opacity)
        {
            // USER_AND_SINGLE and FREE leave the previous outer and shadow colours in place.
            switch( data.State)
            {
                case Data.DataCell.ENUM_State.SINGLE :
                    this.outerColor = new Color[1] { Color.FromArgb(opacity, Constants.Constants.BUTTON_BACK_SINGLE_COLOR   ) };                
                    rightShadowColor  = Color.FromArgb(opacity, Constants.Constants.BUTTON_BACK_SINGLE_BORDER_COLOR);
                    break;

                case Data.DataCell.ENUM_State.USER :
                    this.outerColor = new Color[1] { Color.FromArgb(opacity, Constants.Constants.BUTTON_BACK_USER_COLOR) };
                    rightShadowColor  = Color.FromArgb(opacity, Constants.Constants.BUTTON_BACK_USER_BORDER_COLOR);
                    break;

                case Data.DataCell.ENUM_State.CANDIDATE :
                    this.outerColor = new Color[1] { Color.FromArgb(opacity, Constants.Constants.BUTTON_BACK_CAND_COLOR) };
                    rightShadowColor  = Color.FromArgb(opacity, Constants.Constants.BUTTON_BACK_CAND_BORDER_COLOR);
                    break;
                    
                case Data.DataCell.ENUM_State.TRIAL :
                    this.outerColor = new Color[1] { Color.FromArgb(opacity, Constants.Constants.BUTTON_BACK_TRIAL_COLOR) };
                    rightShadowColor  = Color.FromArgb(opacity, Constants.Constants.BUTTON_BACK_TRIAL_BORDER_COLOR);
                    break;

                case Data.DataCell.ENUM_State.USER_AND_SINGLE :
                case Data.DataCell.ENUM_State.FREE :
                    break;
            }
                
            // The centre alpha is fixed at OPACITY_MAX whatever opacity is passed, so only the edges fade
            // with opacity.
            centerColor = Color.FromArgb(Constants.Constants.OPACITY_MAX, Color.AliceBlue);
            leftPen.Color = Color.FromArgb(opacity, Color.White);
            // rightShadowColor already carries the opacity set in the switch.
            rightPen.Color = rightShadowColor;
        }

        private void ColorBackground(Graphics g,
                                            Data.DataCell.ENUM_Marker marker,
                                            Color algoColor)
        {
            Brush           brush = null;
            GraphicsPath    clip;
            int             radius;
            Rectangle       rect;
            GraphicsPath    pathTopRight;
            GraphicsPath    pathBottomLeft;
            Rectangle       clipRect;

            // Any marker not listed here gets a transparent brush.
            switch (marker)
            {
                case Data.DataCell.ENUM_Marker.SET:
                    brush = new SolidBrush(Constants.Constants.SOLUCE_STEP_SET_COLOR);
                    break;
                case Data.DataCell.ENUM_Marker.REMOVE:
                    brush = new SolidBrush(Constants.Constants.SOLUCE_STEP_REMOVE_COLOR);
                    break;
                case Data.DataCell.ENUM_Marker.ALGO:
                    brush = new SolidBrush(algoColor);
                    break;
                case Data.DataCell.ENUM_Marker.REMOVE_AND_ALGO:
                    brush = new HatchBrush(HatchStyle.LargeCheckerBoard,
                                                 Constants.Constants.SOLUCE_STEP_REMOVE_COLOR,
                                                 algoColor);
                    break;

                case Data.DataCell.ENUM_Marker.SET_AND_ALGO:
                    brush = new HatchBrush(HatchStyle.LargeCheckerBoard,
                                                 Constants.Constants.SOLUCE_STEP_SET_COLOR,
                                                 algoColor);
                    break;
                case Data.DataCell.ENUM_Marker.CHECKED :
                    brush = new SolidBrush(Constants.Constants.CHECK_BACKGRD_COLOR);
                    break;
                default:
                    brush = new SolidBrush(Color.Transparent);
                    break;
            }

            clip = new GraphicsPath();
            // The clip outline chains the light path, a top-right arc, the shadow path and a
            // bottom-left arc, each joined to the one before, so it runs round the cell's edges.
            // radius here equals the arc diameter used by ConstructShape: a width of 40 gives 20.
            clip.AddPath(leftLightPath, true);
            radius = 2 * (internalRect.Width / 4);
            rect = new Rectangle(internalRect.Location, new Size(radius, radius));
            rect.X = internalRect.Right - radius - 1;
            pathTopRight = new GraphicsPath();
            pathTopRight.AddArc(rect, 270f, 90f);
            clip.AddPath(pathTopRight, true);
            clip.AddPath(rightShadowPath, true);
            pathBottomLeft = new GraphicsPath();
            rect.X = internalRect.Left;
            rect.Y = internalRect.Bottom - radius-1;
            pathBottomLeft.AddArc(rect, 90, 90);
            clip.AddPath(pathBottomLeft, true);
            // The fill area is the outer rectangle moved 3 pixels up and 3 pixels left.
            clipRect = new Rectangle(new Point(this.rect.Left - 3, this.rect.Top - 3), this.rect.Size);
            // Xor combined with the current clip keeps the drawing to the corner area marked out
            // by the edge paths and the two extra arcs. The clip is first narrowed to the filled
            // rectangle: libgdiplus cannot Xor a path with an unbounded clip.
            g.SetClip(clipRect, CombineMode.Intersect);
            g.SetClip(clip, CombineMode.Xor);
            g.FillRectangle(brush, clipRect);
            // ResetClip leaves the Graphics unclipped, so the fill and edges that Draw paints next
            // are not limited by this clip.
            g.ResetClip();

            pathBottomLeft.Dispose();
            pathTopRight.Dispose();
            clip.Dispose();
            brush.Dispose();
        }

        private Color GetAlgoColor(Data.DataCell data)
        {
            Color color;

            // A hypothesis state always gives the bright colour. Otherwise, bright needs a SINGLE,
            // USER or TRIAL bit in State together with a marker of exactly ALGO.
            if (data.HypState)
                color = Constants.Constants.SOLUCE_STEP_ALGO_BRIGHT_COLOR;
            else if (((data.State & (Data.DataCell.ENUM_State.SINGLE | Data.DataCell.ENUM_State.USER | Data.DataCell.ENUM_State.TRIAL)) != 0) && (data.Marker == Data.DataCell.ENUM_Marker.ALGO))
                color = Constants.Constants.SOLUCE_STEP_ALGO_BRIGHT_COLOR;
            else
                color = Constants.Constants.SOLUCE_STEP_ALGO_DARK_COLOR;

            return color;
        }

        private void AdjustNormalFontSize(Graphics g)
        {
            // Fitting uses the height of a measured "8". The font first shrinks one point at a
            // time while the text is taller than the cell, stopping before size 0, which Font
            // rejects; then it grows while the text is shorter. Example: with a cell of 30, size
            // 20 measures 31 and shrinks to 19 (29), then grows back to 20 (31).
            SizeF sz = g.MeasureString("8", numberFont);
            int textHeight = (int)sz.Height;
            int cellHeight = this.rect.Height;
            int fontSize = (int)numberFont.Size;
            while (textHeight > cellHeight)
            {
                fontSize--;
                if (fontSize == 0)
                    break;
                numberFont = new Font(numberFont.FontFamily, fontSize);
                sz = g.MeasureString("8", numberFont);
                textHeight = (int)sz.Height;
            }
            // If shrinking stopped at size 1, the text is still taller than the cell and this loop
            // does not run.
            while (textHeight < cellHeight)
            {
                numberFont = new Font(numberFont.FontFamily, ++fontSize);
                textHeight = (int)(g.MeasureString("8", numberFont)).Height;
            }            
        }

        private void AdjustCandidateFontSize(Graphics g)
        {
            SizeF sz = g.MeasureString("8", candidateFont);
            int textHeight = (int)sz.Height;
            // Same fitting as for the value font, but against the cell height divided by N using
            // integer division.
            int cellHeight = this.rect.Height/N;
            int fontSize = (int)candidateFont.Size;
            while (textHeight > cellHeight)
            {
                fontSize--;
                if (fontSize == 0)
                    break;
                candidateFont = new Font(candidateFont.FontFamily, fontSize);
                sz = g.MeasureString("8", candidateFont);
                textHeight = (int)sz.Height;
            }
            while (textHeight < cellHeight)
            {
                candidateFont = new Font(candidateFont.FontFamily, ++fontSize);
                textHeight = (int)(g.MeasureString("8", candidateFont)).Height;
            }
        }
	}    
}
