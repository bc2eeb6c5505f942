using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Threading;
using System.Windows.Forms;

using System.IO;

using Data;
using Resolution;

namespace GALRAVIO
{
    public class Grid2D : AbstractGrid, IGrid
    {
        //I need them to communicate with the parentForm
        private DataSelected dataSelected;

        private Solver2D solver;

        //General application variables
        private Image image;

        private bool updateGrid = true;
        private bool updateCells = true;
        private bool mouseOverGrid = false;
        private bool drawGrid = true;

        // used to have an animation of the last input
        private DataCell selectedDataCell = new DataCell();
        private int     opacity    = 255;

        // highlighted cell
        private int highlightedRow    = 0;
        private int highlightedCol    = 0;
        private int highlightedRowTmp = 0;
        private int highlightedColTmp = 0;

        // previous highlighted cell
        private int prevHighlightedRowTmp = 0;
        private int prevHighlightedColTmp = 0;

        private Point mousePos = new Point(0, 0);
        private bool gridEntered = false;

        private bool forceAnimate = false;
        private Thread  animate;
        private bool    abortAnimate = false;
        private bool    mouseClicked = false;
        private int     animationSpeed = 0;

        // if the mouse is clicked
        private bool    cellIsClicked = false;

        // what kind of button has been clicked
        private MouseButtons buttonClicked = MouseButtons.None;

        private int nbClicks = 0;

        //Context menu
        private ContextMenuStrip   contextMenu = new ContextMenuStrip();
        private ToolStripMenuItem[] creationContextMenuList = new ToolStripMenuItem[N2];
        private EventHandler       creationContextMenuEH;
        private ToolStripMenuItem penContextMenu = new ToolStripMenuItem("Stylo");
        private ToolStripMenuItem[] penContextMenuList     = new ToolStripMenuItem[N2];
        private EventHandler       penContextMenuEH;
        private ToolStripMenuItem pencilContextMenu = new ToolStripMenuItem("Crayon");
        private ToolStripMenuItem[] pencilContextMenuList  = new ToolStripMenuItem[N2];
        private EventHandler       pencilContextMenuEH;
        private ToolStripMenuItem trialContextMenu = new ToolStripMenuItem("Hypothèse");
        private ToolStripMenuItem[] trialContextMenuList   = new ToolStripMenuItem[N2];
        private EventHandler       trialContextMenuEH;

        public Grid2D(DataGrid2D dataGrid, DataSelected dataSelected, Solver2D solver)
            : base(dataGrid)
        {
            // The animation thread writes highlight fields, and calls Refresh itself while the
            // control has no window yet; turning off the cross-thread check allows that.
            Control.CheckForIllegalCrossThreadCalls = false;

            this.dataSelected = dataSelected;
            this.solver = solver;

            //Instanciate the cells
            cell = new Cell[N2, N2];
            for (int i = 0; i < N2; i++)
                for (int j = 0; j < N2; j++)
                    this.cell[i, j] = new Cell();

            // The path is relative to the working directory, so the images folder must sit beside
            // where the game is started.
            image = Image.FromFile(Constants.Constants.IMAGES_DIR + System.IO.Path.DirectorySeparatorChar + Constants.Constants.BACK_IMAGE_FILE);

            //Initialize the context menu strips
            creationContextMenuEH = new EventHandler(this.CreationContextMenuCB);

            penContextMenuEH      = new EventHandler(this.PenContextMenuCB);

            pencilContextMenuEH   = new EventHandler(this.PencilContextMenuCB);

            trialContextMenuEH    = new EventHandler(this.TrialContextMenuCB);

            // Menu item i sits at index i - 1 and its text is the digit itself; the callbacks read
            // the number back with byte.Parse on that text.
            for (byte i = 1; i <= N2; i++)
            {
                creationContextMenuList[i - 1] = new ToolStripMenuItem(i.ToString());
                creationContextMenuList[i - 1].Click += new EventHandler(creationContextMenuEH);

                penContextMenuList[i - 1] = new ToolStripMenuItem(i.ToString());
                penContextMenuList[i - 1].Click += new EventHandler(penContextMenuEH);

                pencilContextMenuList[i - 1] = new ToolStripMenuItem(i.ToString());
                pencilContextMenuList[i - 1].Click += new EventHandler(pencilContextMenuEH);

                trialContextMenuList[i - 1] = new ToolStripMenuItem(i.ToString());
                trialContextMenuList[i - 1].Click += new EventHandler(trialContextMenuEH);
            }

            // The creation items are not added to any submenu here; they are put straight into the
            // context menu on each right click.
            penContextMenu.DropDownItems.AddRange(penContextMenuList);
            pencilContextMenu.DropDownItems.AddRange(pencilContextMenuList);
            trialContextMenu.DropDownItems.AddRange(trialContextMenuList);
        }

        public void RedrawAll()
        {
            this.updateGrid = true;
            this.Invalidate();
        }

        public void ResizeAll(Size size)
        {
            this.updateGrid = true;
            this.SetSize(size);
        }

        public void RefreshGrid(bool forced)
        {
            this.updateCells = true;

            if (forced)
                this.Refresh();
            else
                this.Invalidate();
        }

        public void ClearCells()
        {
            this.dataGrid.EraseGrid();
            this.RefreshGrid(false);
        }

        public void ForceAnimateCell()
        {
            this.forceAnimate = true;
            this.AnimateCell(20);
        }

        public void ChooseValidateCell()
        {
            if (!this.gridEntered)
                return;

            // One click starts an input and the next click commits it; the write or erase below
            // only runs on the click that switches Active off.
            dataSelected.Active = !dataSelected.Active;
            dataSelected.SetChanged();
            // Tells the next OnMouseMove to skip its animation, since this click already starts
            // one.
            this.mouseClicked = true;

            if (!dataSelected.Active)
            {
                //if another thread is beginning, then wait for him to stop
                if (this.animate != null && this.animate.IsAlive)
                    this.animate.Join();

                //Instantiate some pointers
                DataCell selectedDataCell = dataGrid.GetDataCell(this.highlightedRow, this.highlightedCol);
                // The same row and column index both the data grid and the drawn cells, so the two
                // arrays must stay aligned.
                Cell     selectedCell     = (Cell) this.cell[this.highlightedRow, this.highlightedCol];

                //If the current cell is a solved cell but the new one is not or if both are solved
                if (selectedDataCell.State != DataCell.ENUM_State.SINGLE || selectedDataCell.State == DataCell.ENUM_State.SINGLE && dataSelected.State == DataCell.ENUM_State.SINGLE)
                {
                    //Erase mode (ex: I click on a user cell while the erase mode is activated)
                    if ((dataSelected.State & DataCell.ENUM_State.ERASE) == DataCell.ENUM_State.ERASE)
                    {
                        if (selectedDataCell.State == DataCell.ENUM_State.CANDIDATE)
                        {
                            //Erase the candidate
                            selectedDataCell.RemoveCandidate(selectedCell.NumberCanceled);

                            //This var is used to know if we need to update the grid or not
                            //If it's not true we do not have to redraw all the cells
                            //but just the cell currently hightlighted
                            this.cellIsClicked = true;

                            dataGrid.State = AbstractDataGrid.ENUM_State.SOLVING;
                        }
                        else if (selectedDataCell.State == DataCell.ENUM_State.USER || selectedDataCell.State == DataCell.ENUM_State.TRIAL)
                        {
                            //Erase the user or trial cell
                            selectedDataCell.Clear();

                            dataGrid.State = AbstractDataGrid.ENUM_State.SOLVING;
                        }
                    }

                    //Write mode
                    else
                    {
                        //Write the cell
                        selectedDataCell.Set(dataSelected.Number, dataSelected.State);

                        if (dataGrid.AutoFill)
                            dataGrid.UpdateCandidates(selectedDataCell);

                        // The field shadows the local of the same name; this one feeds the
                        // highlight animation of the last input.
                        this.selectedDataCell.Clear();
                        this.selectedDataCell.Set(dataSelected.Number, dataSelected.State);

                        if (dataSelected.State == DataCell.ENUM_State.SINGLE)
                            dataGrid.State = AbstractDataGrid.ENUM_State.CREATION;
                        else
                            dataGrid.State = AbstractDataGrid.ENUM_State.SOLVING;
                    }
                }
                //Second case: Erase a cell while we haven't solved all of the cells
                else if (dataSelected.State == (DataCell.ENUM_State.ERASE | DataCell.ENUM_State.SINGLE))
                {
                    //Erase single cell
                    selectedDataCell.Clear();
                    dataGrid.State = AbstractDataGrid.ENUM_State.CREATION;
                }
            }
            else
                this.forceAnimate = true;

            //Well actually it's not an animation due to the speed, so it's more a plus on the graphic side I think
            this.AnimateCell(20);

            if (!dataSelected.Active)
            {
                this.RefreshGrid(false); //Refresh the grid after all the operations

                //if all is well I change the state and the color of the grid
                if (dataSelected.State == DataCell.ENUM_State.SINGLE)
                    dataGrid.State = AbstractDataGrid.ENUM_State.CREATION;
                else if (dataSelected.State == DataCell.ENUM_State.USER || dataSelected.State == DataCell.ENUM_State.CANDIDATE)
                    dataGrid.State = AbstractDataGrid.ENUM_State.SOLVING;

                //Ajoute le niveau courant à l'historique, chacun le sien propre à son type d'AJEU
                HistoLevels<DataGrid2D> histoLevels = Data.HistoLevels<DataGrid2D>.GetInstance();
                DataGrid2D currentDataGrid = histoLevels.GetLevel().DataGrid;
                // A history level is added only when the grid differs from the current level, so a
                // click that changes nothing adds no undo step.
                if (!dataGrid.Equals(currentDataGrid))
                {
                    if (solver != null)
                        solver.ResetWhenInput();

                    histoLevels.AddLevel(dataGrid);
                }
            }

            // New grid = no cell set
            if (dataGrid.IsEmpty())
                dataGrid.State = AbstractDataGrid.ENUM_State.EMPTY;
        }

        public void AnimateCell(int speed)
        {
            // A new animation only starts when the hovered cell changes or one is forced, so mouse
            // moves inside one cell do not restart it.
            if (this.highlightedRowTmp != this.prevHighlightedRowTmp || this.highlightedColTmp != this.prevHighlightedColTmp || this.forceAnimate)
            {
                this.prevHighlightedRowTmp = this.highlightedRowTmp;
                this.prevHighlightedColTmp = this.highlightedColTmp;
                this.forceAnimate = false;

                //if another thread is beginning, then wait for him to stop
                if (this.animate != null && this.animate.IsAlive)
                {
                    // The running thread checks this flag once per step; joining waits for that
                    // check, so at most one animation thread runs at a time.
                    this.abortAnimate = true;
                    this.animate.Join();
                }

                this.selectedDataCell.Clear();
                this.selectedDataCell.Set(dataSelected.Number, dataSelected.State);

                this.animate = new Thread(this.HighlightCell);
                this.animate.Name = "Animate";
                // Reset only after the old thread has ended, otherwise the new thread would see
                // the abort flag and stop at once.
                this.abortAnimate = false;
                this.animationSpeed = speed;

                this.animate.IsBackground = true;
                this.animate.Start();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            this.Draw(g);
        }

        internal override void Draw(Graphics g)
        {
            g.SmoothingMode     = SmoothingMode.AntiAlias; //For a better graphic yield
            g.TextRenderingHint = TextRenderingHint.AntiAlias; //same

            //If we have to update the grid
            if (this.updateGrid)
            {
                // A new grid geometry means the cell shapes and fonts must be recomputed too.
                this.updateCells = true;
                this.UpdateGrid();
                this.updateGrid = false;
            }

            //If we have to update the cells contained inside the grid
            if (this.updateCells)
            {
                this.UpdateCells();
                this.AdjustCellFont(g);

                this.updateCells = false;
                this.drawGrid = true;
            }

            //If the grid needs to be redrawn
            if (this.drawGrid)
            {
                //Create the image within which we're going to draw
                if (this.gridBitmap != null)
                    this.gridBitmap.Dispose();

                // The bitmap caches everything except the hovered cell, so mouse moves only
                // repaint that one cell on top of it.
                this.gridBitmap = new Bitmap(this.Width, this.Height);
                Graphics bg = Graphics.FromImage(this.gridBitmap);
                bg.SmoothingMode     = SmoothingMode.AntiAlias; //For a better graphic yield
                bg.TextRenderingHint = TextRenderingHint.AntiAlias; //same

                for (int i = 0; i < N2; i++)
                    for (int j = 0; j < N2; j++)
                        cell[i, j].UpdateColor(); //Update only the colors, not the path or the text that are already calculated

                bg.DrawImage(this.image, 0, 0, this.Width, this.Height); // Redraw the background image with same size of control
                bg.DrawPath(this.boldPen, this.boldPath); //Redraw the bold lines
                bg.DrawPath(this.normalPen, this.normalPath); //Redraw the normal lines

                for (int row = 0; row < N2; row++)
                    for (int col = 0; col < N2; col++)
                        if (row != highlightedRow || col != highlightedCol || !this.mouseOverGrid || (cell[row, col].State == DataCell.ENUM_State.SINGLE && (row != highlightedRow || col != highlightedCol || dataSelected.State != DataCell.ENUM_State.SINGLE)))
                            cell[row, col].Redraw(bg); //Redraw the cells that are not concerned by the mouseEnter or beginning of a solving cells

                bg.Dispose();
                this.drawGrid = false;
            }

            g.DrawImage(this.gridBitmap, 0, 0, this.Width, this.Height); // Draw the grid

            //If the mouse is over the grid
            if (this.mouseOverGrid)
            {
                Cell selectedCell = (Cell) this.cell[this.highlightedRow, this.highlightedCol];

                //Erase mode
                if ((dataSelected.State & DataCell.ENUM_State.ERASE) == DataCell.ENUM_State.ERASE)
                {
                    if (selectedCell.State != DataCell.ENUM_State.SINGLE)
                        selectedCell.Redraw(g);

                    //If the cell has not been clicked
                    if (!this.cellIsClicked)
                    {
                        if (selectedCell.State != DataCell.ENUM_State.SINGLE || dataSelected.State == (DataCell.ENUM_State.SINGLE | DataCell.ENUM_State.ERASE))
                        {
                            //Redraw the cell and put a white circle shape behind the last implemented cell
                            selectedCell.Redraw(g);
                            selectedCell.Cancel(g, mousePos);
                        }
                    }

                    // The flag only lasts for one paint after an erase click.
                    this.cellIsClicked = false;
                    // In erase mode the fade highlight is never drawn.
                    return;
                }
                //If a solve cell is being writted, let's draw some animations
                else
                    selectedCell.Highlight(g, selectedDataCell, opacity);
            }
        }

        //Used to determine if the user entered the grid or not, we use it in the animation
        protected override void OnMouseEnter(EventArgs e)
        {
            this.gridEntered = true;
            this.forceAnimate = true;
            // Clears an abort left over from the last mouse leave, which would otherwise stop the
            // next animation at once.
            this.abortAnimate = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            //Find which cell we are highlighting
            this.FindHighlightedCell();

            //If this grid is not the selected one, don't do anything
            if (!dataSelected.Active)
                return;

            if (!this.mouseClicked)
            {
                System.Windows.Forms.Cursor.Current = Cell.Cursor;

                if ((dataSelected.State & DataCell.ENUM_State.ERASE) == DataCell.ENUM_State.ERASE)
                {
                    //Set the values of the variables related to the input in progress
                    this.mouseOverGrid = true;
                    this.highlightedRow = highlightedRowTmp;
                    this.highlightedCol = highlightedColTmp;

                    //Refresh the grid
                    this.RefreshGrid(false);
                }
                else
                    this.AnimateCell(20);
            }

            this.mouseClicked = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Opening the context menu moves the mouse out of the control; keeping the highlight
            // means the menu callbacks still act on the same cell.
            if (buttonClicked == MouseButtons.Right)
                return;

            this.abortAnimate = true;
            // Join blocks the UI thread until the animation notices the abort, which takes at most
            // one sleep step.
            if (this.animate != null)
                this.animate.Join();

            this.highlightedRow = this.highlightedRowTmp = this.prevHighlightedRowTmp = 0;
            this.highlightedCol = this.highlightedColTmp = this.prevHighlightedColTmp = 0;
            this.gridEntered = false;
            this.forceAnimate = false;
            this.mouseOverGrid = false;

            this.RefreshGrid(false);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.buttonClicked = e.Button;
            this.nbClicks = e.Clicks;
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            // A double click is treated as one more click, so a fast second click still toggles
            // the input.
            this.OnClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // The cell under the mouse becomes the target of the action, even if no animation ran
            // to commit it.
            this.highlightedRow = this.highlightedRowTmp;
            this.highlightedCol = this.highlightedColTmp;

            switch (this.buttonClicked)
            {
                //If we clicked once (left button)
                case MouseButtons.Left:
                    this.ChooseValidateCell();
                    break;

                //Middle click, change the selected user mode
                case MouseButtons.Middle:
                    if (dataSelected.Mode == DataSelected.ENUM_UserMode.PEN)
                        dataSelected.Mode = DataSelected.ENUM_UserMode.PENCIL;
                    else if (dataSelected.Mode == DataSelected.ENUM_UserMode.PENCIL)
                        dataSelected.Mode = DataSelected.ENUM_UserMode.TRIAL;
                    else if (dataSelected.Mode == DataSelected.ENUM_UserMode.TRIAL)
                        dataSelected.Mode = DataSelected.ENUM_UserMode.PEN;
                    dataSelected.SetChanged();

                    if (dataSelected.Active)
                        this.ForceAnimateCell();

                    break;

                //right click: open context menu
                case MouseButtons.Right:
                    DataCell currentCell = dataGrid.GetDataCell(this.highlightedRow, this.highlightedCol);
                    contextMenu.Items.Clear();

                    // While creating a puzzle the menu offers digits only; once solving starts it
                    // offers pen, pencil and trial submenus.
                    if (dataGrid.State == AbstractDataGrid.ENUM_State.EMPTY || dataGrid.State == AbstractDataGrid.ENUM_State.CREATION)
                    {
                        for (byte i = 1; i <= N2; i++)
                            creationContextMenuList[i - 1].Checked = (currentCell.Value == i);

                        contextMenu.Items.AddRange(creationContextMenuList);
                    }

                    else
                    {
                        for (byte i = 1; i <= N2; i++)
                        {
                            switch (currentCell.State)
                            {
                                // This combined state leaves the checks from the last menu opening
                                // as they were.
                                case (DataCell.ENUM_State.SINGLE | DataCell.ENUM_State.USER):
                                    break;

                                case DataCell.ENUM_State.USER:
                                    penContextMenuList[i - 1].Checked = (currentCell.Value == i);
                                    pencilContextMenuList[i - 1].Checked = false;
                                    trialContextMenuList[i - 1].Checked = false;
                                    break;

                                case DataCell.ENUM_State.CANDIDATE:
                                    penContextMenuList[i - 1].Checked = false;
                                    pencilContextMenuList[i - 1].Checked = (currentCell.Candidates.Contains(i));
                                    trialContextMenuList[i - 1].Checked = false;
                                    break;

                                case DataCell.ENUM_State.TRIAL:
                                    penContextMenuList[i - 1].Checked = false;
                                    pencilContextMenuList[i - 1].Checked = false;
                                    trialContextMenuList[i - 1].Checked = (currentCell.Value == i);
                                    break;

                                case DataCell.ENUM_State.SINGLE:
                                case DataCell.ENUM_State.FREE:
                                    penContextMenuList[i - 1].Checked = false;
                                    pencilContextMenuList[i - 1].Checked = false;
                                    trialContextMenuList[i - 1].Checked = false;
                                    break;
                            }
                        }

                        contextMenu.Items.AddRange(new ToolStripMenuItem[] { penContextMenu, pencilContextMenu, trialContextMenu });
                    }

                    contextMenu.Show(this, this.mousePos);
                    break;
            }
        }

        private void CreationContextMenuCB(Object obj, EventArgs e)
        {
            ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
            byte number;

            // Choosing the checked digit again clears it by sending 0; the same toggle is used by
            // the pen and trial menus.
            if (menuItem.Checked)
            {
                number = 0;
                menuItem.Checked = false;
            }
            else
                number = byte.Parse(menuItem.Text);

            // Clearing the right-button mark lets OnMouseLeave reset the hover again once the menu
            // is closed.
            this.buttonClicked   = MouseButtons.None; //Reset the variable so that the mouse animation can be executed
            dataSelected.Number = number;

            dataSelected.SetChanged(e);
        }

        private void PenContextMenuCB(Object obj, EventArgs e)
        {
            ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
            byte number;

            if (menuItem.Checked)
            {
                number = 0;
                menuItem.Checked = false;
            }
            else
                number = byte.Parse(menuItem.Text);

            this.buttonClicked   = MouseButtons.None;
            dataSelected.Number = number;
            dataSelected.Mode = DataSelected.ENUM_UserMode.PEN;
            dataSelected.SetChanged(e);
        }

        private void PencilContextMenuCB(Object obj, EventArgs e)
        {
            ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
            byte number;
            number = byte.Parse(menuItem.Text);

            DataCell currentCell = dataGrid.GetDataCell(this.highlightedRow, this.highlightedCol);

            if (menuItem.Checked)
            {
                // Pencil items change the cell's candidates right away, unlike pen and trial,
                // which only set the selection for the next click.
                currentCell.RemoveCandidate(number);
                dataSelected.Number = 0;
                menuItem.Checked = false;
            }
            else
            {
                currentCell.Candidates.Add(number);
                dataSelected.Number = number;
            }

            this.buttonClicked   = MouseButtons.None;
            // The mouse has moved onto the menu, so the stored position is read again for drawing
            // afterwards.
            this.mousePos = PointToClient(Control.MousePosition);
            dataSelected.Mode = DataSelected.ENUM_UserMode.PENCIL;
            dataSelected.SetChanged(e);
        }

        private void TrialContextMenuCB(Object obj, EventArgs e)
        {
            ToolStripMenuItem menuItem = obj as ToolStripMenuItem;
            byte number;

            if (menuItem.Checked)
            {
                number = 0;
                menuItem.Checked = false;
            }
            else
                number = byte.Parse(menuItem.Text);

            this.buttonClicked   = MouseButtons.None;
            dataSelected.Number = number;
            dataSelected.Mode = DataSelected.ENUM_UserMode.TRIAL;
            dataSelected.SetChanged(e);
        }

        private void FindHighlightedCell()
        {
            this.mousePos = PointToClient(Control.MousePosition);

            //Go through the grid to find which cell we are currently over
            for (int i = 0; i < 8; i++)
            {
                if (this.mousePos.Y >= gridNormalPts[2 * i].Y && this.mousePos.Y < gridNormalPts[2 * (i + 1)].Y)
                {
                    this.highlightedRowTmp = i;
                    break;
                }
                else if (this.mousePos.Y >= this.gridNormalPts[16].Y)
                {
                    this.highlightedRowTmp = 8;
                    break;
                }
            }

            for (int i = 0; i < 8; i++)
            {
                // Column lines follow at even points 18 to 34, so column i starts at point 2 * (i
                // + 9).
                if (this.mousePos.X >= this.gridNormalPts[2 * (i + N2)].X && this.mousePos.X < this.gridNormalPts[2 * (i + 1 + N2)].X)
                {
                    this.highlightedColTmp = i;
                    break;
                }
                else if (this.mousePos.X >= this.gridNormalPts[2 * (8 + N2)].X)
                {
                    this.highlightedColTmp = 8;
                    break;
                }
            }
        }

        //Could have been more precise with a general and standard way to draw an animation
        //With possibility to modify/recuperate some of the effects that I did, but well I don't have the time ;)
        private void HighlightCell()
        {
            this.drawGrid = true;

            for (int i = 0; i < 10; i++)
            {
                if (this.abortAnimate)
                    return;

                // Opacity goes from 0 to 160 in 10 steps, e.g. step 9 gives 160 * 9 / 9 = 160, so
                // the highlight never reaches full opacity.
                opacity = Constants.Constants.OPACITY_MAX * i / 9;
                this.mouseOverGrid = true;
                this.highlightedRow = this.highlightedRowTmp;
                this.highlightedCol = this.highlightedColTmp;

                // Once the control has a window, the paint is queued on the UI thread without
                // waiting for it, so a Join there does not wait on this thread in turn.
                if (this.InvokeRequired)
                    this.BeginInvoke(new MethodInvoker(this.Refresh));
                else
                    this.Refresh();

                Thread.Sleep(this.animationSpeed);
            }
        }

        private void AdjustCellFont(Graphics g)
        {
            ((Cell)cell[0, 0]).AdjustFontSize(g);
        }
    }
}
