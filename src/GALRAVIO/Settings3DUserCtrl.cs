/*
 * A WinForms panel that edits a Settings3D object and forwards each change to a Grid3D. The
 * constructor builds the controls, creates the settings and subscribes Update to their ThrowEvent,
 * so each notification re-syncs the controls through UpdateGALRAVIO. Each click or value handler
 * writes one setting and then calls grid. SetGrid3D must therefore be called before the user
 * touches any control, because grid holds null until then. The slice index selectors are limited
 * to the range 1 to 9.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Data;
using GALRAVIO3D;
using Mogre;
using Utils;

namespace GALRAVIO
{
    public class Settings3DUserCtrl : UserControl
    {
        #region Attributes

        private System.ComponentModel.IContainer components;
        private GroupBox settings3DGBox;
        private TableLayoutPanel tableLayoutPanel;
        private Button reset3DPosButton;
        private GroupBox viewGBox;
        private RadioButton frontViewRButton;
        private RadioButton topViewRButton;
        private RadioButton sideViewRButton;
        private GroupBox displayGBox;
        private CheckBox xSliceCBox;
        private CheckBox ySliceCBox;
        private CheckBox allSlicesCBox;
        private NumericUpDown xSliceUpDown;
        private NumericUpDown ySliceUpDown;
        private NumericUpDown zSLiceUpDown;
        private CheckBox zSliceCBox;

        public static readonly int WIDTH = 200;

        /// <summary>
        /// Set only by SetGrid3D. Every handler uses it after updating settings.
        /// </summary>
        private Grid3D grid;
        /// <summary>
        /// Created once per control and shared with the grid, so both sides read the same view and
        /// slice state.
        /// </summary>
        private Settings3D settings;

        #endregion

        #region Methods

        /// <summary>
        /// Construit l'objet et initialise les composants de l'interface
        /// utilisateur.
        /// </summary>
        public Settings3DUserCtrl()
        {
            // Must run before UpdateGALRAVIO, which reads the controls it creates.
            InitializeComponent();

            settings = new Settings3D();
            // Subscribing here makes settings changes made anywhere, not only from this panel,
            // refresh the controls.
            settings.ThrowEvent += Update;

            UpdateGALRAVIO();
        }

        /// <summary>
        /// Releases the designer container only on explicit disposal, then lets the base class free
        /// the window resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Méthode appelée après l'initialisation du jeu. Elle renvoie
        /// la référence à la grille 3D à utiliser pour le jeu.
        /// (permet de changer la grille une fois le jeu crée)
        /// </summary>
        /// <param name="grid"> Grille 3D à utiliser pour le jeu. </param>
        public void SetGrid3D(Grid3D grid)
        {
            this.grid = grid;
            // Passes the panel's own settings instance rather than a copy, so the grid sees later
            // edits without being re-given them.
            this.grid.SetSettings(settings);
        }

        /// <summary>
        /// Méthode appelée à chaque notification d'un changement des réglages 3D.
        /// </summary>
        /// <param name="observable"> Observable.</param>
        /// <param name="arg"> Paramètre du changement (inutilisé ici). </param>
        public void Update(Observable observable, Object arg)
        {
            UpdateGALRAVIO();
        }

        /// <summary>
        /// Met à jour l'affichage des composants.
        /// </summary>
        private void UpdateGALRAVIO()
        {
            // Rétablit l'état des composants d'après l'état
            // courant des réglages.

            frontViewRButton.Checked = settings.View == Settings3D.ENUM_View.X;
            sideViewRButton.Checked = settings.View == Settings3D.ENUM_View.Y;
            topViewRButton.Checked = settings.View == Settings3D.ENUM_View.Z;

            allSlicesCBox.Checked = settings.AllSlicesDisplay;

            // The three slice boxes are all enabled when none of them is checked. Otherwise they
            // are disabled exactly when the whole cube is shown. For example, with X checked and
            // "all" checked, all three are disabled. With none checked, they stay enabled even if
            // "all" is checked. Their own Checked state is not restored from settings here.
            if (!xSliceCBox.Checked && !ySliceCBox.Checked && !zSliceCBox.Checked)
            {
                xSliceCBox.Enabled = true;
                ySliceCBox.Enabled = true;
                zSliceCBox.Enabled = true;
            }
            else
            {
                xSliceCBox.Enabled = !allSlicesCBox.Checked;
                ySliceCBox.Enabled = !allSlicesCBox.Checked;
                zSliceCBox.Enabled = !allSlicesCBox.Checked;
            }

        }

        private void reset3DPosButtonCB(object sender, EventArgs e)
        {
            // FREE matches none of the three comparisons in UpdateGALRAVIO, so any refresh leaves
            // every view radio button unchecked.
            settings.View = Settings3D.ENUM_View.FREE;

            grid.ResetPosition();
        }

        private void frontViewRButtonCB(object sender, EventArgs e)
        {
            settings.View = Settings3D.ENUM_View.X;

            grid.SetXView();
        }

        private void sideViewRButtonCB(object sender, EventArgs e)
        {
            settings.View = Settings3D.ENUM_View.Y;

            grid.SetYView();
        }

        private void topViewRButtonCB(object sender, EventArgs e)
        {
            settings.View = Settings3D.ENUM_View.Z;

            grid.SetZView();
        }

        private void allSlicesCBoxCB(object sender, EventArgs e)
        {
            settings.AllSlicesDisplay = allSlicesCBox.Checked;
            // The grid decides visibility from settings, so the flag is stored before asking it to
            // recompute.
            grid.UpdateVisibleCells();
        }

        private void xSliceCBoxCB(object sender, EventArgs e) 
        {
            settings.XSliceDisplay = xSliceCBox.Checked;
            grid.UpdateVisibleCells();
        }

        private void ySliceCBoxCB(object sender, EventArgs e)
        {
            settings.YSliceDisplay = ySliceCBox.Checked;
            grid.UpdateVisibleCells();
        }

        private void zSliceCBoxCB(object sender, EventArgs e)
        {
            settings.ZSliceDisplay = zSliceCBox.Checked;
            grid.UpdateVisibleCells();
        }

        private void xSliceUpDownCB(object sender, EventArgs e)
        {
            // The cast to int drops no digits, because the control steps by whole numbers between
            // 1 and 9.
            NumericUpDown nud = (NumericUpDown)sender;
            settings.XSliceIndex = (int)nud.Value;
            grid.UpdateVisibleCells();
        }

        private void ySliceUpDownCB(object sender, EventArgs e)
        {
            NumericUpDown nud = (NumericUpDown)sender;
            settings.YSliceIndex = (int)nud.Value;
            grid.UpdateVisibleCells();
        }

        private void zSliceUpDownCB(object sender, EventArgs e)
        {
            NumericUpDown nud = (NumericUpDown)sender;
            settings.ZSliceIndex = (int)nud.Value;
            grid.UpdateVisibleCells();
        }

        #endregion

        #region Auto-generate code [ Ne pas modifier /!\ ]
        /// <summary>
        /// The checkboxes and radio buttons are wired to Click rather than CheckedChanged, so the
        /// Checked assignments in UpdateGALRAVIO do not re-enter the handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.settings3DGBox = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.viewGBox = new System.Windows.Forms.GroupBox();
            this.topViewRButton = new System.Windows.Forms.RadioButton();
            this.sideViewRButton = new System.Windows.Forms.RadioButton();
            this.frontViewRButton = new System.Windows.Forms.RadioButton();
            this.reset3DPosButton = new System.Windows.Forms.Button();
            this.displayGBox = new System.Windows.Forms.GroupBox();
            this.zSLiceUpDown = new System.Windows.Forms.NumericUpDown();
            this.ySliceUpDown = new System.Windows.Forms.NumericUpDown();
            this.xSliceUpDown = new System.Windows.Forms.NumericUpDown();
            this.zSliceCBox = new System.Windows.Forms.CheckBox();
            this.ySliceCBox = new System.Windows.Forms.CheckBox();
            this.xSliceCBox = new System.Windows.Forms.CheckBox();
            this.allSlicesCBox = new System.Windows.Forms.CheckBox();
            this.settings3DGBox.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.viewGBox.SuspendLayout();
            this.displayGBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zSLiceUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ySliceUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xSliceUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // settings3DGBox
            // 
            this.settings3DGBox.Controls.Add(this.tableLayoutPanel);
            this.settings3DGBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.settings3DGBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.settings3DGBox.Location = new System.Drawing.Point(0, 0);
            this.settings3DGBox.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.settings3DGBox.Name = "settings3DGBox";
            this.settings3DGBox.Size = new System.Drawing.Size(184, 612);
            this.settings3DGBox.TabIndex = 0;
            this.settings3DGBox.TabStop = false;
            this.settings3DGBox.Text = "Réglages 3D";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.viewGBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.displayGBox, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(178, 593);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // viewGBox
            // 
            this.viewGBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.viewGBox.Controls.Add(this.topViewRButton);
            this.viewGBox.Controls.Add(this.sideViewRButton);
            this.viewGBox.Controls.Add(this.frontViewRButton);
            this.viewGBox.Controls.Add(this.reset3DPosButton);
            this.viewGBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewGBox.Location = new System.Drawing.Point(3, 10);
            this.viewGBox.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.viewGBox.Name = "viewGBox";
            this.viewGBox.Size = new System.Drawing.Size(172, 160);
            this.viewGBox.TabIndex = 1;
            this.viewGBox.TabStop = false;
            this.viewGBox.Text = "Point de vue";
            // 
            // topViewRButton
            // 
            this.topViewRButton.AutoSize = true;
            this.topViewRButton.Location = new System.Drawing.Point(6, 124);
            this.topViewRButton.Name = "topViewRButton";
            this.topViewRButton.Size = new System.Drawing.Size(111, 17);
            this.topViewRButton.TabIndex = 1;
            this.topViewRButton.TabStop = true;
            this.topViewRButton.Text = "Vue de dessus (Z)";
            this.topViewRButton.UseVisualStyleBackColor = true;
            this.topViewRButton.Click += new System.EventHandler(this.topViewRButtonCB);
            // 
            // sideViewRButton
            // 
            this.sideViewRButton.AutoSize = true;
            this.sideViewRButton.Location = new System.Drawing.Point(6, 101);
            this.sideViewRButton.Name = "sideViewRButton";
            this.sideViewRButton.Size = new System.Drawing.Size(99, 17);
            this.sideViewRButton.TabIndex = 1;
            this.sideViewRButton.TabStop = true;
            this.sideViewRButton.Text = "Vue de côté (Y)";
            this.sideViewRButton.UseVisualStyleBackColor = true;
            this.sideViewRButton.Click += new System.EventHandler(this.sideViewRButtonCB);
            // 
            // frontViewRButton
            // 
            this.frontViewRButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.frontViewRButton.AutoSize = true;
            this.frontViewRButton.Location = new System.Drawing.Point(6, 78);
            this.frontViewRButton.Name = "frontViewRButton";
            this.frontViewRButton.Size = new System.Drawing.Size(99, 17);
            this.frontViewRButton.TabIndex = 1;
            this.frontViewRButton.TabStop = true;
            this.frontViewRButton.Text = "Vue de face (X)";
            this.frontViewRButton.UseVisualStyleBackColor = true;
            this.frontViewRButton.Click += new System.EventHandler(this.frontViewRButtonCB);
            // 
            // reset3DPosButton
            // 
            this.reset3DPosButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.reset3DPosButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reset3DPosButton.Location = new System.Drawing.Point(7, 32);
            this.reset3DPosButton.Name = "reset3DPosButton";
            this.reset3DPosButton.Size = new System.Drawing.Size(158, 23);
            this.reset3DPosButton.TabIndex = 0;
            this.reset3DPosButton.Text = "Position initiale";
            this.reset3DPosButton.UseVisualStyleBackColor = true;
            this.reset3DPosButton.Click += new System.EventHandler(this.reset3DPosButtonCB);
            // 
            // displayGBox
            // 
            this.displayGBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.displayGBox.Controls.Add(this.zSLiceUpDown);
            this.displayGBox.Controls.Add(this.ySliceUpDown);
            this.displayGBox.Controls.Add(this.xSliceUpDown);
            this.displayGBox.Controls.Add(this.zSliceCBox);
            this.displayGBox.Controls.Add(this.ySliceCBox);
            this.displayGBox.Controls.Add(this.allSlicesCBox);
            this.displayGBox.Controls.Add(this.xSliceCBox);
            this.displayGBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.displayGBox.Location = new System.Drawing.Point(3, 183);
            this.displayGBox.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.displayGBox.Name = "displayGBox";
            this.displayGBox.Size = new System.Drawing.Size(172, 141);
            this.displayGBox.TabIndex = 2;
            this.displayGBox.TabStop = false;
            this.displayGBox.Text = "Affichage";
            // 
            // zSLiceUpDown
            // 
            this.zSLiceUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.zSLiceUpDown.Location = new System.Drawing.Point(102, 99);
            this.zSLiceUpDown.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.zSLiceUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.zSLiceUpDown.Name = "zSLiceUpDown";
            this.zSLiceUpDown.Size = new System.Drawing.Size(63, 20);
            this.zSLiceUpDown.TabIndex = 2;
            this.zSLiceUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.zSLiceUpDown.ValueChanged += new System.EventHandler(this.zSliceUpDownCB);
            // 
            // ySliceUpDown
            // 
            this.ySliceUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ySliceUpDown.Location = new System.Drawing.Point(102, 76);
            this.ySliceUpDown.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.ySliceUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ySliceUpDown.Name = "ySliceUpDown";
            this.ySliceUpDown.Size = new System.Drawing.Size(63, 20);
            this.ySliceUpDown.TabIndex = 2;
            this.ySliceUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ySliceUpDown.ValueChanged += new System.EventHandler(this.ySliceUpDownCB);
            // 
            // xSliceUpDown
            // 
            this.xSliceUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xSliceUpDown.Location = new System.Drawing.Point(102, 53);
            this.xSliceUpDown.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this.xSliceUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.xSliceUpDown.Name = "xSliceUpDown";
            this.xSliceUpDown.Size = new System.Drawing.Size(63, 20);
            this.xSliceUpDown.TabIndex = 2;
            this.xSliceUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.xSliceUpDown.ValueChanged += new System.EventHandler(this.xSliceUpDownCB);
            // 
            // zSliceCBox
            // 
            this.zSliceCBox.AutoSize = true;
            this.zSliceCBox.Location = new System.Drawing.Point(6, 99);
            this.zSliceCBox.Name = "zSliceCBox";
            this.zSliceCBox.Size = new System.Drawing.Size(89, 17);
            this.zSliceCBox.TabIndex = 1;
            this.zSliceCBox.Text = "Tranche Z n°";
            this.zSliceCBox.UseVisualStyleBackColor = true;
            this.zSliceCBox.Click += new System.EventHandler(this.zSliceCBoxCB);
            // 
            // ySliceCBox
            // 
            this.ySliceCBox.AutoSize = true;
            this.ySliceCBox.Location = new System.Drawing.Point(6, 76);
            this.ySliceCBox.Name = "ySliceCBox";
            this.ySliceCBox.Size = new System.Drawing.Size(89, 17);
            this.ySliceCBox.TabIndex = 1;
            this.ySliceCBox.Text = "Tranche Y n°";
            this.ySliceCBox.UseVisualStyleBackColor = true;
            this.ySliceCBox.Click += new System.EventHandler(this.ySliceCBoxCB);
            // 
            // xSliceCBox
            // 
            this.xSliceCBox.AutoSize = true;
            this.xSliceCBox.Location = new System.Drawing.Point(6, 53);
            this.xSliceCBox.Name = "xSliceCBox";
            this.xSliceCBox.Size = new System.Drawing.Size(89, 17);
            this.xSliceCBox.TabIndex = 1;
            this.xSliceCBox.Text = "Tranche X n°";
            this.xSliceCBox.UseVisualStyleBackColor = true;
            this.xSliceCBox.Click += new System.EventHandler(this.xSliceCBoxCB);
            // 
            // allSlicesCBox
            // 
            this.allSlicesCBox.AutoSize = true;
            this.allSlicesCBox.Location = new System.Drawing.Point(6, 30);
            this.allSlicesCBox.Name = "allSlicesCBox";
            this.allSlicesCBox.Size = new System.Drawing.Size(86, 17);
            this.allSlicesCBox.TabIndex = 1;
            this.allSlicesCBox.Text = "Tout le cube";
            this.allSlicesCBox.UseVisualStyleBackColor = true;
            this.allSlicesCBox.Click += new System.EventHandler(this.allSlicesCBoxCB);
            // 
            // Settings3DUserCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.settings3DGBox);
            this.Name = "Settings3DUserCtrl";
            this.Size = new System.Drawing.Size(184, 612);
            this.settings3DGBox.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.viewGBox.ResumeLayout(false);
            this.viewGBox.PerformLayout();
            this.displayGBox.ResumeLayout(false);
            this.displayGBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zSLiceUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ySliceUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xSliceUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
