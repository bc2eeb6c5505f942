/*
 * Runs the main window of a sudoku program: it builds the grid model, solver, history, generator,
 * printer and dialogs, lays out menus, toolbar and tabs, and turns each menu or toolbar click into
 * a change of the shared grid. The grid, the history and the solver report changes through Update.
 * Solver messages go to the bottom hint tab, and everything else goes to UpdateGALRAVIO, which
 * enables menu items by grid state and then copies those states onto toolbar buttons by name.
 * Handlers mostly set dataGrid2D.State and restart the history. The constructor must create the
 * model objects before InitializeComponent, and must build the controls before
 * CustomInitializeComponent and Initialize use them.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Utils;
using Resolution;
using Data;
using Generation;
using GALRAVIO3D;
using Printing;

#endregion

namespace GALRAVIO
{
	/// <summary>
	/// Classe représentant la fenêtre principale de l'application
	/// </summary>
	public class MainForm : Form
	{
		#region Private and protected members
		
		/// <summary>
		/// The one grid model the whole form reads and writes; the solver, the view, the printer
		/// and the undo history are all built over this same instance.
		/// </summary>
		private DataGrid2D dataGrid2D;			// la grille de sudoku courante
		
		private DataLoad dataLoad;				// représente un chargeur
		private DataSave dataSave;				// représente un sauveur
		
		private Solver2D solver2D;				// le solveur pour la grille 2D

		private Generator generator;	// génère une nouvelle grille		

		/// <summary>
		/// Undo/redo snapshots of the grid, taken from a shared instance by GetInstance; handlers
		/// that start a new game clear it and add the current grid as its only level.
		/// </summary>
		private HistoLevels<DataGrid2D> histoLevels2D;
		
		/// <summary>
		/// Starts in 2D and is changed only by Set2DMode and Set3DMode; zoom, mouse wheel, save,
		/// rate and full solution all branch on it.
		/// </summary>
		private AbstractDataGrid.ENUM_Mode mode = AbstractDataGrid.ENUM_Mode.DIM_2;
											   
		#endregion
		
		/// <summary>
		/// Nettoyer les ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer's component container is disposed only when disposing is true, that is,
			// from an explicit Dispose rather than from finalization.
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			// The base Form releases its own controls and handle in both cases.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Méthode nécessaire au support du Concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.buttonGenerateGrid = new System.Windows.Forms.ToolStripButton();
			this.buttonLoadGame = new System.Windows.Forms.ToolStripButton();
			this.buttonSaveGame = new System.Windows.Forms.ToolStripButton();
			this.buttonPlay = new System.Windows.Forms.ToolStripButton();
			this.buttonReplay = new System.Windows.Forms.ToolStripButton();
			this.buttonEraseGrid = new System.Windows.Forms.ToolStripButton();
			this.buttonPrint = new System.Windows.Forms.ToolStripButton();
			this.toolBarSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonGrid2D = new System.Windows.Forms.ToolStripButton();
			this.buttonGrid3D = new System.Windows.Forms.ToolStripButton();
			this.toolBarSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonUndo = new System.Windows.Forms.ToolStripButton();
			this.buttonRedo = new System.Windows.Forms.ToolStripButton();
			this.toolBarSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonZoomIn = new System.Windows.Forms.ToolStripButton();
			this.buttonZoomOut = new System.Windows.Forms.ToolStripButton();
			this.toolBarSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonRate = new System.Windows.Forms.ToolStripButton();
			this.toolBarSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.buttonSoluceFull = new System.Windows.Forms.ToolStripButton();
			this.buttonSoluceStep = new System.Windows.Forms.ToolStripButton();
			this.buttonSoluceHint = new System.Windows.Forms.ToolStripButton();
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileNewGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileGenerateGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileLoadGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSaveGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileLoadGame = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileSaveGame = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFilePlay = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileReplay = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFileEraseGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFilePageSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFilePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.menuFilePrint = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.menuFileQuit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEditRedo = new System.Windows.Forms.ToolStripMenuItem();
			this.menuMode = new System.Windows.Forms.ToolStripMenuItem();
			this.menuModeGrid2D = new System.Windows.Forms.ToolStripMenuItem();
			this.menuModeGrid3D = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGrid = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGridAutoFillCand = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGridEraseCand = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGridCheck = new System.Windows.Forms.ToolStripMenuItem();
			this.menuGridRate = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDisplay = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDisplayZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.menuDisplayZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSoluce = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSoluceFull = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSoluceStep = new System.Windows.Forms.ToolStripMenuItem();
			this.menuSoluceHint = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.topPanel = new System.Windows.Forms.Panel();
			this.splitContainerH = new System.Windows.Forms.SplitContainer();
			this.splitContainerV = new System.Windows.Forms.SplitContainer();
			this.tabCenterPanel = new System.Windows.Forms.TabControl();
			this.tabGrid = new System.Windows.Forms.TabPage();
			this.tabHelp = new System.Windows.Forms.TabPage();
			this.tabSoluceFull = new System.Windows.Forms.TabPage();
			this.settings3DUserCtrl = new GALRAVIO.Settings3DUserCtrl();
			this.tabBottomPanel = new System.Windows.Forms.TabControl();
			this.tabInfos = new System.Windows.Forms.TabPage();
			this.infosBottomPanel = new GALRAVIO.InfosBottomPanel();
			this.tabHintSolution = new System.Windows.Forms.TabPage();
			this.solutionHintBottomPanel = new GALRAVIO.SolutionHintBottomPanel();
			this.toolStrip.SuspendLayout();
			this.menuStrip.SuspendLayout();
			this.splitContainerH.Panel1.SuspendLayout();
			this.splitContainerH.Panel2.SuspendLayout();
			this.splitContainerH.SuspendLayout();
			this.splitContainerV.Panel1.SuspendLayout();
			this.splitContainerV.Panel2.SuspendLayout();
			this.splitContainerV.SuspendLayout();
			this.tabCenterPanel.SuspendLayout();
			this.tabBottomPanel.SuspendLayout();
			this.tabInfos.SuspendLayout();
			this.tabHintSolution.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonGenerateGrid,
            this.buttonLoadGame,
            this.buttonSaveGame,
            this.buttonPlay,
            this.buttonReplay,
            this.buttonEraseGrid,
            this.buttonPrint,
            this.toolBarSeparator1,
            this.buttonGrid2D,
            this.buttonGrid3D,
            this.toolBarSeparator2,
            this.buttonUndo,
            this.buttonRedo,
            this.toolBarSeparator3,
            this.buttonZoomIn,
            this.buttonZoomOut,
            this.toolBarSeparator4,
            this.buttonRate,
            this.toolBarSeparator5,
            this.buttonSoluceFull,
            this.buttonSoluceStep,
            this.buttonSoluceHint});
			this.toolStrip.Location = new System.Drawing.Point(0, 24);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(795, 35);
			this.toolStrip.TabIndex = 0;
			this.toolStrip.Text = "toolStrip";
			// 
			// buttonGenerateGrid
			// 
			this.buttonGenerateGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonGenerateGrid.Image = global::Sudoku3D.Properties.Resources.generate;
			this.buttonGenerateGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonGenerateGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonGenerateGrid.Name = "buttonGenerateGrid";
			this.buttonGenerateGrid.Padding = new System.Windows.Forms.Padding(2);
			this.buttonGenerateGrid.Size = new System.Drawing.Size(32, 32);
			this.buttonGenerateGrid.Text = "Générer une grille";
			this.buttonGenerateGrid.Click += new System.EventHandler(this.MenuFileGenerateGridCB);
			// 
			// buttonLoadGame
			// 
			this.buttonLoadGame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonLoadGame.Image = global::Sudoku3D.Properties.Resources.open;
			this.buttonLoadGame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonLoadGame.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonLoadGame.Name = "buttonLoadGame";
			this.buttonLoadGame.Padding = new System.Windows.Forms.Padding(2);
			this.buttonLoadGame.Size = new System.Drawing.Size(32, 32);
			this.buttonLoadGame.Text = "Charger une partie";
			this.buttonLoadGame.Click += new System.EventHandler(this.MenuFileLoadGameCB);
			// 
			// buttonSaveGame
			// 
			this.buttonSaveGame.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonSaveGame.Image = global::Sudoku3D.Properties.Resources.save;
			this.buttonSaveGame.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonSaveGame.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonSaveGame.Name = "buttonSaveGame";
			this.buttonSaveGame.Padding = new System.Windows.Forms.Padding(2);
			this.buttonSaveGame.Size = new System.Drawing.Size(32, 32);
			this.buttonSaveGame.Text = "Sauvegarder la partie";
			this.buttonSaveGame.Click += new System.EventHandler(this.MenuFileSaveGameCB);
			// 
			// buttonPlay
			// 
			this.buttonPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonPlay.Image = global::Sudoku3D.Properties.Resources.play;
			this.buttonPlay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonPlay.Name = "buttonPlay";
			this.buttonPlay.Padding = new System.Windows.Forms.Padding(2);
			this.buttonPlay.Size = new System.Drawing.Size(32, 32);
			this.buttonPlay.Text = "Jouer";
			this.buttonPlay.Click += new System.EventHandler(this.MenuFilePlayCB);
			// 
			// buttonReplay
			// 
			this.buttonReplay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonReplay.Image = ((System.Drawing.Image)(resources.GetObject("buttonReplay.Image")));
			this.buttonReplay.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonReplay.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonReplay.Name = "buttonReplay";
			this.buttonReplay.Padding = new System.Windows.Forms.Padding(2);
			this.buttonReplay.Size = new System.Drawing.Size(32, 32);
			this.buttonReplay.Text = "Rejouer";
			this.buttonReplay.Click += new System.EventHandler(this.MenuFileReplayCB);
			// 
			// buttonEraseGrid
			// 
			this.buttonEraseGrid.AutoSize = false;
			this.buttonEraseGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonEraseGrid.Image = global::Sudoku3D.Properties.Resources.erase;
			this.buttonEraseGrid.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonEraseGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonEraseGrid.Name = "buttonEraseGrid";
			this.buttonEraseGrid.Padding = new System.Windows.Forms.Padding(2);
			this.buttonEraseGrid.Size = new System.Drawing.Size(32, 32);
			this.buttonEraseGrid.Text = "Effacer la grille";
			this.buttonEraseGrid.Click += new System.EventHandler(this.MenuFileEraseGridCB);
			// 
			// buttonPrint
			// 
			this.buttonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonPrint.Image = global::Sudoku3D.Properties.Resources.print;
			this.buttonPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonPrint.Name = "buttonPrint";
			this.buttonPrint.Padding = new System.Windows.Forms.Padding(2);
			this.buttonPrint.Size = new System.Drawing.Size(32, 32);
			this.buttonPrint.Text = "Imprimer";
			this.buttonPrint.Click += new System.EventHandler(this.MenuFilePrintCB);
			// 
			// toolBarSeparator1
			// 
			this.toolBarSeparator1.Name = "toolBarSeparator1";
			this.toolBarSeparator1.Size = new System.Drawing.Size(6, 35);
			// 
			// buttonGrid2D
			// 
			this.buttonGrid2D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonGrid2D.Image = global::Sudoku3D.Properties.Resources.mode2D;
			this.buttonGrid2D.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonGrid2D.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonGrid2D.Name = "buttonGrid2D";
			this.buttonGrid2D.Padding = new System.Windows.Forms.Padding(2);
			this.buttonGrid2D.Size = new System.Drawing.Size(32, 32);
			this.buttonGrid2D.Text = "Sudoku classique 2D";
			this.buttonGrid2D.Click += new System.EventHandler(this.MenuModeGrid2DCB);
			// 
			// buttonGrid3D
			// 
			this.buttonGrid3D.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonGrid3D.Enabled = false;
			this.buttonGrid3D.Image = global::Sudoku3D.Properties.Resources.mode3D;
			this.buttonGrid3D.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonGrid3D.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonGrid3D.Name = "buttonGrid3D";
			this.buttonGrid3D.Padding = new System.Windows.Forms.Padding(2);
			this.buttonGrid3D.Size = new System.Drawing.Size(32, 32);
			this.buttonGrid3D.Text = "Sudoku 3D";
			this.buttonGrid3D.Click += new System.EventHandler(this.MenuModeGrid3DCB);
			// 
			// toolBarSeparator2
			// 
			this.toolBarSeparator2.Name = "toolBarSeparator2";
			this.toolBarSeparator2.Size = new System.Drawing.Size(6, 35);
			// 
			// buttonUndo
			// 
			this.buttonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonUndo.Image = global::Sudoku3D.Properties.Resources.undo;
			this.buttonUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonUndo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonUndo.Name = "buttonUndo";
			this.buttonUndo.Padding = new System.Windows.Forms.Padding(2);
			this.buttonUndo.Size = new System.Drawing.Size(32, 32);
			this.buttonUndo.Text = "Annuler";
			this.buttonUndo.Click += new System.EventHandler(this.MenuEditUndoCB);
			// 
			// buttonRedo
			// 
			this.buttonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonRedo.Image = global::Sudoku3D.Properties.Resources.redo;
			this.buttonRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonRedo.Name = "buttonRedo";
			this.buttonRedo.Padding = new System.Windows.Forms.Padding(2);
			this.buttonRedo.Size = new System.Drawing.Size(32, 32);
			this.buttonRedo.Text = "Rétablir";
			this.buttonRedo.Click += new System.EventHandler(this.MenuEditRedoCB);
			// 
			// toolBarSeparator3
			// 
			this.toolBarSeparator3.Name = "toolBarSeparator3";
			this.toolBarSeparator3.Size = new System.Drawing.Size(6, 35);
			// 
			// buttonZoomIn
			// 
			this.buttonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonZoomIn.Image = global::Sudoku3D.Properties.Resources.zoom_in;
			this.buttonZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonZoomIn.Name = "buttonZoomIn";
			this.buttonZoomIn.Padding = new System.Windows.Forms.Padding(2);
			this.buttonZoomIn.Size = new System.Drawing.Size(32, 32);
			this.buttonZoomIn.Text = "Agrandir la grille";
			this.buttonZoomIn.Click += new System.EventHandler(this.MenuDisplayZoomInCB);
			// 
			// buttonZoomOut
			// 
			this.buttonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonZoomOut.Image = global::Sudoku3D.Properties.Resources.zoom_out;
			this.buttonZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonZoomOut.Name = "buttonZoomOut";
			this.buttonZoomOut.Padding = new System.Windows.Forms.Padding(2);
			this.buttonZoomOut.Size = new System.Drawing.Size(32, 32);
			this.buttonZoomOut.Text = "Réduire la grille";
			this.buttonZoomOut.Click += new System.EventHandler(this.MenuDisplayZoomOutCB);
			// 
			// toolBarSeparator4
			// 
			this.toolBarSeparator4.Name = "toolBarSeparator4";
			this.toolBarSeparator4.Size = new System.Drawing.Size(6, 35);
			// 
			// buttonRate
			// 
			this.buttonRate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonRate.Image = global::Sudoku3D.Properties.Resources.rate;
			this.buttonRate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonRate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonRate.Name = "buttonRate";
			this.buttonRate.Padding = new System.Windows.Forms.Padding(2);
			this.buttonRate.Size = new System.Drawing.Size(32, 32);
			this.buttonRate.Text = "Calculer le niveau de difficulté";
			this.buttonRate.Click += new System.EventHandler(this.MenuGridRateCB);
			// 
			// toolBarSeparator5
			// 
			this.toolBarSeparator5.Name = "toolBarSeparator5";
			this.toolBarSeparator5.Size = new System.Drawing.Size(6, 35);
			// 
			// buttonSoluceFull
			// 
			this.buttonSoluceFull.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonSoluceFull.Image = global::Sudoku3D.Properties.Resources.soluce_full;
			this.buttonSoluceFull.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonSoluceFull.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonSoluceFull.Name = "buttonSoluceFull";
			this.buttonSoluceFull.Padding = new System.Windows.Forms.Padding(2);
			this.buttonSoluceFull.Size = new System.Drawing.Size(32, 32);
			this.buttonSoluceFull.Text = "Résoudre";
			this.buttonSoluceFull.Click += new System.EventHandler(this.MenuSoluceFullCB);
			// 
			// buttonSoluceStep
			// 
			this.buttonSoluceStep.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonSoluceStep.Image = global::Sudoku3D.Properties.Resources.soluce_step;
			this.buttonSoluceStep.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonSoluceStep.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonSoluceStep.Name = "buttonSoluceStep";
			this.buttonSoluceStep.Padding = new System.Windows.Forms.Padding(2);
			this.buttonSoluceStep.Size = new System.Drawing.Size(32, 32);
			this.buttonSoluceStep.Text = "Solution pas à pas";
			this.buttonSoluceStep.Click += new System.EventHandler(this.MenuSoluceStepCB);
			// 
			// buttonSoluceHint
			// 
			this.buttonSoluceHint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.buttonSoluceHint.Image = global::Sudoku3D.Properties.Resources.soluce_hint;
			this.buttonSoluceHint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.buttonSoluceHint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonSoluceHint.Name = "buttonSoluceHint";
			this.buttonSoluceHint.Padding = new System.Windows.Forms.Padding(2);
			this.buttonSoluceHint.Size = new System.Drawing.Size(32, 32);
			this.buttonSoluceHint.Text = "Astuce";
			this.buttonSoluceHint.Click += new System.EventHandler(this.MenuSoluceHintCB);
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile,
            this.menuEdit,
            this.menuMode,
            this.menuGrid,
            this.menuDisplay,
            this.menuSoluce,
            this.menuHelp});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(795, 24);
			this.menuStrip.TabIndex = 1;
			this.menuStrip.Text = "menuStrip1";
			// 
			// menuFile
			// 
			this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileNewGrid,
            this.menuFileGenerateGrid,
            this.menuSeparator1,
            this.menuFileLoadGrid,
            this.menuFileSaveGrid,
            this.menuSeparator2,
            this.menuFileLoadGame,
            this.menuFileSaveGame,
            this.menuSeparator3,
            this.menuFilePlay,
            this.menuFileReplay,
            this.menuFileEraseGrid,
            this.menuSeparator4,
            this.menuFilePageSetup,
            this.menuFilePrintPreview,
            this.menuFilePrint,
            this.menuSeparator5,
            this.menuFileQuit});
			this.menuFile.Name = "menuFile";
			this.menuFile.Size = new System.Drawing.Size(54, 20);
			this.menuFile.Text = "Fichier";
			// 
			// menuFileNewGrid
			// 
			this.menuFileNewGrid.Name = "menuFileNewGrid";
			this.menuFileNewGrid.Size = new System.Drawing.Size(214, 22);
			this.menuFileNewGrid.Text = "Saisir une nouvelle grille...";
			this.menuFileNewGrid.Click += new System.EventHandler(this.MenuFileNewGridCB);
			// 
			// menuFileGenerateGrid
			// 
			this.menuFileGenerateGrid.Image = global::Sudoku3D.Properties.Resources.generate;
			this.menuFileGenerateGrid.Name = "menuFileGenerateGrid";
			this.menuFileGenerateGrid.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.menuFileGenerateGrid.Size = new System.Drawing.Size(214, 22);
			this.menuFileGenerateGrid.Text = "Générer une grille...";
			this.menuFileGenerateGrid.Click += new System.EventHandler(this.MenuFileGenerateGridCB);
			// 
			// menuSeparator1
			// 
			this.menuSeparator1.Name = "menuSeparator1";
			this.menuSeparator1.Size = new System.Drawing.Size(211, 6);
			// 
			// menuFileLoadGrid
			// 
			this.menuFileLoadGrid.Name = "menuFileLoadGrid";
			this.menuFileLoadGrid.Size = new System.Drawing.Size(214, 22);
			this.menuFileLoadGrid.Text = "Charger une grille...";
			this.menuFileLoadGrid.Click += new System.EventHandler(this.MenuFileLoadGridCB);
			// 
			// menuFileSaveGrid
			// 
			this.menuFileSaveGrid.Name = "menuFileSaveGrid";
			this.menuFileSaveGrid.Size = new System.Drawing.Size(214, 22);
			this.menuFileSaveGrid.Text = "Sauvegarder la grille...";
			this.menuFileSaveGrid.Click += new System.EventHandler(this.MenuFileSaveGridCB);
			// 
			// menuSeparator2
			// 
			this.menuSeparator2.Name = "menuSeparator2";
			this.menuSeparator2.Size = new System.Drawing.Size(211, 6);
			// 
			// menuFileLoadGame
			// 
			this.menuFileLoadGame.Image = global::Sudoku3D.Properties.Resources.open;
			this.menuFileLoadGame.Name = "menuFileLoadGame";
			this.menuFileLoadGame.Size = new System.Drawing.Size(214, 22);
			this.menuFileLoadGame.Text = "Charger une partie...";
			this.menuFileLoadGame.Click += new System.EventHandler(this.MenuFileLoadGameCB);
			// 
			// menuFileSaveGame
			// 
			this.menuFileSaveGame.Image = global::Sudoku3D.Properties.Resources.save;
			this.menuFileSaveGame.Name = "menuFileSaveGame";
			this.menuFileSaveGame.Size = new System.Drawing.Size(214, 22);
			this.menuFileSaveGame.Text = "Sauvegarder la partie...";
			this.menuFileSaveGame.Click += new System.EventHandler(this.MenuFileSaveGameCB);
			// 
			// menuSeparator3
			// 
			this.menuSeparator3.Name = "menuSeparator3";
			this.menuSeparator3.Size = new System.Drawing.Size(211, 6);
			// 
			// menuFilePlay
			// 
			this.menuFilePlay.Image = global::Sudoku3D.Properties.Resources.play;
			this.menuFilePlay.Name = "menuFilePlay";
			this.menuFilePlay.Size = new System.Drawing.Size(214, 22);
			this.menuFilePlay.Text = "Jouer";
			this.menuFilePlay.Click += new System.EventHandler(this.MenuFilePlayCB);
			// 
			// menuFileReplay
			// 
			this.menuFileReplay.Image = ((System.Drawing.Image)(resources.GetObject("menuFileReplay.Image")));
			this.menuFileReplay.Name = "menuFileReplay";
			this.menuFileReplay.Size = new System.Drawing.Size(214, 22);
			this.menuFileReplay.Text = "Rejouer";
			this.menuFileReplay.Click += new System.EventHandler(this.MenuFileReplayCB);
			// 
			// menuFileEraseGrid
			// 
			this.menuFileEraseGrid.Image = global::Sudoku3D.Properties.Resources.erase;
			this.menuFileEraseGrid.Name = "menuFileEraseGrid";
			this.menuFileEraseGrid.Size = new System.Drawing.Size(214, 22);
			this.menuFileEraseGrid.Text = "Effacer la grille";
			this.menuFileEraseGrid.Click += new System.EventHandler(this.MenuFileEraseGridCB);
			// 
			// menuSeparator4
			// 
			this.menuSeparator4.Name = "menuSeparator4";
			this.menuSeparator4.Size = new System.Drawing.Size(211, 6);
			// 
			// menuFilePageSetup
			// 
			this.menuFilePageSetup.Name = "menuFilePageSetup";
			this.menuFilePageSetup.Size = new System.Drawing.Size(214, 22);
			this.menuFilePageSetup.Text = "Mise en page...";
			this.menuFilePageSetup.Click += new System.EventHandler(this.MenuFilePageSetupCB);
			// 
			// menuFilePrintPreview
			// 
			this.menuFilePrintPreview.Name = "menuFilePrintPreview";
			this.menuFilePrintPreview.Size = new System.Drawing.Size(214, 22);
			this.menuFilePrintPreview.Text = "Aperçu avant impression...";
			this.menuFilePrintPreview.Click += new System.EventHandler(this.MenuFilePrintPreviewCB);
			// 
			// menuFilePrint
			// 
			this.menuFilePrint.Image = global::Sudoku3D.Properties.Resources.print;
			this.menuFilePrint.Name = "menuFilePrint";
			this.menuFilePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.menuFilePrint.Size = new System.Drawing.Size(214, 22);
			this.menuFilePrint.Text = "Imprimer...";
			this.menuFilePrint.Click += new System.EventHandler(this.MenuFilePrintCB);
			// 
			// menuSeparator5
			// 
			this.menuSeparator5.Name = "menuSeparator5";
			this.menuSeparator5.Size = new System.Drawing.Size(211, 6);
			// 
			// menuFileQuit
			// 
			this.menuFileQuit.Name = "menuFileQuit";
			this.menuFileQuit.Size = new System.Drawing.Size(214, 22);
			this.menuFileQuit.Text = "Quitter";
			this.menuFileQuit.Click += new System.EventHandler(this.MenuFileQuitCB);
			// 
			// menuEdit
			// 
			this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuEditUndo,
            this.menuEditRedo});
			this.menuEdit.Name = "menuEdit";
			this.menuEdit.Size = new System.Drawing.Size(56, 20);
			this.menuEdit.Text = "Edition";
			// 
			// menuEditUndo
			// 
			this.menuEditUndo.Image = global::Sudoku3D.Properties.Resources.undo;
			this.menuEditUndo.Name = "menuEditUndo";
			this.menuEditUndo.Size = new System.Drawing.Size(116, 22);
			this.menuEditUndo.Text = "Annuler";
			this.menuEditUndo.Click += new System.EventHandler(this.MenuEditUndoCB);
			// 
			// menuEditRedo
			// 
			this.menuEditRedo.Image = global::Sudoku3D.Properties.Resources.redo;
			this.menuEditRedo.Name = "menuEditRedo";
			this.menuEditRedo.Size = new System.Drawing.Size(116, 22);
			this.menuEditRedo.Text = "Rétablir";
			this.menuEditRedo.Click += new System.EventHandler(this.MenuEditRedoCB);
			// 
			// menuMode
			// 
			this.menuMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuModeGrid2D,
            this.menuModeGrid3D});
			this.menuMode.Name = "menuMode";
			this.menuMode.Size = new System.Drawing.Size(50, 20);
			this.menuMode.Text = "Mode";
			// 
			// menuModeGrid2D
			// 
			this.menuModeGrid2D.Image = global::Sudoku3D.Properties.Resources.mode2D;
			this.menuModeGrid2D.Name = "menuModeGrid2D";
			this.menuModeGrid2D.Size = new System.Drawing.Size(182, 22);
			this.menuModeGrid2D.Text = "Sudoku classique 2D";
			this.menuModeGrid2D.Click += new System.EventHandler(this.MenuModeGrid2DCB);
			// 
			// menuModeGrid3D
			// 
			this.menuModeGrid3D.Enabled = false;
			this.menuModeGrid3D.Image = global::Sudoku3D.Properties.Resources.mode3D;
			this.menuModeGrid3D.Name = "menuModeGrid3D";
			this.menuModeGrid3D.Size = new System.Drawing.Size(182, 22);
			this.menuModeGrid3D.Text = "Sudoku 3D";
			this.menuModeGrid3D.Click += new System.EventHandler(this.MenuModeGrid3DCB);
			// 
			// menuGrid
			// 
			this.menuGrid.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuGridAutoFillCand,
            this.menuGridEraseCand,
            this.menuGridCheck,
            this.menuGridRate});
			this.menuGrid.Name = "menuGrid";
			this.menuGrid.Size = new System.Drawing.Size(46, 20);
			this.menuGrid.Text = "Grille";
			// 
			// menuGridAutoFillCand
			// 
			this.menuGridAutoFillCand.Name = "menuGridAutoFillCand";
			this.menuGridAutoFillCand.Size = new System.Drawing.Size(286, 22);
			this.menuGridAutoFillCand.Text = "Remplissage auto. des valeurs au crayon";
			this.menuGridAutoFillCand.Click += new System.EventHandler(this.MenuGridAutoFillCandCB);
			// 
			// menuGridEraseCand
			// 
			this.menuGridEraseCand.Name = "menuGridEraseCand";
			this.menuGridEraseCand.Size = new System.Drawing.Size(286, 22);
			this.menuGridEraseCand.Text = "Effacer toutes les valeurs au crayon";
			this.menuGridEraseCand.Click += new System.EventHandler(this.MenuGridEraseCandCB);
			// 
			// menuGridCheck
			// 
			this.menuGridCheck.Name = "menuGridCheck";
			this.menuGridCheck.Size = new System.Drawing.Size(286, 22);
			this.menuGridCheck.Text = "Vérifier la validité";
			this.menuGridCheck.Click += new System.EventHandler(this.MenuGridCheckCB);
			// 
			// menuGridRate
			// 
			this.menuGridRate.Image = global::Sudoku3D.Properties.Resources.rate;
			this.menuGridRate.Name = "menuGridRate";
			this.menuGridRate.Size = new System.Drawing.Size(286, 22);
			this.menuGridRate.Text = "Calculer le niveau de difficulté";
			this.menuGridRate.Click += new System.EventHandler(this.MenuGridRateCB);
			// 
			// menuDisplay
			// 
			this.menuDisplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuDisplayZoomIn,
            this.menuDisplayZoomOut});
			this.menuDisplay.Name = "menuDisplay";
			this.menuDisplay.Size = new System.Drawing.Size(70, 20);
			this.menuDisplay.Text = "Affichage";
			// 
			// menuDisplayZoomIn
			// 
			this.menuDisplayZoomIn.Image = global::Sudoku3D.Properties.Resources.zoom_in;
			this.menuDisplayZoomIn.Name = "menuDisplayZoomIn";
			this.menuDisplayZoomIn.Size = new System.Drawing.Size(161, 22);
			this.menuDisplayZoomIn.Text = "Agrandir la grille";
			this.menuDisplayZoomIn.Click += new System.EventHandler(this.MenuDisplayZoomInCB);
			// 
			// menuDisplayZoomOut
			// 
			this.menuDisplayZoomOut.Image = global::Sudoku3D.Properties.Resources.zoom_out;
			this.menuDisplayZoomOut.Name = "menuDisplayZoomOut";
			this.menuDisplayZoomOut.Size = new System.Drawing.Size(161, 22);
			this.menuDisplayZoomOut.Text = "Réduire la grille";
			this.menuDisplayZoomOut.Click += new System.EventHandler(this.MenuDisplayZoomOutCB);
			// 
			// menuSoluce
			// 
			this.menuSoluce.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSoluceFull,
            this.menuSoluceStep,
            this.menuSoluceHint});
			this.menuSoluce.Name = "menuSoluce";
			this.menuSoluce.Size = new System.Drawing.Size(63, 20);
			this.menuSoluce.Text = "Solution";
			// 
			// menuSoluceFull
			// 
			this.menuSoluceFull.Image = global::Sudoku3D.Properties.Resources.soluce_full;
			this.menuSoluceFull.Name = "menuSoluceFull";
			this.menuSoluceFull.ShortcutKeys = System.Windows.Forms.Keys.F6;
			this.menuSoluceFull.Size = new System.Drawing.Size(154, 22);
			this.menuSoluceFull.Text = "Complète...";
			this.menuSoluceFull.Click += new System.EventHandler(this.MenuSoluceFullCB);
			// 
			// menuSoluceStep
			// 
			this.menuSoluceStep.Image = global::Sudoku3D.Properties.Resources.soluce_step;
			this.menuSoluceStep.Name = "menuSoluceStep";
			this.menuSoluceStep.ShortcutKeys = System.Windows.Forms.Keys.F7;
			this.menuSoluceStep.Size = new System.Drawing.Size(154, 22);
			this.menuSoluceStep.Text = "Pas à pas";
			this.menuSoluceStep.Click += new System.EventHandler(this.MenuSoluceStepCB);
			// 
			// menuSoluceHint
			// 
			this.menuSoluceHint.Image = global::Sudoku3D.Properties.Resources.soluce_hint;
			this.menuSoluceHint.Name = "menuSoluceHint";
			this.menuSoluceHint.ShortcutKeys = System.Windows.Forms.Keys.F8;
			this.menuSoluceHint.Size = new System.Drawing.Size(154, 22);
			this.menuSoluceHint.Text = "Astuce";
			this.menuSoluceHint.Click += new System.EventHandler(this.MenuSoluceHintCB);
			// 
			// menuHelp
			// 
			this.menuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuHelpHelp,
            this.menuHelpAbout});
			this.menuHelp.Name = "menuHelp";
			this.menuHelp.Size = new System.Drawing.Size(43, 20);
			this.menuHelp.Text = "Aide";
			// 
			// menuHelpHelp
			// 
			this.menuHelpHelp.Name = "menuHelpHelp";
			this.menuHelpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.menuHelpHelp.Size = new System.Drawing.Size(217, 22);
			this.menuHelpHelp.Text = "Aide sur Sudoku 3D Pro";
			this.menuHelpHelp.Click += new System.EventHandler(this.MenuHelpHelpCB);
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Name = "menuHelpAbout";
			this.menuHelpAbout.Size = new System.Drawing.Size(217, 22);
			this.menuHelpAbout.Text = "A propos...";
			this.menuHelpAbout.Click += new System.EventHandler(this.MenuHelpAboutCB);
			// 
			// topPanel
			// 
			this.topPanel.BackColor = System.Drawing.SystemColors.Control;
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 59);
			this.topPanel.Margin = new System.Windows.Forms.Padding(0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(795, 36);
			this.topPanel.TabIndex = 2;
			// 
			// splitContainerH
			// 
			this.splitContainerH.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerH.Location = new System.Drawing.Point(0, 95);
			this.splitContainerH.Margin = new System.Windows.Forms.Padding(0);
			this.splitContainerH.Name = "splitContainerH";
			this.splitContainerH.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainerH.Panel1
			// 
			this.splitContainerH.Panel1.BackColor = System.Drawing.SystemColors.Control;
			this.splitContainerH.Panel1.Controls.Add(this.splitContainerV);
			// 
			// splitContainerH.Panel2
			// 
			this.splitContainerH.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.splitContainerH.Panel2.Controls.Add(this.tabBottomPanel);
			this.splitContainerH.Size = new System.Drawing.Size(795, 551);
			this.splitContainerH.SplitterDistance = 453;
			this.splitContainerH.TabIndex = 3;
			this.splitContainerH.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitterHMovedCB);
			// 
			// splitContainerV
			// 
			this.splitContainerV.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainerV.Location = new System.Drawing.Point(0, 0);
			this.splitContainerV.Margin = new System.Windows.Forms.Padding(2);
			this.splitContainerV.Name = "splitContainerV";
			// 
			// splitContainerV.Panel1
			// 
			this.splitContainerV.Panel1.Controls.Add(this.tabCenterPanel);
			// 
			// splitContainerV.Panel2
			// 
			this.splitContainerV.Panel2.Controls.Add(this.settings3DUserCtrl);
			this.splitContainerV.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
			this.splitContainerV.Size = new System.Drawing.Size(795, 453);
			this.splitContainerV.SplitterDistance = 619;
			this.splitContainerV.SplitterWidth = 3;
			this.splitContainerV.TabIndex = 0;
			this.splitContainerV.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitterVMovedCB);
			// 
			// tabCenterPanel
			// 
			this.tabCenterPanel.Controls.Add(this.tabGrid);
			this.tabCenterPanel.Controls.Add(this.tabHelp);
			this.tabCenterPanel.Controls.Add(this.tabSoluceFull);
			this.tabCenterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCenterPanel.Location = new System.Drawing.Point(0, 0);
			this.tabCenterPanel.Margin = new System.Windows.Forms.Padding(0);
			this.tabCenterPanel.Name = "tabCenterPanel";
			this.tabCenterPanel.SelectedIndex = 0;
			this.tabCenterPanel.Size = new System.Drawing.Size(619, 453);
			this.tabCenterPanel.TabIndex = 0;
			// 
			// tabGrid
			// 
			this.tabGrid.BackColor = System.Drawing.Color.LightSteelBlue;
			this.tabGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tabGrid.Location = new System.Drawing.Point(4, 22);
			this.tabGrid.Margin = new System.Windows.Forms.Padding(0);
			this.tabGrid.Name = "tabGrid";
			this.tabGrid.Size = new System.Drawing.Size(611, 427);
			this.tabGrid.TabIndex = 0;
			this.tabGrid.Text = "Grille";
			// 
			// tabHelp
			// 
			this.tabHelp.Location = new System.Drawing.Point(4, 22);
			this.tabHelp.Margin = new System.Windows.Forms.Padding(0);
			this.tabHelp.Name = "tabHelp";
			this.tabHelp.Size = new System.Drawing.Size(611, 427);
			this.tabHelp.TabIndex = 2;
			this.tabHelp.Text = "Aide";
			this.tabHelp.UseVisualStyleBackColor = true;
			// 
			// tabSoluceFull
			// 
			this.tabSoluceFull.BackColor = System.Drawing.Color.AliceBlue;
			this.tabSoluceFull.Location = new System.Drawing.Point(4, 22);
			this.tabSoluceFull.Margin = new System.Windows.Forms.Padding(0);
			this.tabSoluceFull.Name = "tabSoluceFull";
			this.tabSoluceFull.Size = new System.Drawing.Size(611, 427);
			this.tabSoluceFull.TabIndex = 1;
			this.tabSoluceFull.Text = "Solution complète";
			// 
			// settings3DUserCtrl
			// 
			this.settings3DUserCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.settings3DUserCtrl.Location = new System.Drawing.Point(0, 0);
			this.settings3DUserCtrl.Name = "settings3DUserCtrl";
			this.settings3DUserCtrl.Size = new System.Drawing.Size(169, 453);
			this.settings3DUserCtrl.TabIndex = 0;
			// 
			// tabBottomPanel
			// 
			this.tabBottomPanel.Controls.Add(this.tabInfos);
			this.tabBottomPanel.Controls.Add(this.tabHintSolution);
			this.tabBottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabBottomPanel.Location = new System.Drawing.Point(0, 0);
			this.tabBottomPanel.Margin = new System.Windows.Forms.Padding(0);
			this.tabBottomPanel.Name = "tabBottomPanel";
			this.tabBottomPanel.SelectedIndex = 0;
			this.tabBottomPanel.Size = new System.Drawing.Size(795, 94);
			this.tabBottomPanel.TabIndex = 0;
			// 
			// tabInfos
			// 
			this.tabInfos.BackColor = System.Drawing.Color.AliceBlue;
			this.tabInfos.Controls.Add(this.infosBottomPanel);
			this.tabInfos.Location = new System.Drawing.Point(4, 22);
			this.tabInfos.Margin = new System.Windows.Forms.Padding(0);
			this.tabInfos.Name = "tabInfos";
			this.tabInfos.Padding = new System.Windows.Forms.Padding(10);
			this.tabInfos.Size = new System.Drawing.Size(787, 68);
			this.tabInfos.TabIndex = 0;
			this.tabInfos.Text = "Infos";
			// 
			// infosBottomPanel
			// 
			this.infosBottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infosBottomPanel.Location = new System.Drawing.Point(10, 10);
			this.infosBottomPanel.Name = "infosBottomPanel";
			this.infosBottomPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.infosBottomPanel.Size = new System.Drawing.Size(767, 48);
			this.infosBottomPanel.TabIndex = 0;
			// 
			// tabHintSolution
			// 
			this.tabHintSolution.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.tabHintSolution.Controls.Add(this.solutionHintBottomPanel);
			this.tabHintSolution.Location = new System.Drawing.Point(4, 22);
			this.tabHintSolution.Margin = new System.Windows.Forms.Padding(0);
			this.tabHintSolution.Name = "tabHintSolution";
			this.tabHintSolution.Padding = new System.Windows.Forms.Padding(10);
			this.tabHintSolution.Size = new System.Drawing.Size(787, 68);
			this.tabHintSolution.TabIndex = 1;
			this.tabHintSolution.Text = "Solution pas à pas";
			// 
			// solutionHintBottomPanel
			// 
			this.solutionHintBottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.solutionHintBottomPanel.Location = new System.Drawing.Point(10, 10);
			this.solutionHintBottomPanel.Name = "solutionHintBottomPanel";
			this.solutionHintBottomPanel.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.solutionHintBottomPanel.Size = new System.Drawing.Size(767, 48);
			this.solutionHintBottomPanel.TabIndex = 0;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(795, 646);
			this.Controls.Add(this.splitContainerH);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Sudoku 3D Pro 1.1.1";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrameClosingCB);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.splitContainerH.Panel1.ResumeLayout(false);
			this.splitContainerH.Panel2.ResumeLayout(false);
			this.splitContainerH.ResumeLayout(false);
			this.splitContainerV.Panel1.ResumeLayout(false);
			this.splitContainerV.Panel2.ResumeLayout(false);
			this.splitContainerV.ResumeLayout(false);
			this.tabCenterPanel.ResumeLayout(false);
			this.tabBottomPanel.ResumeLayout(false);
			this.tabInfos.ResumeLayout(false);
			this.tabHintSolution.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		#endregion

		#region Private and protected attributes

		private System.ComponentModel.IContainer components;
		private ToolStrip toolStrip;
		private ToolStripButton buttonEraseGrid;
		private ToolStripSeparator toolBarSeparator1;
		private MenuStrip menuStrip;
		private ToolStripMenuItem menuFile;
		private Panel topPanel;
		private SplitContainer splitContainerH;
		private TabControl tabBottomPanel;
		private TabPage tabInfos;
		private TabPage tabHintSolution;
		private ToolStripMenuItem menuFileNewGrid;
		private ToolStripMenuItem menuFileGenerateGrid;
		private ToolStripSeparator menuSeparator1;
		private ToolStripMenuItem menuFileLoadGrid;
		private ToolStripMenuItem menuFileSaveGrid;
		private ToolStripSeparator menuSeparator2;
		private ToolStripMenuItem menuFileLoadGame;
		private ToolStripMenuItem menuFileSaveGame;
		private ToolStripSeparator menuSeparator3;
		private ToolStripMenuItem menuFilePlay;
		private ToolStripMenuItem menuFileReplay;
		private ToolStripMenuItem menuFileEraseGrid;
		private ToolStripSeparator menuSeparator4;
		private ToolStripMenuItem menuFilePageSetup;
		private ToolStripMenuItem menuFilePrintPreview;
		private ToolStripMenuItem menuFilePrint;
		private ToolStripSeparator menuSeparator5;
		private ToolStripMenuItem menuFileQuit;
		private ToolStripMenuItem menuEdit;
		private ToolStripMenuItem menuEditUndo;
		private ToolStripMenuItem menuEditRedo;
		private ToolStripMenuItem menuGrid;
		private ToolStripMenuItem menuGridAutoFillCand;
		private ToolStripMenuItem menuGridEraseCand;
		private ToolStripMenuItem menuGridCheck;
		private ToolStripMenuItem menuGridRate;
		private ToolStripMenuItem menuDisplay;
		private ToolStripMenuItem menuDisplayZoomIn;
		private ToolStripMenuItem menuDisplayZoomOut;
		private ToolStripMenuItem menuSoluce;
		private ToolStripMenuItem menuSoluceFull;
		private ToolStripMenuItem menuSoluceStep;
		private ToolStripMenuItem menuSoluceHint;
		private ToolStripMenuItem menuHelp;
		private ToolStripMenuItem menuHelpHelp;
		private ToolStripMenuItem menuHelpAbout;
		private ToolStripButton buttonGenerateGrid;
		private ToolStripButton buttonSaveGame;
		private ToolStripButton buttonLoadGame;
		private ToolStripButton buttonPlay;
		private ToolStripButton buttonReplay;
		private ToolStripButton buttonPrint;
		private ToolStripButton buttonUndo;
		private ToolStripButton buttonRedo;
		private ToolStripSeparator toolBarSeparator3;
		private ToolStripButton buttonRate;
		private ToolStripSeparator toolBarSeparator4;
		private ToolStripButton buttonZoomIn;
		private ToolStripButton buttonZoomOut;
		private ToolStripSeparator toolBarSeparator5;
		private ToolStripButton buttonSoluceFull;
		private ToolStripButton buttonSoluceStep;
		private ToolStripButton buttonSoluceHint;
		private TabControl tabCenterPanel;
		private TabPage tabGrid;
		private TabPage tabSoluceFull;
		private TabPage tabHelp;
		private InfosBottomPanel infosBottomPanel;
		private SolutionHintBottomPanel solutionHintBottomPanel;
		private ToolStripMenuItem menuMode;
		private ToolStripMenuItem menuModeGrid2D;
		private ToolStripMenuItem menuModeGrid3D;
		private ToolStripButton buttonGrid2D;
		private ToolStripButton buttonGrid3D;
		private ToolStripSeparator toolBarSeparator2;
		private SplitContainer splitContainerV;
		private Settings3DUserCtrl settings3DUserCtrl;
		/// <summary>
		/// Created in the constructor rather than in InitializeComponent, and added to tabGrid by
		/// Set2DMode.
		/// </summary>
		private Grid2D grid2D;
		private Grid3D grid3D;
		/// <summary>
		/// Grid toolbar placed in topPanel by CustomInitializeComponent; it receives selection
		/// changes and mouse-wheel input in 2D.
		/// </summary>
		private TopButtonsPanel topButtonsPanel;
		private OpenFileDialog openGridDialog;
		private SaveFileDialog saveGridDialog;
		private OpenFileDialog openGameDialog;
		private SaveFileDialog saveGameDialog;
		private Resolution.FullSoluceDialog fullSoluceDialog;
		private Generation.GenerationDialog generationDialog;
		private HelpDialog helpDialog;
		private AboutDialog aboutDialog;
		private PrinterJob printer;
		/// <summary>
		/// Tab caption restored each time the hint tab is added back; handlers set it to "Astuce"
		/// or "Solution pas à pas" before calling the solver.
		/// </summary>
		private string tabHintSolutionTitle;
		
		#endregion
		
		#region Constructor

		/// <summary>
		/// Constructeur avec initialisation des composants.
		/// </summary>
		public MainForm()
		{
			// One selection object is shared: grid2D writes to it, and topButtonsPanel listens to
			// it through its ThrowEvent.
			DataSelected dataSelected = new DataSelected();
			dataGrid2D = new DataGrid2D();
			// Grid changes come back through Update and then UpdateGALRAVIO, which drive menu
			// states and view resets.
			dataGrid2D.ThrowEvent += this.Update;
								
			// chargeur et sauveur de grille et de partie
			dataLoad = new DataLoad();
			// Both dataLoad and dataSave are kept for the form's lifetime, so after a failure the
			// handlers call CloseStreams on them.
			dataSave = new DataSave();
			
			// le solveur
			solver2D = new Solver2D(dataGrid2D);
			
			// la grille de jeu
			grid2D = new Grid2D(dataGrid2D, dataSelected, solver2D);

			// le générateur de grilles
			generator = new Generator();

			// gestion de l'historique des modifications du joueur
			histoLevels2D = HistoLevels<DataGrid2D>.GetInstance();
			// History changes reach Update and then UpdateGALRAVIO, which refreshes Undo and Redo.
			histoLevels2D.Observable.ThrowEvent += this.Update;
			
			// création des barres d'outils et de menus
			topButtonsPanel = new TopButtonsPanel(dataSelected, grid2D);
			// Subscribed after topButtonsPanel exists, because the handler is an instance method
			// of that panel.
			dataSelected.ThrowEvent += topButtonsPanel.Update;				
			
			// dialogues modaux
			
			// grille
			openGridDialog = new OpenFileDialog();
			// RestoreDirectory puts the process's current directory back after the dialog closes;
			// each dialog starts in its fixed grid or game folder.
			openGridDialog.Title = "Charger une grille";
			openGridDialog.InitialDirectory = Constants.Constants.GRID_DIR;
			openGridDialog.RestoreDirectory = true;
			openGridDialog.Filter = "Grilles (*.sud)|*.sud|Tous les fichiers (*.*)|*.*";
			
			// The save filter offers only *.sud, while the open filter above also allows any file.
			saveGridDialog = new SaveFileDialog();
			saveGridDialog.Title = "Sauvegarder la grille";
			saveGridDialog.InitialDirectory = Constants.Constants.GRID_DIR;
			saveGridDialog.RestoreDirectory = true;
			saveGridDialog.Filter = "Grilles (*.sud)|*.sud";
			
			// partie
			openGameDialog = new OpenFileDialog();
			// Game files use the .sav extension and a separate folder from grid files.
			openGameDialog.Title = "Charger une partie";
			openGameDialog.InitialDirectory = Constants.Constants.GAME_DIR;
			openGameDialog.RestoreDirectory = true;
			openGameDialog.Filter = "Parties (*.sav)|*.sav";
			
			// Same setup as the open-game dialog, so saved games land where loading looks first.
			saveGameDialog = new SaveFileDialog();
			saveGameDialog.Title = "Sauvegarder une partie";
			saveGameDialog.InitialDirectory = Constants.Constants.GAME_DIR;
			saveGameDialog.RestoreDirectory = true;
			saveGameDialog.Filter = "Parties (*.sav)|*.sav";
			
			// solution totale
			fullSoluceDialog = new Resolution.FullSoluceDialog(solver2D.SolvingKey);
			
			// génération de grilles
			generationDialog = new Generation.GenerationDialog(generator.Params);
			// The dialog raises Generate and the generator runs. MenuFileGenerateGridCB later
			// reads the result from generator.GeneratedGrid.
			generationDialog.Generate += generator.Generate;

			// aide
			helpDialog = new HelpDialog();
			// Help and About are created once and reused as modal dialogs.
			aboutDialog = new AboutDialog();
						
			// impression
			printer = new PrinterJob(dataGrid2D);
					
			// les composants ainsi que leurs listeners sont maintenant initialisés
			InitializeComponent();
			// Must follow InitializeComponent: it resizes, docks and removes controls that method
			// creates, then enters 2D mode.
			CustomInitializeComponent();
			
			// initialisation du jeu
			Initialize();
			
			// Records the initialized grid as the first history level, so IsFirst is true and Undo
			// starts disabled.
			histoLevels2D.AddLevel(dataGrid2D);
		}
		
		#endregion

		#region Other public methods

		/// <summary>
		/// Méthode appelée lorsqu'un Observable notifie son changement
		/// </summary>
		/// <param name="observable">L'Observable ayant envoyé la notification</param>
		/// <param name="arg">Un argument contenant divers informations en fonction du type d'Observable</param>
		public void Update(Observable observable, Object arg)
		{
			// Solver notifications carry hint or step text. A null argument clears the panel, an
			// empty string hides the tab, and any other text shows it.
			if (observable is Solver2D)
			{
				if (arg != null)
				{
					// The argument is turned to text with ToString, so any non-null object is
					// displayed as its string form.
					string text = arg.ToString();
			
		        	// astuce ou solution pas à pas
					solutionHintBottomPanel.DisplayText(text);
					// An empty text still reaches DisplayText above before the tab is hidden.
					if (text == "")
						SetTabHintSolutionVisible(false);
					else
						SetTabHintSolutionVisible(true);
				}
				else
				{
		        	// effacer la solution pas à pas
					solutionHintBottomPanel.ClearText();
					// Hiding here also removes the page from the tab control, so a later non-empty
					// text re-adds it with its saved title.
					SetTabHintSolutionVisible(false);
				}		
			}
			else
				UpdateGALRAVIO(arg);
		}
		
		/// <summary>
		/// Initialise la grille de jeu
		/// </summary>
		public void Initialize()
		{
			dataGrid2D.Initialize();
		}

		/// <summary>
		/// Méthode permettant de rendre visible ou non l'onglet indiquant la solution pas à pas
		/// </summary>
		public void SetTabHintSolutionVisible(bool visible)
		{
			// A page is hidden by removing it from the tab control and shown by adding it back,
			// and layout is suspended around the change.
			tabBottomPanel.SuspendLayout();
			
			if (visible)
			{
				// The check keeps the page from being added twice, and keeps an already visible
				// tab from being retitled or reselected.
				if (!tabBottomPanel.Controls.Contains(tabHintSolution))
				{
					// on remet le titre d'origine (astuce ou solution pas à pas)
					tabHintSolution.Text = tabHintSolutionTitle;
					// puis on ajoute l'onglet
					tabBottomPanel.Controls.Add(tabHintSolution);
					// que l'on sélectionne pour pouvoir l'afficher
					tabBottomPanel.SelectTab(tabHintSolution);
				}
			}
			else
			{
				// on efface simplement l'onglet
				tabBottomPanel.Controls.Remove(tabHintSolution);
			}
			
			tabBottomPanel.ResumeLayout(false);
	        // PerformLayout applies the pending layout once, after both the add and the remove
	        // cases.
	        tabBottomPanel.PerformLayout();			
		}
		
		/// <summary>
		/// Accesseur de la grille 3D
		/// </summary>
		public GALRAVIO3D.Grid3D GetGrid3D() { return grid3D; }
		
		#endregion
		
		#region Redefined Methods
		
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// Every window resize re-fits and re-centres the 2D grid in the grid tab.
			ResizeGrid();
		}

		/// <summary>
		/// Survol de la roulette de la souris
		/// </summary>
		protected override void OnMouseWheel (MouseEventArgs e)
		{
			// In 2D the wheel goes to the grid toolbar. In 3D, scrolling forward (Delta = 120)
			// gives Sign = 1, so UpdateZoom(-1) runs, the same call as Zoom Out.
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
				topButtonsPanel.MouseWheelChanged(e);
			else if (mode == AbstractDataGrid.ENUM_Mode.DIM_3)
				grid3D.UpdateZoom(-Math.Sign(e.Delta));
		}
					
		#endregion
				
		#region Private methods

		/// <summary>
		/// Initialisation personnalisée des composants de la page
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.SuspendLayout();
			topPanel.SuspendLayout();
			tabGrid.SuspendLayout();
			
			int dw = tabCenterPanel.Width - tabGrid.Width;
			int dh = tabCenterPanel.Height - tabGrid.Height;
			
			Size size = SystemInformation.PrimaryMonitorSize;
			int side = size.Height - 100;
		    this.Size = new System.Drawing.Size(side, side);
		    		    
			// ajout de la barre d'outils de la grille 2D
			topButtonsPanel.Dock = DockStyle.Fill;
			topPanel.Controls.Add(topButtonsPanel);	
			
			// la solution partielle
			solver2D.ThrowEvent += this.Update;
			tabHintSolutionTitle = "Solution pas à pas";
			
			SetTabHintSolutionVisible(false);
			
			tabGrid.ResumeLayout(false);
			topPanel.ResumeLayout(false);
			
			tabCenterPanel.Controls.Remove(tabSoluceFull);
			tabCenterPanel.Controls.Remove(tabHelp);
			
			Set2DMode();
						
		    this.ResumeLayout(false);
			this.PerformLayout();
			
			// largeur de la fenêtre element du split panel vertical
			splitContainerV.SplitterDistance = this.Width;
			
			// taille de la zone d'affichage de la grille
			tabGrid.Size = new Size(tabCenterPanel.Size.Width - dw, tabCenterPanel.Size.Height - dh);	
			
			DesktopLocation = new System.Drawing.Point
				((SystemInformation.PrimaryMonitorSize.Width - this.Width) / 2,
			    (SystemInformation.PrimaryMonitorSize.Height - this.Height) / 2);
			
			ResizeGrid();
		}
		
		/// <summary>
		/// Met à jour les composants lorsque les valeurs du modèle changent
		/// </summary>
		/// <param name="obj">Objet représentant la source de l'événement</param>
		private void UpdateGALRAVIO(Object obj)
		{
			// Menu states are managed only in 2D mode; in 3D only the toolbar copy at the end
			// runs.
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
			{
				// The checkmark follows the model's AutoFill flag, which MenuGridAutoFillCandCB
				// reads to decide which way to toggle.
				menuGridAutoFillCand.Checked = dataGrid2D.AutoFill;

				// Undo/Redo are refreshed only when the history itself is the event source: Redo
				// is disabled at the last level and Undo at the first.
				if (obj is HistoLevels<DataGrid2D>)
				{
					menuEditUndo.Enabled = !histoLevels2D.IsFirst();
					menuEditRedo.Enabled = !histoLevels2D.IsLast();				
				}

				// Each state enables a fixed set of actions. EMPTY disables every grid action,
				// CREATION allows editing and Play, SOLVING allows play actions, and FINISHED
				// allows only replay, save, rate and solutions.
				switch (dataGrid2D.State)
				{
					// An empty grid also resets the view, the toolbar, the hint tab, the info
					// panel and the solver, so nothing from the previous grid remains shown.
					case AbstractDataGrid.ENUM_State.EMPTY:
						
						menuFileNewGrid.Enabled = false;
						menuFileSaveGrid.Enabled = false;
						menuFileSaveGame.Enabled = false;
						menuFilePlay.Enabled = false;
						menuFileReplay.Enabled = false;
						menuFileEraseGrid.Enabled = false;
						menuGridAutoFillCand.Enabled = false;
						menuGridEraseCand.Enabled = false;
						menuGridCheck.Enabled = false;
						menuGridRate.Enabled = false;
						menuSoluceFull.Enabled = false;
						menuSoluceStep.Enabled = false;
						menuSoluceHint.Enabled = false;
	
						// Clears the cells on screen as well as the model, so that the next grid
						// starts from a blank view.
						grid2D.ClearCells();
						topButtonsPanel.SwitchToNewGrid();
						solutionHintBottomPanel.ClearText();
						SetTabHintSolutionVisible(false);
						infosBottomPanel.ClearInfos();
						solver2D.Reset();
						
						break;					
		
					// While a grid is being entered, saving a game, Replay and pencil candidates
					// are off; Play turns on because the grid can now be checked.
					case AbstractDataGrid.ENUM_State.CREATION:
		
						menuFileNewGrid.Enabled = true;
						menuFileSaveGrid.Enabled = true;
						menuFileSaveGame.Enabled = false;
						menuFilePlay.Enabled = true;
						menuFileReplay.Enabled = false;
						menuFileEraseGrid.Enabled = true;
						menuGridAutoFillCand.Enabled = false;
						menuGridEraseCand.Enabled = false;
						menuGridCheck.Enabled = true;
						menuGridRate.Enabled = true;
						menuSoluceFull.Enabled = true;
						menuSoluceStep.Enabled = true;
						menuSoluceHint.Enabled = true;
		
						topButtonsPanel.SwitchToNewGrid();
						// The info panel shows the number of filled cells each time a
						// creation-state change is handled.
						infosBottomPanel.SetFilledCellsNb(dataGrid2D.GetFilledCellsNb());
						solver2D.Reset();
						
						break;
								
					// During play every action except Play is available; Erase Candidates is
					// enabled only if at least one candidate is set.
					case AbstractDataGrid.ENUM_State.SOLVING:
	
						menuFileNewGrid.Enabled = true;
						menuFileSaveGrid.Enabled = true;
						menuFileSaveGame.Enabled = true;
						menuFilePlay.Enabled = false;
						menuFileReplay.Enabled = true;
						menuFileEraseGrid.Enabled = true;
						menuGridAutoFillCand.Enabled = true;
						
						// Candidates are counted across the whole grid; a total of 0 leaves
						// nothing to erase.
						if (dataGrid2D.GetCandidatesTotalNb() != 0)
							menuGridEraseCand.Enabled = true;
						else
							menuGridEraseCand.Enabled = false;
						
						menuGridCheck.Enabled = true;
						menuGridRate.Enabled = true;
						menuSoluceFull.Enabled = true;
						menuSoluceStep.Enabled = true;
						menuSoluceHint.Enabled = true;
	
						// When AutoFill is on, candidates are recomputed after every change, so
						// they always follow the current entries.
						topButtonsPanel.SwitchToSolveGrid();
						if (dataGrid2D.AutoFill)
							DisplayCandidates();
						
						break;

					// A solved grid disables candidate and validity commands, while rate and the
					// solution commands stay enabled.
					case AbstractDataGrid.ENUM_State.FINISHED:
						
						menuFileNewGrid.Enabled = true;
						menuFileSaveGrid.Enabled = true;
						menuFileSaveGame.Enabled = true;
						menuFilePlay.Enabled = false;
						menuFileReplay.Enabled = true;
						menuFileEraseGrid.Enabled = true;
						menuGridAutoFillCand.Enabled = false;
						menuGridEraseCand.Enabled = false;
						menuGridCheck.Enabled = false;
						menuGridRate.Enabled = true;
						menuSoluceFull.Enabled = true;
						menuSoluceStep.Enabled = true;
						menuSoluceHint.Enabled = true;
						
						break;
				}
			}

			// Runs in both modes, after the menu states above are set.
			UpdateToolStripButtons();
		}
		
		/// <summary>
		/// Redimensionne la grille
		/// </summary>
		private void ResizeGrid()
		{
			int w, h, side;
			Size size;
			int x, y;
			
			w = tabGrid.Size.Width;
			h = tabGrid.Size.Height;
    		// The grid is a square 20 px smaller than the shorter side of the tab. For a 611 x 427
    		// tab, the side is 407.
    		side = Math.Min(w, h) - 20;
    		size = new System.Drawing.Size(side, side);
    		grid2D.ResizeAll(size);
    		
    		// centrage de la grille dans la page
    		x = (w - side) / 2;
    		// Centres the square: for 611 x 427 with side 407, x = (611 - 407) / 2 = 102 and y =
    		// (427 - 407) / 2 = 10.
    		y = (h - side) / 2;
    		grid2D.Location = new System.Drawing.Point(x, y);
		}
			
		/// <summary>
		/// Met à jour les états activés/désactivés des boutons de la barre d'outils principale
		/// à partir des états activés/désactivés du menu principal
		/// </summary>
		private void UpdateToolStripButtons()
		{
			// Every toolbar item is checked against every drop-down menu item, which takes items ×
			// menus × sub-items comparisons. Separators in the menus fail the ToolStripMenuItem
			// cast and are skipped.
			foreach (ToolStripItem toolStripItem in toolStrip.Items)
			{
				foreach (ToolStripMenuItem topMenuItem in menuStrip.Items)
				{
					foreach (ToolStripItem menuItem in topMenuItem.DropDownItems)
					{
						ToolStripMenuItem item = menuItem as ToolStripMenuItem;
						
						if (item != null)
						{
							// Drops the first six characters, so "buttonSoluceHint" gives
							// "SoluceHint" and matches "menuSoluceHint". For a separator,
							// "toolBarSeparator1" gives "rSeparator1", which no menu item name
							// contains, so separators are never changed.
							string itemName = toolStripItem.Name.Substring("button".Length);
							// The match is by ordinal, case-sensitive substring, and later matches
							// overwrite earlier ones. "Print" matches both menuFilePrintPreview
							// and menuFilePrint, and menuFilePrint wins because it comes later.
							if (item.Name.Contains(itemName))
								toolStripItem.Enabled = item.Enabled;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Afficher un message avertissement pour une grille sans solution
		/// </summary>
		private void ShowNoSolutionBox()
		{
			MessageBox.Show(this, "La grille chargée ne possède pas de solution",
						    "Grille invalide", MessageBoxButtons.OK,
						    MessageBoxIcon.Error);
		}

		/// <summary>
		/// Afficher un message avertissement pour une grille à plusieurs solutions
		/// </summary>
		private void ShowMultipleSolutionsBox()
		{
			MessageBox.Show(this, "La grille chargée possède plus d'une solution",
						    "Grille invalide", MessageBoxButtons.OK,
						    MessageBoxIcon.Error);
		}

		/// <summary>
		/// Afficher la légende des corrections apportées à la grille
		/// </summary>
		private void ShowCorrectionLegendBox()
		{
			// Shown after the grid is redrawn with the solver's red and blue markers, and before
			// CorrectGrid applies them, so the legend can be read against the marked cells.
			MessageBox.Show(this, "Les cases bordées de rouge sont fausses :" +
							"\nLes valeurs au stylo rouge vont etre supprimées." +
							"\nLes valeurs au crayon rouge vont être supprimées." +
							"\nLes valeurs au crayon bleu vont être rajoutées." +
							"\n\nAppuyer sur OK pour effectuer les corrections.",
							"Correction de la grille", MessageBoxButtons.OK,
						    MessageBoxIcon.Information);
		}

		/// <summary>
		/// Affiche les valeurs candidates (aux crayons) 
		/// </summary>
		private void DisplayCandidates()
		{
			// The candidates are recomputed in the model first and then drawn; this runs from the
			// SOLVING branch, from game loading, and from turning AutoFill on.
			dataGrid2D.ComputeCandidates();
			grid2D.RefreshGrid(false);
		}
		
		/// <summary>
		/// Efface les valeurs candidates (aux crayons) 
		/// </summary>
		private void EraseCandidates()
		{
			// Clears candidates in the model only; AutoFill is handled by the caller.
			dataGrid2D.EraseCandidates();
			grid2D.RefreshGrid(false);
		}
				
		/// <summary>
		/// Vérifie la grille actuelle pour pouvoir lancer la résolution complète
		/// </summary>
		/// <param name="displayMsg">true si on veut affichée la box signalant que la grille est bien valide, 
		/// false si on ne veut pas cet affichage même si la grille est valide</param>
		/// <returns>true si la grille est valide, false sinon</returns>
		private bool CheckGrid(bool displayMsg)
		{
			// Checks by state. A CREATION grid is checked by counting its solutions, and a SOLVING
			// grid is checked for wrong player entries. EMPTY or FINISHED grids return false with
			// no message.
			bool gridOK = false;
			
			// Left null in 3D mode, where no solver is chosen.
			ISolver solverTmp = null;
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
				solverTmp = solver2D;
			
			if (dataGrid2D.State == DataGrid2D.ENUM_State.CREATION)
			{
				gridOK = CheckGrid(solverTmp);
			}
			else if (dataGrid2D.State == DataGrid2D.ENUM_State.SOLVING)
			{
				// sauvegarde de la grille
				DataGrid2D tmpDataGrid2D = new DataGrid2D(dataGrid2D);

				// The snapshot above is taken before this check, so if the player answers No, the
				// grid is restored to how it was before the solver marked any cells.
				if (!solver2D.CheckGrid())
				{
					// The reply is stored in the form's DialogResult property and compared on the
					// next line.
					DialogResult =
						MessageBox.Show(this, "Certaines valeurs saisies par le joueur sont fausses." +
					    	            "\nVoulez - vous corriger les erreurs ?",
										"Vérification de la grille", MessageBoxButtons.YesNo,
						    			MessageBoxIcon.Warning);

					if (DialogResult == DialogResult.Yes)
					{
						// The redraw shows the red and blue markers before the legend opens, and
						// CorrectGrid applies the changes only after the legend is closed.
						grid2D.RefreshGrid(false);
						ShowCorrectionLegendBox();
						solver2D.CorrectGrid();
					}
					else
						dataGrid2D.DeepCopy(tmpDataGrid2D);

					// Markers are cleared in both the Yes and No branches. Because gridOK stays
					// false after a correction, the success message and the caller's follow-up
					// action do not run.
					dataGrid2D.ClearMarkers();
					grid2D.RefreshGrid(false);
				}
				else
					gridOK = true;
			}
			
			// The success box appears only on request; the step and hint commands pass false so
			// they run without a confirmation message.
			if (gridOK)
			{
				if (displayMsg)
					MessageBox.Show(this, "La grille est valide, elle admet une solution unique",
									"Vérification de la grille", MessageBoxButtons.OK,
									MessageBoxIcon.Information);
			}
			
			return gridOK;
		}
		
		/// <summary>
		/// Vérifie la grille actuelle pour pouvoir lancer la résolution complète
		/// </summary>
		/// <returns>true si la grille est valide, false sinon</returns>
		private bool CheckGrid(ISolver isolver)
		{
			bool gridOK = false;
			
			// Only three outcomes are told apart: 0 means no solution, 1 means a valid grid, and
			// any other count is reported as more than one solution. Each failure shows its own
			// message box.
			switch (isolver.GetSolutionsNb(2))
			{
				case 0:
					ShowNoSolutionBox();
					break;
					
				case 1:
					gridOK = true;
					break;
					
				default:
					ShowMultipleSolutionsBox();
					break;
			}
			
			return gridOK;
		}
		
		/// <summary>
		/// Met l'application en mode 2D
		/// </summary>
		private void Set2DMode()
		{
			// Does nothing if the 2D view is already in the tab, so repeat calls are harmless. The
			// first call, from CustomInitializeComponent, always runs because grid2D has not been
			// added yet.
			if (!tabGrid.Controls.Contains(grid2D))
			{
				mode = AbstractDataGrid.ENUM_Mode.DIM_2;
				
				this.SuspendLayout();
				
				// Zoom is turned off in 2D, and the zoom handlers also return early in this mode.
				menuDisplay.Enabled = false;
				menuDisplayZoomIn.Enabled = false;
				menuDisplayZoomOut.Enabled = false;
				buttonZoomIn.Enabled = false;
				buttonZoomOut.Enabled = false;
				// The 3D settings panel is removed from the right split panel, leaving it empty in
				// 2D.
				splitContainerV.Panel2.Controls.Remove(settings3DUserCtrl);
				
				this.ResumeLayout(false);
		        this.PerformLayout();

				tabGrid.SuspendLayout();
				
				// The 2D view is placed in the grid tab, where ResizeGrid sizes and centres it.
				tabGrid.Controls.Add(grid2D);
				
				tabGrid.ResumeLayout(false);
				
				buttonGrid2D.Checked = true;
				buttonGrid3D.Checked = false;
			}
		}
		
		/// <summary>
		/// Met l'application en mode 3D
		/// </summary>
		private void Set3DMode()
		{
			
			// Like Set2DMode, this is guarded so it runs only when the 3D view is not already
			// shown.
			if (!tabGrid.Controls.Contains(grid3D))
			{
				mode = AbstractDataGrid.ENUM_Mode.DIM_3;
				
				this.SuspendLayout();
				
				menuDisplay.Enabled = true;
				menuDisplayZoomIn.Enabled = true;
				menuDisplayZoomOut.Enabled = true;
				buttonZoomIn.Enabled = true;
				buttonZoomOut.Enabled = true;
				// The 3D settings control goes back into the right split panel that Set2DMode
				// emptied.
				splitContainerV.Panel2.Controls.Add(settings3DUserCtrl);
				
				this.ResumeLayout(false);
		        this.PerformLayout();				

		        tabGrid.SuspendLayout();
				
				// The 2D view is removed before the 3D one is added, so only one grid view is in
				// the tab.
				tabGrid.Controls.Remove(grid2D);
				
				tabGrid.Controls.Add(grid3D);
				// The 3D view is made visible as soon as it is added to the tab.
				grid3D.SetVisible(true);
				
				tabGrid.ResumeLayout(false);
				
				buttonGrid2D.Checked = false;
				buttonGrid3D.Checked = true;
			}	
		}
		
		/// <summary>
		/// Charge la grille sélectionnée
		/// </summary>
		/// <returns>true si le chargement s'est bien déroulé, false sinon</returns>
		private bool LoadGrid<T>(T dataGrid, IGrid grid, ISolver isolver, HistoLevels<T> histoLevels)
			where T : AbstractDataGrid, new()
		{
			bool success = true;
								
			dataGrid.State = DataGrid2D.ENUM_State.EMPTY;
			isolver.Reset();
			
			try
			{
				// Reads from the file last picked in openGridDialog, so the caller must have shown
				// that dialog and received OK.
				dataLoad.LoadGrid(openGridDialog.FileName, dataGrid);
				grid.RefreshGrid(false);
			}
			catch (CustomException e)
			{
				MessageBox.Show(this, e.Message,
						   		"Erreur de chargement de la grille",
						   		MessageBoxButtons.OK, MessageBoxIcon.Error);
				grid.ClearCells();
				success = false;
			}
			catch (Exception)
			{
				MessageBox.Show(this, "Erreur durant le chargement de la grille",
						   		"Le fichier de sauvegarde est invalide",
						   		MessageBoxButtons.OK, MessageBoxIcon.Error);
				success = false;
			}
			finally
			{
				// In the finally block, the loader's streams are closed after both success and
				// failure.
				dataLoad.CloseStreams();
			}
			
			if (success && CheckGrid(isolver))
			{
				// Only a grid that loaded and has exactly one solution is moved to SOLVING with a
				// new history. A loaded grid that fails the check still returns true, because
				// success reflects only the file read.
				dataGrid.State = DataGrid2D.ENUM_State.SOLVING;
				histoLevels.Clear();
				histoLevels.AddLevel(dataGrid);
			}

			return success;
		}

		/// <summary>
		/// Charge la partie sélectionnée
		/// </summary>
		/// <returns>true si le chargement s'est bien déroulé, false sinon</returns>
		private bool LoadGame<T>(T dataGrid, IGrid grid, ISolver isolver, HistoLevels<T> histoLevels)
			where T : AbstractDataGrid, new()
		{
			bool success = true;
								
			dataGrid.State = DataGrid2D.ENUM_State.EMPTY;
			isolver.Reset();
			
			try
			{
				// Reads the file last picked in openGameDialog, which the caller must have
				// confirmed.
				dataLoad.LoadGame(openGameDialog.FileName, dataGrid);
				grid.RefreshGrid(false);
				// The history is cleared as soon as the file is read, before the grid is
				// validated.
				histoLevels.Clear();
			}
			catch (Exception)
			{
				// Any failure is reported with one message; the view is cleared and the loader's
				// streams are closed in this path.
				MessageBox.Show(this, "Erreur durant le chargement de la partie",
						   		"Le fichier de sauvegarde est invalide",
						   		MessageBoxButtons.OK, MessageBoxIcon.Error);
				grid.ClearCells();
				dataLoad.CloseStreams();
				success = false;
			}
			
			if (success)
			{
				// la grille sauvegardée dans le fichier ne doit pas être modifiée tant que l'on
				// n'a pas vérifié qu'elle est valide, on travaille donc sur une copie dans un 
				// premier temps pour pouvoir remttre en cas d'erreur
				T dataGridTmp = new T();
				// A copy of the loaded game is kept so the content read from the file can be put
				// back after CheckGrid, which the existing note says must not leave the saved grid
				// altered.
				dataGridTmp.DeepCopy(dataGrid);

				if (CheckGrid(isolver))
				{
					// on peut reprendre la grille lue dans le fichier
					dataGrid.DeepCopy(dataGridTmp);
					
					// Redraws with true right after restoring from the file, before any entries
					// are checked.
					grid.RefreshGrid(true);

					// vérification que les entrées du joueur sont valides
					if (!isolver.CheckGrid())
					{
						// Same correction flow as CheckGrid(bool): Yes applies the solver's
						// corrections after the legend, and No restores the file's content.
						DialogResult =
							MessageBox.Show(this, "Certaines valeurs saisies par le joueur sont fausses." +
							    	            "\nVoulez - vous corriger les erreurs ?",
											"Vérification de la grille", MessageBoxButtons.YesNo,
							    			MessageBoxIcon.Warning);
	
						if (DialogResult == DialogResult.Yes)
						{
							grid.RefreshGrid(false);
							ShowCorrectionLegendBox();
							isolver.CorrectGrid();
						}
						else
							dataGrid.DeepCopy(dataGridTmp);
	
						// Markers are cleared whichever answer was given.
						dataGrid.ClearMarkers();
					}
	
					// The toolbar is set to its play layout before candidates are drawn for
					// AutoFill games.
					topButtonsPanel.SwitchToSolveGrid();
					if (dataGrid.AutoFill)
						DisplayCandidates();

					// A valid game always ends in SOLVING, with the loaded, possibly corrected,
					// grid as the only history level.
					dataGrid.State = DataGrid2D.ENUM_State.SOLVING;
					histoLevels.Clear();
					histoLevels.AddLevel(dataGrid);
					
					// The final redraw shows the grid after any correction or restore and
					// candidate display above.
					grid.RefreshGrid(false);
				}	
			}
			
			return success;
		}
		
		/// <summary>
		/// Ferme l'application
		/// </summary>
		private void CloseApp()
		{
			// Ends the process with exit code 0 at once. Because MainFrameClosingCB cancels the
			// normal close and calls this method, every way of quitting goes through here.
			System.Environment.Exit(0);
		}
		
		#endregion

		#region Event listeners Methods

		void MenuFileNewGridCB(object sender, EventArgs e)
		{
			// Asks before discarding the grid. On Yes only the state is set to EMPTY; the history
			// is not touched here.
			DialogResult =
				MessageBox.Show(this, "La saisie d'une nouvelle grille effacera la grille actuelle." +
					    	        "\nEtes-vous sûr de vouloir saisir une nouvelle grille ?",
									"Saisie nouvelle grille", MessageBoxButtons.YesNo,
					    			MessageBoxIcon.Question);

			if (DialogResult == DialogResult.Yes)
				dataGrid2D.State = DataGrid2D.ENUM_State.EMPTY;
		}
		
		void MenuFileGenerateGridCB(object sender, EventArgs e)
		{
			// The grid is replaced only when the dialog returns OK, and the result is read from
			// the generator, not from the dialog.
			if (generationDialog.ShowDialog() == DialogResult.OK)
			{
				// The grid goes to EMPTY, receives the generated content, and is then set to
				// CREATION. The history restarts with this grid as its only level.
				dataGrid2D.State = DataGrid2D.ENUM_State.EMPTY;
				dataGrid2D.DeepCopy(generator.GeneratedGrid);
				dataGrid2D.State = DataGrid2D.ENUM_State.CREATION;
				histoLevels2D.Clear();
				histoLevels2D.AddLevel(dataGrid2D);
				grid2D.RefreshGrid(false);
			}
		}
			
		void MenuFileLoadGridCB(object sender, EventArgs e)
		{
			// The message and title are used only when a non-empty grid would be replaced.
			string msg = "Le chargement d'une nouvelle grille effacera la grille actuelle." +
					    	        "\nEtes-vous sûr de vouloir charger une nouvelle grille ?";
			string title = "Chargement nouvelle grille";

			if (openGridDialog.ShowDialog() == DialogResult.OK)
			{
				// A 3D grid file ends the handler with no message and no change.
				if (dataLoad.Is3DGrid(openGridDialog.FileName))
					return;
				
				// An empty grid is replaced without asking; otherwise No cancels before anything
				// is loaded.
				if (dataGrid2D.State != AbstractDataGrid.ENUM_State.EMPTY)
				{
					DialogResult = MessageBox.Show(this, msg, title,
										MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (DialogResult == DialogResult.No)
						return;
				}
				
				// On a successful read, the grid is set to CREATION here, which overrides the
				// SOLVING state LoadGrid may have set, so the player must press Play again.
				if (LoadGrid<DataGrid2D>(dataGrid2D, grid2D, solver2D,  histoLevels2D))
				{
					Set2DMode();
					dataGrid2D.State = DataGrid2D.ENUM_State.CREATION;
				}
			}
		}

		void MenuFileSaveGridCB(object sender, EventArgs e)
		{
			// Cancelling the dialog saves nothing.
			if (saveGridDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// In 3D mode nothing is written and no message is shown.
					if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
						dataSave.SaveGrid2D(saveGridDialog.FileName, dataGrid2D);
				}
				catch (Exception)
				{
					MessageBox.Show(this, "Erreur durant la sauvegarde de la grille",
							   		"La sauvegarde de la grille dans un fichier a échoué",
							   		MessageBoxButtons.OK, MessageBoxIcon.Error);
					// The writer's streams are closed here only after a failure.
					dataSave.CloseStreams();
				}
			}
		}

		/// <summary>
		/// Same flow as loading a grid, except that LoadGame sets the final state itself, so only
		/// the mode switch follows.
		/// </summary>
		void MenuFileLoadGameCB(object sender, EventArgs e)
		{
			string msg = "Le chargement d'une nouvelle partie effacera la partie actuelle." +
					    	        "\nEtes-vous sûr de vouloir charger une nouvelle partie ?";
			string title = "Chargement nouvelle partie";
			
			if (openGameDialog.ShowDialog() == DialogResult.OK)
			{
				// A 3D game file ends the handler without a message.
				if (dataLoad.Is3DGame(openGameDialog.FileName))
					return;
				
				if (dataGrid2D.State != AbstractDataGrid.ENUM_State.EMPTY)
				{
					DialogResult = MessageBox.Show(this, msg, title,
										MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (DialogResult == DialogResult.No)
						return;
				}
				
				// Only a successful read switches the view to 2D mode.
				if (LoadGame<DataGrid2D>(dataGrid2D, grid2D, solver2D, histoLevels2D))
					Set2DMode();
			}
		}

		/// <summary>
		/// Same flow as saving a grid, but writes the full game, including the player's entries.
		/// </summary>
		void MenuFileSaveGameCB(object sender, EventArgs e)
		{
			if (saveGameDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					// Only a 2D game is saved; in 3D the handler does nothing after the dialog.
					if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
						dataSave.SaveGame<DataGrid2D>(saveGameDialog.FileName, dataGrid2D);
				}
				catch (Exception)
				{
					MessageBox.Show(this, "Erreur durant la sauvegarde de la partie",
							   		"La sauvegarde de la partie dans un fichier a échoué",
							   		MessageBoxButtons.OK, MessageBoxIcon.Error);
					dataSave.CloseStreams();
				}
			}
		}
		
		/// <summary>
		/// Play needs exactly one solution; the checked grid then becomes the base level of a fresh
		/// history.
		/// </summary>
		void MenuFilePlayCB(object sender, EventArgs e)
		{
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
				if (CheckGrid(solver2D))
				{
					dataGrid2D.State = DataGrid2D.ENUM_State.SOLVING;
					histoLevels2D.Clear();
					histoLevels2D.AddLevel(dataGrid2D);
				}
		}
		
		/// <summary>
		/// Replay keeps the givens. It erases the player's entries and markers, resets the solver,
		/// and hides the hint tab before play restarts.
		/// </summary>
		void MenuFileReplayCB(object sender, EventArgs e)
		{
			DialogResult =
				MessageBox.Show(this, "Etes-vous sûr de vouloir recommencer la partie ?",
								"Rejouer", MessageBoxButtons.YesNo,
								MessageBoxIcon.Question);

			if (DialogResult == DialogResult.Yes)
			{
				// The steps run in order: the model is cleared before the redraw, and the history
				// is reset last so its only level is the cleared grid.
				dataGrid2D.EraseUserEntries();
				dataGrid2D.ClearMarkers();
				solver2D.Reset();
				grid2D.RefreshGrid(false);
				solutionHintBottomPanel.ClearText();
				SetTabHintSolutionVisible(false);
				dataGrid2D.State = DataGrid2D.ENUM_State.SOLVING;
				histoLevels2D.Clear();
				histoLevels2D.AddLevel(dataGrid2D);
			}
		}
		
		/// <summary>
		/// Erasing also resets the history, unlike New Grid, so Undo cannot return to the erased
		/// content.
		/// </summary>
		void MenuFileEraseGridCB(object sender, EventArgs e)
		{
			dataGrid2D.State = DataGrid2D.ENUM_State.EMPTY;
			histoLevels2D.Clear();
			histoLevels2D.AddLevel(dataGrid2D);
		}

		void MenuFilePageSetupCB(object sender, System.EventArgs e)
		{
			// The printer was built over the same dataGrid2D instance, so page setup, preview and
			// print all use the current content.
			printer.PageSetup();
		}

		void MenuFilePrintPreviewCB(object sender, EventArgs e)
		{
			printer.PrintGridPreview();
		}
		
		void MenuFilePrintCB(object sender, EventArgs e)
		{
			printer.PrintGrid();
		}
		
		void MenuFileQuitCB(object sender, EventArgs e)
		{
			CloseApp();
		}
		
		/// <summary>
		/// Steps back one level and restores its grid copy, solver step index and first-step
		/// display. At step 0 the stored solution is discarded. SetChanged then passes the level's
		/// step text to the hint panel.
		/// </summary>
		void MenuEditUndoCB(object sender, EventArgs e)
		{
			histoLevels2D.PrevLevel();
			
			// GetLevel returns the level that PrevLevel has just made current.
			Level<DataGrid2D> level = histoLevels2D.GetLevel();
			dataGrid2D.DeepCopy(level.DataGrid);
			solver2D.Solution.Step = level.IndexSolutionStep;
			solver2D.SetFirstStepDisplay(level.FirstStepDisplay);
			if (solver2D.Solution.Step == 0)
				solver2D.Solution.Clear();
			solver2D.SetChanged(level.SolutionStep);
			
			grid2D.RefreshGrid(false);
			
			// Called directly with the history as the source, so Undo/Redo states are recomputed
			// from the new position.
			UpdateGALRAVIO(histoLevels2D);
		}
		
		void MenuEditRedoCB(object sender, EventArgs e)
		{
			// Mirrors Undo with NextLevel, but the stored solution is kept even when the step
			// index is 0.
			histoLevels2D.NextLevel();
			
			Level<DataGrid2D> level = histoLevels2D.GetLevel();
			dataGrid2D.DeepCopy(level.DataGrid);
			solver2D.Solution.Step = level.IndexSolutionStep;
			solver2D.SetFirstStepDisplay(level.FirstStepDisplay);
			// Re-sends the step text saved with this level, so the hint tab matches the restored
			// position.
			solver2D.SetChanged(level.SolutionStep);
			
			grid2D.RefreshGrid(false);
			
			UpdateGALRAVIO(histoLevels2D);
		}

		void MenuModeGrid2DCB(object sender, EventArgs e)
		{
			Set2DMode();
		}
		
		void MenuModeGrid3DCB(object sender, EventArgs e)
		{
			Set3DMode();
		}
		
		void MenuGridAutoFillCandCB(object sender, EventArgs e)
		{
			// Checked mirrors AutoFill, as set in UpdateGALRAVIO, and is read before toggling. The item
			// does not toggle itself on click.
			if (menuGridAutoFillCand.Checked)
				dataGrid2D.AutoFill = false;
			else
			{
				// Turning AutoFill on draws candidates at once instead of waiting for the next
				// grid change.
				dataGrid2D.AutoFill = true;
				DisplayCandidates();
			}
			
			// Setting the state afterwards routes through UpdateGALRAVIO, which refreshes the
			// checkmark read at the start of this handler.
			dataGrid2D.State = DataGrid2D.ENUM_State.SOLVING;
		}

		void MenuGridEraseCandCB(object sender, EventArgs e)
		{
			// AutoFill is switched off first; otherwise the SOLVING branch of UpdateGALRAVIO,
			// which recomputes candidates whenever AutoFill is on, would redraw them.
			dataGrid2D.AutoFill = false;
			EraseCandidates();
			
			dataGrid2D.State = DataGrid2D.ENUM_State.SOLVING;
		}
		
		void MenuGridCheckCB(object sender, EventArgs e)
		{
			// The check shows its result box when the grid is valid.
			CheckGrid(true);
		}
		
		void MenuGridRateCB(object sender, EventArgs e)
		{
			ISolver solverTmp = null;
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
				solverTmp = solver2D;
			
			if (CheckGrid(solverTmp))
			{
				// Rating runs only on a grid with exactly one solution. For a score of 42 the
				// message ends with "(score : 42)", and the same level and score are kept in the
				// info panel.
				int rate = solver2D.RateGrid();
				string levelDesc = solver2D.GetGridLevelDescription();

				MessageBox.Show(this, "Cette grille est de niveau " + levelDesc +
									  " (score : " + rate + ")",
								"Niveau de la grille", MessageBoxButtons.OK,
								MessageBoxIcon.Information);

				infosBottomPanel.SetLevelAndScore(levelDesc, rate);
			}
		}
		
		void MenuDisplayZoomInCB(object sender, EventArgs e)
		{
			// Zoom has no effect on the 2D view.
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
				return;
			
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_3)
				grid3D.UpdateZoom(1);
		}
		
		void MenuDisplayZoomOutCB(object sender, EventArgs e)
		{
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
				return;
			
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_3)
				grid3D.UpdateZoom(-1);
		}

		void MenuSoluceFullCB(object sender, EventArgs e)
		{
			ISolver solverTmp = null;
			if (mode == AbstractDataGrid.ENUM_Mode.DIM_2)
				solverTmp = solver2D;
			
			// The solving-mode dialog opens only for a grid with exactly one solution, and the
			// player's entries are erased before any mode runs.
			if (CheckGrid(solverTmp))
				if (fullSoluceDialog.ShowDialog() == DialogResult.OK)
				{
					Solver2D.ENUM_SolvingKey solvingKey = fullSoluceDialog.SolvingKey;
					dataGrid2D.EraseUserEntries();
					switch (solvingKey)
					{
						// FAST shows the whole solution at once, hides the hint tab, and marks the
						// grid FINISHED.
						case Solver2D.ENUM_SolvingKey.FAST:
							solver2D.SolvingMode = Solver2D.ENUM_SolvingMode.FAST;
							SetTabHintSolutionVisible(false);
							solver2D.DisplayFullSolution();
							dataGrid2D.State = DataGrid2D.ENUM_State.FINISHED;
							break;
		
						// NORMAL keeps the grid in play and starts the step-by-step display under
						// the step title.
						case Solver2D.ENUM_SolvingKey.NORMAL:
							solver2D.SolvingMode = Solver2D.ENUM_SolvingMode.NORMAL;
							dataGrid2D.State = DataGrid2D.ENUM_State.SOLVING;
							tabHintSolutionTitle="Solution pas à pas";
							solver2D.DisplayStepSolution();
							break;
		
						// OPTIMIZED solves the grid first, erases the player's entries again, and
						// then shows steps the same way as NORMAL.
						case Solver2D.ENUM_SolvingKey.OPTIMIZED:
							solver2D.OptimizedFullSolve();
							dataGrid2D.EraseUserEntries();
							dataGrid2D.State = DataGrid2D.ENUM_State.SOLVING;
							tabHintSolutionTitle="Solution pas à pas";
							solver2D.DisplayStepSolution();
							break;
		
					}
					
					// One redraw after the chosen mode shows the resulting grid.
					grid2D.RefreshGrid(false);
				}
		}

		void MenuSoluceStepCB(object sender, EventArgs e)
		{
			// Runs only if the grid passes the silent check, and no confirmation is shown on
			// success.
			if (CheckGrid(false))
			{
				dataGrid2D.State = DataGrid2D.ENUM_State.SOLVING;
				// The title is set before the solver call, so a hint tab re-added by its
				// notification carries this caption.
				tabHintSolutionTitle="Solution pas à pas";
				solver2D.DisplayStepSolution();
				grid2D.RefreshGrid(false);
			}
		}

		void MenuSoluceHintCB(object sender, EventArgs e)
		{
			if (CheckGrid(false))
			{
				dataGrid2D.State = DataGrid2D.ENUM_State.SOLVING;
				// Same flow as a step, but the solver gives a hint, and the tab is titled
				// "Astuce".
				tabHintSolutionTitle="Astuce";
				solver2D.DisplayHint();
				grid2D.RefreshGrid(false);
			}
		}

		void MenuHelpHelpCB(object sender, EventArgs e)
		{
			helpDialog.ShowDialog();
		}

		void MenuHelpAboutCB(object sender, EventArgs e)
		{
			aboutDialog.ShowDialog();
		}

		void SplitterHMovedCB(object sender, SplitterEventArgs e)
		{
			// Moving either splitter changes the grid tab size, so the grid is re-fitted.
			ResizeGrid();
		}
		
		void SplitterVMovedCB(object sender, SplitterEventArgs e)
		{
			ResizeGrid();
		}
		
		void MainFrameClosingCB(object sender, FormClosingEventArgs e)
		{
			// The normal close is cancelled and the process ends through CloseApp instead.
			e.Cancel = true;
			CloseApp();
		}
		
		#endregion
	}
}
