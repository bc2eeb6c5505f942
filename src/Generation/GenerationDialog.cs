/*
 * Windows Forms dialog that collects generation settings into a shared GenParams object and runs
 * the Generate delegate on a background thread. The difficulty trackbar and the two check boxes
 * write Level, Symmetry and Diagonal as the user changes them. Generate locks the inputs, starts
 * the thread and a 500 ms UI timer. The timer shows progress while the thread is alive, then
 * unlocks the inputs and sets DialogResult once it ends. Interrupt and window closing only set the
 * Aborted flag.
 */
#region "Using Directives"
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Resolution;
using Utils;
#endregion

namespace Generation
{
	public class GenerationDialog : System.Windows.Forms.Form
	{
		#region "attributes"
		// Default content for title bar : "Générateur de grilles"
		private const string windowTitle = "Générateur de grilles";
		// Default content for the infoLabel : "Déplacer le curseur afin de choisir le niveau de difficulté voulu puis cliquer sur Générer pour obtenir une grille."
		private const string defaultInfos = "Déplacer le curseur afin de choisir le niveau de difficulté voulu puis cliquer sur Générer pour obtenir une grille.";
		public delegate void GeneratorHandler();
		/// <summary>
		/// Invoked on the worker thread named "Generator", not the UI thread; if it is left null,
		/// the Generate button does nothing.
		/// </summary>
		public GeneratorHandler Generate;

		/// <summary>
		/// Stays null until the first Generate click, which is why the closing handler checks for
		/// null.
		/// </summary>
		private Thread generatorThread;
		private System.Windows.Forms.Timer generatorTimer;

		/// <summary>
		/// Shared by the UI and the worker thread: the dialog writes Level, Symmetry, Diagonal and
		/// Aborted, and the timer reads GridInstantNbPerSec, MinRate and GridTotalNb.
		/// </summary>
		private GenParams genParams;

		// Default content of the chosenLevelRTF : "Niveau sélectionné : "
		private readonly string defaultRTF;

		private System.Windows.Forms.GroupBox difficultyGroupBox;
		private System.Windows.Forms.TrackBar levelTrackBar;
		private System.Windows.Forms.Label minLevelLabel;
		private System.Windows.Forms.Label maxLevelLabel;
		private System.Windows.Forms.GroupBox optionsGroupBox;
		private System.Windows.Forms.CheckBox symCheckBox;
		private System.Windows.Forms.CheckBox diagCheckBox;
		private System.Windows.Forms.GroupBox infosGroupBox;
		private System.Windows.Forms.Button generateButton;
		private System.Windows.Forms.Button interruptButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label infosLabel;
		private Utils.CustomRTB chosenLevelRTF;
		private System.Windows.Forms.GroupBox scoreGroupBox;
		private System.Windows.Forms.Label scoreLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		#endregion
		// ============================================================================

		#region "constructors"
		public GenerationDialog(GenParams genParams)
		{
			this.genParams = genParams;
			defaultRTF = CustomRTB.GetFormattedRTF("Niveau sélectionné : ", this.Font, CustomRTB.ENUM_RTFColor.Black);
			generatorTimer = new System.Windows.Forms.Timer();
			generatorTimer.Interval = 500;
			generatorTimer.Tick += new EventHandler(GeneratorTimerCB);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Must run after InitializeComponent, because it sets properties on controls created
			// there.
			CustomInitializeComponent();
		}
		#endregion
		// ============================================================================

		#region "destructor"
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		// ============================================================================
		
		#region "methods"
		private void CustomInitializeComponent()
		{
			this.Text = windowTitle;
			infosLabel.Text = defaultInfos;
			chosenLevelRTF.Rtf = defaultRTF;
			this.AcceptButton = this.generateButton;
			this.CancelButton = this.cancelButton;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.UpdateDialog();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.difficultyGroupBox = new System.Windows.Forms.GroupBox();
			this.maxLevelLabel = new System.Windows.Forms.Label();
			this.minLevelLabel = new System.Windows.Forms.Label();
			this.levelTrackBar = new System.Windows.Forms.TrackBar();
			this.optionsGroupBox = new System.Windows.Forms.GroupBox();
			this.diagCheckBox = new System.Windows.Forms.CheckBox();
			this.symCheckBox = new System.Windows.Forms.CheckBox();
			this.infosGroupBox = new System.Windows.Forms.GroupBox();
			this.infosLabel = new System.Windows.Forms.Label();
			this.generateButton = new System.Windows.Forms.Button();
			this.interruptButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.scoreGroupBox = new System.Windows.Forms.GroupBox();
			this.scoreLabel = new System.Windows.Forms.Label();
			this.chosenLevelRTF = new Utils.CustomRTB();
			this.difficultyGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.levelTrackBar)).BeginInit();
			this.optionsGroupBox.SuspendLayout();
			this.infosGroupBox.SuspendLayout();
			this.scoreGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// difficultyGroupBox
			// 
			this.difficultyGroupBox.Controls.Add(this.chosenLevelRTF);
			this.difficultyGroupBox.Controls.Add(this.maxLevelLabel);
			this.difficultyGroupBox.Controls.Add(this.minLevelLabel);
			this.difficultyGroupBox.Controls.Add(this.levelTrackBar);
			this.difficultyGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.difficultyGroupBox.Location = new System.Drawing.Point(16, 16);
			this.difficultyGroupBox.Name = "difficultyGroupBox";
			this.difficultyGroupBox.Size = new System.Drawing.Size(432, 96);
			this.difficultyGroupBox.TabIndex = 0;
			this.difficultyGroupBox.TabStop = false;
			this.difficultyGroupBox.Text = "Niveau de difficulté";
			// 
			// maxLevelLabel
			// 
			this.maxLevelLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.maxLevelLabel.Location = new System.Drawing.Point(368, 24);
			this.maxLevelLabel.Name = "maxLevelLabel";
			this.maxLevelLabel.Size = new System.Drawing.Size(56, 32);
			this.maxLevelLabel.TabIndex = 2;
			this.maxLevelLabel.Text = "Le plus dur possible";
			// 
			// minLevelLabel
			// 
			this.minLevelLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.minLevelLabel.Location = new System.Drawing.Point(16, 32);
			this.minLevelLabel.Name = "minLevelLabel";
			this.minLevelLabel.Size = new System.Drawing.Size(72, 16);
			this.minLevelLabel.TabIndex = 1;
			this.minLevelLabel.Text = "Débutant";
			// 
			// levelTrackBar
			// 
			this.levelTrackBar.Location = new System.Drawing.Point(88, 24);
			this.levelTrackBar.Maximum = 11;
			this.levelTrackBar.Minimum = 1;
			this.levelTrackBar.Name = "levelTrackBar";
			this.levelTrackBar.Size = new System.Drawing.Size(256, 50);
			this.levelTrackBar.TabIndex = 0;
			this.levelTrackBar.Value = 1;
			this.levelTrackBar.ValueChanged += new System.EventHandler(this.LevelTrackBarCB);
			// 
			// optionsGroupBox
			// 
			this.optionsGroupBox.Controls.Add(this.diagCheckBox);
			this.optionsGroupBox.Controls.Add(this.symCheckBox);
			this.optionsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.optionsGroupBox.Location = new System.Drawing.Point(16, 120);
			this.optionsGroupBox.Name = "optionsGroupBox";
			this.optionsGroupBox.Size = new System.Drawing.Size(432, 80);
			this.optionsGroupBox.TabIndex = 1;
			this.optionsGroupBox.TabStop = false;
			this.optionsGroupBox.Text = "Options";
			// 
			// diagCheckBox
			// 
			this.diagCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.diagCheckBox.Location = new System.Drawing.Point(16, 48);
			this.diagCheckBox.Name = "diagCheckBox";
			this.diagCheckBox.Size = new System.Drawing.Size(80, 24);
			this.diagCheckBox.TabIndex = 1;
			this.diagCheckBox.Text = "Sudoku X";
			this.diagCheckBox.Click += new System.EventHandler(this.DiagCheckBoxCB);
			// 
			// symCheckBox
			// 
			this.symCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.symCheckBox.Location = new System.Drawing.Point(16, 24);
			this.symCheckBox.Name = "symCheckBox";
			this.symCheckBox.Size = new System.Drawing.Size(104, 24);
			this.symCheckBox.TabIndex = 0;
			this.symCheckBox.Text = "Grille symétrique";
			this.symCheckBox.Click += new System.EventHandler(this.SymCheckBoxCB);
			// 
			// infosGroupBox
			// 
			this.infosGroupBox.Controls.Add(this.infosLabel);
			this.infosGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.infosGroupBox.Location = new System.Drawing.Point(16, 208);
			this.infosGroupBox.Name = "infosGroupBox";
			this.infosGroupBox.Size = new System.Drawing.Size(432, 64);
			this.infosGroupBox.TabIndex = 2;
			this.infosGroupBox.TabStop = false;
			this.infosGroupBox.Text = "Infos";
			// 
			// infosLabel
			// 
			this.infosLabel.ForeColor = System.Drawing.Color.Green;
			this.infosLabel.Location = new System.Drawing.Point(16, 24);
			this.infosLabel.Name = "infosLabel";
			this.infosLabel.Size = new System.Drawing.Size(408, 32);
			this.infosLabel.TabIndex = 0;
			// 
			// generateButton
			// 
			this.generateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.generateButton.Location = new System.Drawing.Point(199, 345);
			this.generateButton.Name = "generateButton";
			this.generateButton.Size = new System.Drawing.Size(72, 25);
			this.generateButton.TabIndex = 3;
			this.generateButton.Text = "Générer";
			this.generateButton.Click += new System.EventHandler(this.GenerateButtonCB);
			// 
			// interruptButton
			// 
			this.interruptButton.Enabled = false;
			this.interruptButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.interruptButton.Location = new System.Drawing.Point(288, 345);
			this.interruptButton.Name = "interruptButton";
			this.interruptButton.Size = new System.Drawing.Size(72, 25);
			this.interruptButton.TabIndex = 4;
			this.interruptButton.Text = "Interrompre";
			this.interruptButton.Click += new System.EventHandler(this.InterruptButtonCB);
			// 
			// cancelButton
			// 
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(376, 345);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(72, 25);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Annuler";
			// 
			// scoreGroupBox
			// 
			this.scoreGroupBox.Controls.Add(this.scoreLabel);
			this.scoreGroupBox.Enabled = false;
			this.scoreGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.scoreGroupBox.Location = new System.Drawing.Point(16, 280);
			this.scoreGroupBox.Name = "scoreGroupBox";
			this.scoreGroupBox.Size = new System.Drawing.Size(432, 52);
			this.scoreGroupBox.TabIndex = 6;
			this.scoreGroupBox.TabStop = false;
			this.scoreGroupBox.Text = "Score / Nombre de grilles générées";
			// 
			// scoreLabel
			// 
			this.scoreLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.scoreLabel.ForeColor = System.Drawing.Color.Blue;
			this.scoreLabel.Location = new System.Drawing.Point(152, 16);
			this.scoreLabel.Name = "scoreLabel";
			this.scoreLabel.Size = new System.Drawing.Size(136, 26);
			this.scoreLabel.TabIndex = 0;
			this.scoreLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// chosenLevelRTF
			// 
			this.chosenLevelRTF.BackColor = System.Drawing.SystemColors.Control;
			this.chosenLevelRTF.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.chosenLevelRTF.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chosenLevelRTF.Location = new System.Drawing.Point(16, 72);
			this.chosenLevelRTF.Multiline = false;
			this.chosenLevelRTF.Name = "chosenLevelRTF";
			this.chosenLevelRTF.ReadOnly = true;
			this.chosenLevelRTF.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
			this.chosenLevelRTF.Size = new System.Drawing.Size(312, 16);
			this.chosenLevelRTF.TabIndex = 4;
			this.chosenLevelRTF.TabStop = false;
			this.chosenLevelRTF.Text = "";
			this.chosenLevelRTF.WordWrap = false;
			// 
			// GenerationDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(465, 382);
			this.Controls.Add(this.scoreGroupBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.interruptButton);
			this.Controls.Add(this.generateButton);
			this.Controls.Add(this.infosGroupBox);
			this.Controls.Add(this.optionsGroupBox);
			this.Controls.Add(this.difficultyGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "GenerationDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.BDDClosingCB);
			this.difficultyGroupBox.ResumeLayout(false);
			this.difficultyGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.levelTrackBar)).EndInit();
			this.optionsGroupBox.ResumeLayout(false);
			this.infosGroupBox.ResumeLayout(false);
			this.scoreGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		// ============================================================================

		#region "callbacks"
		private void LevelTrackBarCB(Object sender, System.EventArgs e)
		{
			// A trackbar value (range 1 to 11) with no matching ENUM_Level member falls back to
			// BEGINNER.
			if (Enum.IsDefined(typeof(Rating.ENUM_Level), levelTrackBar.Value))
			{
				genParams.Level = (Rating.ENUM_Level) levelTrackBar.Value;
			}
			else
			{
				genParams.Level = Rating.ENUM_Level.BEGINNER;
			}
			// At HARDEST the label asks the user to interrupt the run to get the grid, so the
			// score box becomes active.
			if (genParams.Level == Rating.ENUM_Level.HARDEST)
			{
				infosLabel.Text = "Cliquer sur Générer puis sur Interrompre pour obtenir la grille dont le score s'affiche ci-dessous.";
				scoreGroupBox.Enabled = true;
			}
			else
			{
				infosLabel.Text = defaultInfos;
				scoreGroupBox.Enabled = false;
			}
			UpdateRTFLevel(genParams.Level);
		}
		private void SymCheckBoxCB(Object sender, System.EventArgs e)
		{
			genParams.Symmetry = symCheckBox.Checked;
		}
		private void DiagCheckBoxCB(Object sender, System.EventArgs e)
		{
			genParams.Diagonal = diagCheckBox.Checked;
		}
		private void GenerateButtonCB(Object sender, System.EventArgs e)
		{
			if (Generate != null)
			{
				// The inputs are locked before the thread starts, so the user cannot change the
				// options during a run.
				DisableBDD();
				generatorThread = new Thread(new ThreadStart(Generate));
				generatorThread.Name = "Generator";
				generatorThread.Start();
				generatorTimer.Start();
			}
		}
		private void InterruptButtonCB(Object sender, System.EventArgs e)
		{
			// Sets the flag only; the dialog stays open until the timer sees that the thread has
			// ended.
			genParams.Aborted = true;
		}
		
		private void BDDClosingCB(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Closing while the generator runs interrupts it, as Interrupt does; the timer closes
			// the dialog once the thread has ended.
			if (generatorThread != null && generatorThread.IsAlive)
			{
				genParams.Aborted = true;
				e.Cancel = true;
				return;
			}
			scoreLabel.Text = "";
		}
		private void GeneratorTimerCB(Object sender, System.EventArgs e)
		{
			if(generatorThread.IsAlive)
			{
				// The title is replaced on every tick while the worker runs; EnableBDD restores it
				// afterwards.
				Text = String.Format("Générateur de grilles ({0} grilles par seconde)", genParams.GridInstantNbPerSec);
				if(genParams.Level == Rating.ENUM_Level.HARDEST)
				{
					// Shows "MinRate / GridTotalNb", for example "42 / 1000".
					scoreLabel.Text = genParams.MinRate + " / " + genParams.GridTotalNb;
					return;
				}
			}
			else
			{
				generatorTimer.Stop();			
				EnableBDD();
				// Works out to OK unless the run was aborted below HARDEST; an aborted HARDEST run
				// still returns OK so its grid can be used. Setting DialogResult closes a modal
				// form, and because the thread is dead by then, the closing handler clears the
				// score.
				if ((!genParams.Aborted) || (genParams.Aborted && genParams.Level == Rating.ENUM_Level.HARDEST))
				{
					DialogResult = DialogResult.OK;
				}
				else
				{
					DialogResult = DialogResult.Cancel;
				}
			}
		}

		private void UpdateDialog()
		{
			// The cast needs Level to lie within 1 to 11, or the TrackBar throws; a changed value
			// also fires LevelTrackBarCB.
			levelTrackBar.Value = (int) genParams.Level;
			UpdateRTFLevel(genParams.Level);
			symCheckBox.Checked = genParams.Symmetry;
			diagCheckBox.Checked = genParams.Diagonal;
		}
		private void UpdateRTFLevel(Rating.ENUM_Level level)
		{
			// Resetting to the prefix first stops successive level descriptions from piling up.
			chosenLevelRTF.Rtf = defaultRTF;
			chosenLevelRTF.AppendText(
				Rating.GetLevelDescription(level), 
				new Font(this.Font, FontStyle.Bold), 
				Utils.CustomRTB.ENUM_RTFColor.Blue
				);
		}
		private void EnableBDD()
		{
			Text = windowTitle;
			generateButton.Enabled = true;
			interruptButton.Enabled = false;
			cancelButton.Enabled = true;
			difficultyGroupBox.Enabled = true;
			optionsGroupBox.Enabled = true;
		}
		/// <summary>
		/// While the generator runs, Interrupt is the only enabled button.
		/// </summary>
		private void DisableBDD()
		{
			generateButton.Enabled = false;
			interruptButton.Enabled = true;
			cancelButton.Enabled = false;
			difficultyGroupBox.Enabled = false;
			optionsGroupBox.Enabled = false;
		}
		#endregion
		// ============================================================================
		#endregion
	}
}
