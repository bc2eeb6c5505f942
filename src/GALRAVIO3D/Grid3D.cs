/*
 * Hosts a Mogre render window inside a WinForms panel that shows the 3D sudoku cube, and routes
 * mouse input to it. Call SetSettings, then Initialize, before rendering or handling input,
 * because Initialize builds the root, camera, scene node and cube that the other methods use.
 * Frames are drawn on demand after each change, not in a loop. A left drag rotates the cube node
 * and marks the view as free. A click picks the cell under the cursor into dataClicked, which the
 * context menu callbacks then write to through the shared DataSelected.
 */
namespace GALRAVIO3D
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using Mogre;
    using Utils;
    using GALRAVIO;
    using Data;

    public class Grid3D : Panel, IGrid
    {
        /// <summary>
        /// Degrees of rotation per pixel of mouse travel. For example, a 10 px drag turns the cube
        /// 4 degrees, about 0.0698 rad.
        /// </summary>
        private const float ROTATE = 0.4f;
        #region Attribut
        private Boolean disposed = false;
        /// <summary>
        /// Gates RenderOneFrame and OnPaint only. The zoom, view and reset methods call
        /// root.RenderOneFrame directly and bypass it.
        /// </summary>
        private bool visible;
        /// <summary>
        /// Screen coordinates taken from Cursor.Position, used as the reference point for the next
        /// drag delta.
        /// </summary>
        private Point lastPosition;
        private Root root;
        private SceneManager sceneManager;
        private Camera camera;
        private Viewport viewport;
        private RenderWindow window;
        private IntPtr parentHWnd;
        private SceneNode sceneNode;
        private DataGrid3D dataGrid3D;
        private Cube3D cube3D;
        /// <summary>
        /// Set by a left press and cleared on release. While it is set, mouse moves rotate the
        /// cube.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Set by any move while the button is down. OnMouseClick checks it so a click that ends a
        /// drag does not place a digit, then clears it.
        /// </summary>
        private bool mouseDragged;
        private Settings3D settings;
        /// <summary>
        /// The cell hit by the last click. The context menu callbacks act on it, and they do
        /// nothing when it is null.
        /// </summary>
        private DataCell dataClicked;
        private DataSelected dataSelected;
        private ContextMenuStrip contextMenu;
        /// <summary>
        /// Each of the four arrays holds nine items, with digit i stored at index i-1.
        /// </summary>
        private ToolStripMenuItem[] creationContextMenuList;
        private EventHandler creationContextMenuEH;
        private ToolStripMenuItem penContextMenu;
        private ToolStripMenuItem[] penContextMenuList;
        private EventHandler penContextMenuEH;
        private ToolStripMenuItem pencilContextMenu;
        private ToolStripMenuItem[] pencilContextMenuList;
        private EventHandler pencilContextMenuEH;
        private ToolStripMenuItem trialContextMenu;
        private ToolStripMenuItem[] trialContextMenuList;
        private EventHandler trialContextMenuEH;
        #endregion

        #region Constructeur
        public Grid3D(DataGrid3D dataGrid3D, DataSelected dataSelected)
            : base()
        {
            // Assignation des données
            this.dataGrid3D = dataGrid3D;
            this.dataSelected = dataSelected;

            // Configuration de la grille
            this.BackColor = Color.Black;
            this.visible = false;
            mouseDown = false;
            mouseDragged = false;

            // A single menu is reused. Its items are cleared and refilled on every right click,
            // depending on the grid state.
            contextMenu = new ContextMenuStrip();
            creationContextMenuList = new ToolStripMenuItem[9];
            creationContextMenuEH = new EventHandler(CreationContextMenuCB);

            penContextMenu = new ToolStripMenuItem("Stylo");
            penContextMenuList = new ToolStripMenuItem[9];
            penContextMenuEH = new EventHandler(PenContextMenuCB);

            pencilContextMenu = new ToolStripMenuItem("Crayon");
            pencilContextMenuList = new ToolStripMenuItem[9];
            pencilContextMenuEH = new EventHandler(PencilContextMenuCB);

            trialContextMenu = new ToolStripMenuItem("Hypothèse");
            trialContextMenuList = new ToolStripMenuItem[9];
            trialContextMenuEH = new EventHandler(TrialContextMenuCB);

            // Each item's text is its digit, and the callbacks read the digit back with
            // byte.Parse.
            for (int i = 1; i <= 9; ++i)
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

            // Only the pen, pencil and trial lists become submenus. The creation items are added
            // straight to the menu in OnMouseClick.
            penContextMenu.DropDownItems.AddRange(penContextMenuList);
            pencilContextMenu.DropDownItems.AddRange(pencilContextMenuList);
            trialContextMenu.DropDownItems.AddRange(trialContextMenuList);
        }
        #endregion

        #region Méthodes
        /// <summary>
        /// Must be set before the first drag, because OnMouseMove writes settings.View. Initialize
        /// also passes it to the cube through UpdateVisibleCells.
        /// </summary>
        public void SetSettings(Settings3D settings)
        {
            this.settings = settings;
        }

        /// <summary>
        /// Reads this.Handle so the panel has a native window for Ogre to render into.
        /// Resources.cfg is loaded by relative path.
        /// </summary>
        public void Initialize()
        {
            // Configuration de la scène 3D
            parentHWnd = this.Handle;

            root = new Root();
            // Load resource paths from config file
            ConfigFile cf = new ConfigFile();
            // Keys and values may be separated by tab, colon or equals sign. The true argument
            // trims whitespace.
            cf.Load("Resources.cfg", "\t:=", true);

            // Go through all sections & settings in the file
            ConfigFile.SectionIterator seci = cf.GetSectionIterator();
            
            String secName, typeName, archName;
            // Each config section becomes a resource group. In each entry the key is the location
            // type and the value is the archive path.
            while (seci.MoveNext())
            {
                secName = seci.CurrentKey;

                ConfigFile.SettingsMultiMap settings = seci.Current;
                foreach(KeyValuePair<string,string> pair in settings)
                {
                    typeName = pair.Key;
                    archName = pair.Value;
                    ResourceGroupManager.Singleton.AddResourceLocation(archName, typeName, secName);
                }
            }

            bool found = false;

            // Tries each available renderer in turn as the current one and stops at Direct3D9. If
            // none matches, the exception below aborts initialisation.
            foreach (RenderSystem r in root.GetAvailableRenderers())
            {
                root.RenderSystem = r;

                string rname = root.RenderSystem.Name;
                if (rname == "Direct3D9 Rendering Subsystem")
                {
                    found = true;
                    break;
                }
            }

            if(!found)
                throw new CustomException("Aucun système de rendu 3D disponible sur ce système.\nIl s'agit probablement d'un problème de drivers");

            // These options apply to the chosen Direct3D9 subsystem. Full screen is off because
            // the output is embedded in this panel.
            root.RenderSystem.SetConfigOption("Anti aliasing", "Level 4");
            root.RenderSystem.SetConfigOption("Floating-point mode", "Fastest");
            root.RenderSystem.SetConfigOption("Full Screen", "No");
            root.RenderSystem.SetConfigOption("Video Mode", "640 x 480 @ 32-bit colour");

            // The false argument stops Ogre creating its own window; the window is created next on
            // the panel's handle.
            root.Initialise(false, "Grille Sudoku 3D"); 

            NameValuePairList miscParams = new NameValuePairList();
            // externalWindowHandle makes Ogre draw into this panel. The window is sized from the
            // panel's current Width and Height.
            miscParams["externalWindowHandle"] = parentHWnd.ToString();
            miscParams["left"] = "0";
            miscParams["top"] = "0";
            window = root.CreateRenderWindow("Sudoku 3D render window", (uint)Width, (uint)Height, false, miscParams);
            
            ResourceGroupManager.Singleton.InitialiseAllResourceGroups();
            
            sceneManager = root.CreateSceneManager(SceneType.ST_GENERIC, "SceneManager");
            // Full white ambient light lights the cube evenly without any light sources.
            sceneManager.AmbientLight = new ColourValue(1.0f, 1.0f, 1.0f);

            // create the camera
            camera = sceneManager.CreateCamera("MainCamera");
            // The camera sits 250 units out on +Z looking at the origin, where the cube node is
            // created.
            camera.Position = new Vector3(0.0f, 0.0f, 250.0f); 
            camera.LookAt(new Vector3(0.0f, 0.0f, 0.0f));
            camera.NearClipDistance = 5;

            viewport = window.AddViewport(camera); 
            viewport.BackgroundColour = new ColourValue(0.0f,0.0f,0.0f);

            // Recomputed in ResizeAll so the cube is not stretched when the panel's proportions
            // change.
            camera.AspectRatio = (float)viewport.ActualWidth / (float)viewport.ActualHeight;

            // create the node
            sceneNode = sceneManager.RootSceneNode.CreateChildSceneNode("CubeNode");

            // create your scene here :)       
            cube3D = new Cube3D("Cube", dataGrid3D, sceneManager, sceneNode);

            // Applies the visibility settings and renders the first frame.
            UpdateVisibleCells();
        }

        /// <summary>
        /// Dessine une image
        /// </summary>
        public void RenderOneFrame()
        {
            if(this.visible)
            {
                root.RenderOneFrame();
            }
        }

        /// <summary>
        /// Redimensionne la grille
        /// </summary>
        /// <param name="size"></param>
        public void ResizeAll(Size size)
        {
            // Before Initialize the window is null, so only the panel is resized.
            this.Size = size;
            
            if (window != null)
            {
                window.Resize((uint)Width, (uint)Height);
                // Keeps the projection matching the new viewport. For example, 800x400 gives an
                // aspect ratio of 2.0.
                camera.AspectRatio = (float)viewport.ActualWidth / (float)viewport.ActualHeight;                
                RenderOneFrame();
            }
        }

        public void SetVisible(bool visible)
        {
            this.visible = visible;            
        }

        ///<summary>
        /// Rafraichit la grille, recalcule son contenu
        /// </summary>
        public void RefreshGrid()
        {
            RefreshGrid(false);
        }

        ///<summary>
        /// Rafraichit la grille, recalcule son contenu
        /// <param name="forced">si vrai la grille sera rafraichit même si elle est masquée</param>
        /// </summary>
        
        public void RefreshGrid(bool forced)
        {
            // Updates the cube from the grid data, then renders if the panel is visible.
            cube3D.Update();
            RenderOneFrame();
        }

        public void UpdateZoom(float direction)
        {
            // Each step moves the node 20 units along Z. A positive direction moves it toward the
            // camera at +Z, and a negative one moves it away.
            int stepZoom = 20;
            sceneNode.Translate(0.0f, 0.0f, direction * stepZoom);
            root.RenderOneFrame();
        }

        public void ResetPosition()
        {
            // Restores the node's initial position and orientation, which undoes both zoom and
            // drag rotation.
            sceneNode.ResetToInitialState();
            root.RenderOneFrame();
        }

        /// <summary>
        /// The X view is the unrotated initial orientation.
        /// </summary>
        public void SetXView()
        {
            ResetPosition();
        }

        public void SetYView()
        {
            sceneNode.ResetToInitialState();          
            // Resets the node, then turns it -90 degrees about the world Y axis. SetOrientation
            // takes the quaternion components in w, x, y, z order.
            Quaternion rot = new Quaternion(new Radian(-Mogre.Math.PI/2f),
                                    new Vector3(0f,1f,0f));
            sceneNode.SetOrientation(rot.w, rot.x, rot.y, rot.z);
            root.RenderOneFrame();
        }

        public void SetZView()
        {
            sceneNode.ResetToInitialState();
            // Resets the node, then turns it +90 degrees about the X axis.
            Quaternion rot = new Quaternion(new Radian(Mogre.Math.PI/2f),
                                    new Vector3(1f,0f,0f));
            sceneNode.SetOrientation(rot.w, rot.x, rot.y, rot.z);
            root.RenderOneFrame();
        }

        /// <summary>
        /// Met à jour l'affichage des cellules (pin à l'affichage d'après les preferences
        /// </summary>
        public void UpdateVisibleCells()
        {
            cube3D.UpdateCellsVisibility(settings);
            root.RenderOneFrame();
        }

        /// <summary>
        /// Efface le contenu de la grille
        /// </summary>
        public void ClearCells()
        {
            dataGrid3D.EraseGrid();
            root.RenderOneFrame();
        }

        #endregion

        #region Events
        /// <summary>
        /// Surchargage de l'événement MouseClick pour faire un picking et modifier
        /// la donnée sélectionnée
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {                       
            // Normalises the click to 0..1 viewport coordinates, as GetCameraToViewportRay
            // expects. For example, x=320 on a 640 px wide panel gives 0.5.
            float posX = (float)e.X/(float)Width;
            float posY = (float)e.Y/(float)Height;
            Ray rayPicking = camera.GetCameraToViewportRay(posX, posY);
            RaySceneQuery raySceneQuery = sceneManager.CreateRayQuery(rayPicking);
            // With hits sorted nearest first, the loop takes the first visible entity, so hidden
            // cells are skipped and a click passes through them to the cells behind.
            raySceneQuery.SetSortByDistance(true);
            RaySceneQueryResult raySceneQueryResult = raySceneQuery.Execute();
            dataClicked = null;
            foreach (RaySceneQueryResultEntry entry in raySceneQueryResult)
            {
                Entity entity = entry.movable as Entity;
                if (entity != null && entity.Visible)
                {                                                 
                    // Each cell entity's name maps back to its Cell3D, whose Data is the cell
                    // model.
                    Cell3D cell3D = cube3D.GetCell3D(entity.Name);
                    dataClicked = cell3D.Data;
                    break;
                }
            }
            // Each click creates a new query, which is destroyed here after use.
            sceneManager.DestroyQuery(raySceneQuery);

            if (dataClicked != null)
            {
                
                // A left click that did not end a drag places the selected digit as SINGLE, but
                // only while the grid is in ENTER or CREATION state. In other states a left click
                // only picks the cell.
                if (e.Button == MouseButtons.Left && !this.mouseDragged)
                {
                    if (this.dataGrid3D.State == AbstractDataGrid.ENUM_State.ENTER || this.dataGrid3D.State == AbstractDataGrid.ENUM_State.CREATION)
                    {
                        dataClicked.Set(this.dataSelected.Number, DataCell.ENUM_State.SINGLE);
                        if (dataSelected.Active)
                        {
                            // Active is true here, so this clears it and notifies observers.
                            dataSelected.Active = !dataSelected.Active; 
                            dataSelected.SetChanged();
                        }
                        this.RefreshGrid();
                    }
                }
                if (e.Button == MouseButtons.Middle)
                {
                    // A middle click cycles PEN, PENCIL, TRIAL and back to PEN. ENTER is left
                    // unchanged.
                    if (dataSelected.Mode == DataSelected.ENUM_UserMode.PEN)
                        dataSelected.Mode = DataSelected.ENUM_UserMode.PENCIL;
                    else if (dataSelected.Mode == DataSelected.ENUM_UserMode.PENCIL)
                        dataSelected.Mode = DataSelected.ENUM_UserMode.TRIAL;
                    else if (dataSelected.Mode == DataSelected.ENUM_UserMode.TRIAL)
                        dataSelected.Mode = DataSelected.ENUM_UserMode.PEN;
                }
                if (e.Button == MouseButtons.Right)
                {
                    // The menu is rebuilt from scratch on each right click.
                    contextMenu.Items.Clear();

                    if (this.dataGrid3D.State == AbstractDataGrid.ENUM_State.ENTER || this.dataGrid3D.State == AbstractDataGrid.ENUM_State.CREATION)
                    {
                        // Ticks the digit currently held by the cell, so choosing it again clears
                        // the cell in CreationContextMenuCB.
                        for (byte j = 1; j <= 9; ++j)
                            creationContextMenuList[j - 1].Checked = (dataClicked.Value == j);

                        contextMenu.Items.AddRange(creationContextMenuList);
                    }
                    else
                    {
                        for (byte j = 1; j <= 9; ++j)
                        {
                            // Ticks only the submenu matching the cell's state, so the callbacks
                            // can treat a checked item as a request to remove that digit. The
                            // combined SINGLE|USER state leaves the checks untouched.
                            switch (dataClicked.State)
                            {
                                case DataCell.ENUM_State.SINGLE | DataCell.ENUM_State.USER:
                                    break;

                                case DataCell.ENUM_State.USER:
                                    penContextMenuList[j - 1].Checked = (dataClicked.Value == j);
                                    pencilContextMenuList[j - 1].Checked = false;
                                    trialContextMenuList[j - 1].Checked = false;
                                    break;

                                case DataCell.ENUM_State.CANDIDATE:
                                    penContextMenuList[j - 1].Checked = false;
                                    // Several candidates can be ticked at once.
                                    pencilContextMenuList[j-1].Checked = dataClicked.Candidates.Contains(j);
                                    trialContextMenuList[j - 1].Checked = false;
                                    break;

                                case DataCell.ENUM_State.SINGLE:
                                case DataCell.ENUM_State.FREE:
                                    penContextMenuList[j - 1].Checked = false;
                                    pencilContextMenuList[j - 1].Checked = false;
                                    trialContextMenuList[j - 1].Checked = false;
                                    break;

                                case DataCell.ENUM_State.TRIAL:
                                    penContextMenuList[j - 1].Checked = false;
                                    pencilContextMenuList[j - 1].Checked = false;
                                    trialContextMenuList[j - 1].Checked = (dataClicked.Value == j);
                                    break;
                            }
                        }

                        contextMenu.Items.AddRange(new ToolStripMenuItem[] { penContextMenu, pencilContextMenu, trialContextMenu });
                    }
                    // MousePosition is in screen coordinates, so it is converted to panel
                    // coordinates for Show.
                    contextMenu.Show(this, this.PointToClient(Control.MousePosition));
                }
            }
            // Cleared for every click, whether or not a cell was hit.
            this.mouseDragged = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Uses screen coordinates, like OnMouseMove, so both drag deltas share one
                // reference frame.
                lastPosition = Cursor.Position;
                this.mouseDown = true;
            }
        }
    
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if(this.mouseDown)
            {
                mouseDragged = true;

                float yaw_x, pitch_y, radians_yaw, radians_pitch;
                Point lastPosition = Cursor.Position;
                
                // Horizontal travel becomes yaw and vertical travel becomes pitch.
                yaw_x = lastPosition.X - this.lastPosition.X;
                pitch_y = Cursor.Position.Y - this.lastPosition.Y;
                radians_yaw = yaw_x*ROTATE*Mogre.Math.PI/180f;
                radians_pitch = pitch_y * ROTATE * Mogre.Math.PI / 180f; 
    
                // Rotating in world space keeps both rotations about axes fixed relative to the
                // camera, whatever the cube's current orientation.
                sceneNode.Pitch(new Radian(radians_pitch), Node.TransformSpace.TS_WORLD);
                sceneNode.Yaw(new Radian(radians_yaw), Node.TransformSpace.TS_WORLD);
                
                // Moves the reference point forward so each move applies only its incremental
                // delta.
                this.lastPosition = Cursor.Position;

                root.RenderOneFrame(); 
                // Any drag rotation puts the view setting to FREE and notifies observers.
                this.settings.View = Settings3D.ENUM_View.FREE;
                this.settings.SetChanged();
            }       
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.mouseDown = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The panel base paint runs first. Ogre then redraws only while the panel is visible.
            if (this.visible)
            {
                root.RenderOneFrame();
            }
        }

        /// <summary>
        /// Choosing a checked digit clears the cell by writing 0, and any other item writes its
        /// digit. The state comes from the current mode. For example, in ENTER mode, re-choosing
        /// the ticked 4 writes 0 with SINGLE|ERASE.
        /// </summary>
        private void CreationContextMenuCB(Object obj, EventArgs e)
        {
            ToolStripMenuItem sender = obj as ToolStripMenuItem;
            byte number;
            if (sender.Checked)
            {
                number = 0;
                sender.Checked = false;
            }
            else
            {
                number = byte.Parse(sender.Text);
            }

            if (dataClicked != null)
            {
                dataSelected.Number = number;
                dataClicked.Set(number, dataSelected.State);
                dataSelected.SetChanged();
                RefreshGrid();
            }
        }

        /// <summary>
        /// Works like the creation callback but forces PEN mode first. The written state is
        /// therefore USER for a digit and ERASE for 0.
        /// </summary>
        private void PenContextMenuCB(Object obj, EventArgs e)
        {
            ToolStripMenuItem sender = obj as ToolStripMenuItem;
            byte number;
            if (sender.Checked)
            {
                number = 0;
                sender.Checked = false;
            }
            else
            {
                number = byte.Parse(sender.Text);
            }

            if (dataClicked != null)
            {
                dataSelected.Number = number;
                dataSelected.Mode = DataSelected.ENUM_UserMode.PEN;
                dataClicked.Set(number, dataSelected.State);
                dataSelected.SetChanged();
                 RefreshGrid();
            }
        }

        /// <summary>
        /// The digit is always the item's own digit. State is read before Number is updated, so it
        /// reflects the previously selected digit: CANDIDATE, or ERASE if that digit was 0.
        /// </summary>
        private void PencilContextMenuCB(Object obj, EventArgs e)
        {
            ToolStripMenuItem sender = obj as ToolStripMenuItem;
            byte number = byte.Parse(sender.Text);

            if (dataClicked != null)
            {                
                dataSelected.Mode = DataSelected.ENUM_UserMode.PENCIL;
                dataClicked.Set(number, dataSelected.State);

                // A checked item removes the candidate and resets the selection to 0. Otherwise
                // the digit is added to the candidate list and selected.
                if (sender.Checked)
                {
                    dataClicked.RemoveCandidate(number);
                    dataSelected.Number = 0;
                    sender.Checked = false;
                }
                else
                {
                    dataClicked.Candidates.Add(number);
                    dataSelected.Number = number;
                }
                dataSelected.SetChanged();
                RefreshGrid();
            }
        }

        /// <summary>
        /// Uses the same toggle as the pen callback, in TRIAL mode. State is read before Number is
        /// updated, so a new digit writes TRIAL unless the previous selection was 0.
        /// </summary>
        private void TrialContextMenuCB(Object obj, EventArgs e)
        {
            ToolStripMenuItem sender = obj as ToolStripMenuItem;
            byte number;
            if (sender.Checked)
            {
                number = 0;
                sender.Checked = false;
            }
            else
            {
                number = byte.Parse(sender.Text);
            }

            if (dataClicked != null)
            {
                dataSelected.Mode =DataSelected.ENUM_UserMode.TRIAL;
                dataClicked.Set(number, dataSelected.State);
                dataSelected.Number = number;
                dataSelected.SetChanged();
                RefreshGrid();
            }
        }

        #region Dispose
        /// <summary>
        /// Runs once. The cube is disposed before the root because its scene objects come from the
        /// scene manager that the root created.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(!this.disposed)
            {
                 this.disposed = true;
                 if (disposing)
                 {                    
                     if (cube3D != null)
                         cube3D.Dispose();
                     if(root != null)
                         root.Dispose();
                 }
                base.Dispose(disposing);
            }
        }
        #endregion
        #endregion
    }
}
