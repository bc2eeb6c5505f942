/*
 * A modal dialog for picking how the grid is solved: a full solution (FAST) or a step-by-step one
 * (NORMAL), with a checkbox that turns step-by-step into OPTIMIZED. The constructor's key sets the
 * initial control state. The click and check callbacks then keep solvingKey matched to the
 * controls, and the caller reads SolvingKey once the dialog returns OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Mogre;

namespace Resolution
{
	// Résolution ou pas-à-pas, version rapide ou normale ?
	public class FullSoluceDialog : Form
	{
		/// <summary>
		/// The current choice, seeded by the constructor and rewritten by every callback.
		/// </summary>
		private Solver2D.ENUM_SolvingKey solvingKey;
		/// <summary>
		/// Official variables
		/// </summary>
		private RadioButton	fullSoluceRButton;
		private RadioButton	fullStepSoluceRButton;
		private Button	solveButton;
		private Button	cancelButton;
		private CheckBox	optimCBox;
		private Label	optionsCommentLabel;
		private GroupBox	groupBox;
		/// <summary>
		/// Necessary variable for the designer
		/// </summary>
		private System.ComponentModel.Container components;

		public FullSoluceDialog(Solver2D.ENUM_SolvingKey solvingKey)
			: base()
		{
			this.solvingKey = solvingKey;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, because UpdateDialog uses the controls it creates.
			CustomInitializeComponent();
		}

		// A property to get the resolution chosen by the user
		public Solver2D.ENUM_SolvingKey SolvingKey
		{
			get { return solvingKey; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Set component properties for the modal dialog
		/// </summary>
		private void CustomInitializeComponent()
		{
			this.AcceptButton = this.solveButton;
			this.CancelButton = this.cancelButton;
			this.solveButton.DialogResult = DialogResult.OK;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			// Update the check status of buttons
			UpdateDialog();
		}

		/// <summary>
		/// Update the dialog state for radio buttons
		/// </summary>
		private void UpdateDialog()
		{
			// Setting a radio button's Checked does not raise Click, so solvingKey is not
			// overwritten. For OPTIMIZED, checking the box raises CheckedChanged, and optimCBoxCB
			// writes the same OPTIMIZED value back.
			switch (this.solvingKey)
			{
				case Solver2D.ENUM_SolvingKey.FAST:
					this.fullSoluceRButton.Checked = true;
					this.optimCBox.Enabled = false;
					this.optimCBox.Checked = false;
					this.optionsCommentLabel.Hide();
					break;
				case Solver2D.ENUM_SolvingKey.NORMAL:
					this.optimCBox.Enabled = true;
					this.optimCBox.Checked = false;
					this.optionsCommentLabel.Show();
					this.fullStepSoluceRButton.Checked = true;
					break;
				case Solver2D.ENUM_SolvingKey.OPTIMIZED:
					this.optimCBox.Enabled = true;
					this.optimCBox.Checked = true;
					this.optionsCommentLabel.Show();
					this.fullStepSoluceRButton.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Create controls
		/// </summary>
		private void InitializeComponent()
		{
			this.fullSoluceRButton = new RadioButton();
			this.fullStepSoluceRButton = new RadioButton();
			this.solveButton = new Button();
			this.cancelButton = new Button();
			this.optimCBox = new CheckBox();
			this.optionsCommentLabel = new Label();
			this.groupBox = new GroupBox();

			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			this.fullSoluceRButton.FlatStyle = FlatStyle.System;
			this.fullSoluceRButton.Location = new System.Drawing.Point(19, 9);
			this.fullSoluceRButton.Name = "fullSoluceRButton";
			this.fullSoluceRButton.Size = new System.Drawing.Size(365, 28);
			this.fullSoluceRButton.TabIndex = 0;
			this.fullSoluceRButton.Text = "Solution complète";
			this.fullSoluceRButton.Click += new System.EventHandler(this.fullSoluceRButtonCB);
			this.fullStepSoluceRButton.FlatStyle = FlatStyle.System;
			this.fullStepSoluceRButton.Location = new System.Drawing.Point(19, 40);
			this.fullStepSoluceRButton.Name = "fullStepSoluceRButton";
			this.fullStepSoluceRButton.Size = new System.Drawing.Size(365, 28);
			this.fullStepSoluceRButton.TabIndex = 1;
			this.fullStepSoluceRButton.Text = "Solution complète expliquée graphiquement pas à pas";
			this.fullStepSoluceRButton.Click += new System.EventHandler(this.fullStepSoluceRButtonCB);
			this.solveButton.FlatStyle = FlatStyle.System;
			this.solveButton.Location = new System.Drawing.Point(192, 208);
			this.solveButton.Name = "solveButton";
			this.solveButton.Size = new System.Drawing.Size(86, 28);
			this.solveButton.TabIndex = 4;
			this.solveButton.Text = "Résoudre";
			this.cancelButton.FlatStyle = FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(298, 208);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(86, 28);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Annuler";
			this.optimCBox.FlatStyle = FlatStyle.System;
			this.optimCBox.Location = new System.Drawing.Point(19, 72);
			this.optimCBox.Name = "optimCBox";
			this.optimCBox.Size = new System.Drawing.Size(360, 24);
			this.optimCBox.TabIndex = 2;
			this.optimCBox.Text = "Solution optimisée";
			this.optimCBox.CheckedChanged += new System.EventHandler(this.optimCBoxCB);
			this.optionsCommentLabel.FlatStyle = FlatStyle.System;
			this.optionsCommentLabel.ForeColor = System.Drawing.Color.Green;
			this.optionsCommentLabel.Location = new System.Drawing.Point(16, 24);
			this.optionsCommentLabel.Name = "optionsCommentLabel";
			this.optionsCommentLabel.Size = new System.Drawing.Size(336, 37);
			this.optionsCommentLabel.TabIndex = 3;
			this.optionsCommentLabel.Text = "Cliquez sur \"Résoudre\" puis appuyer sur F7 à chaque étape de la résolution.";
			this.groupBox.Controls.Add(this.optionsCommentLabel);
			this.groupBox.FlatStyle = FlatStyle.System;
			this.groupBox.Location = new System.Drawing.Point(16, 112);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(368, 71);
			this.groupBox.TabIndex = 6;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Infos";

			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(400, 250);
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.fullSoluceRButton);
			this.Controls.Add(this.fullStepSoluceRButton);
			this.Controls.Add(this.optimCBox);
			this.Controls.Add(this.solveButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FullSoluceDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Résolution de la grille";

			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Callbacks
		/// </summary>
		private void fullSoluceRButtonCB(object sender, EventArgs e)
		{
			// The box is disabled but keeps its check state, so switching back to step-by-step
			// recovers NORMAL or OPTIMIZED from it.
			this.optimCBox.Enabled = false;
			this.optionsCommentLabel.Hide();
			this.solvingKey = Solver2D.ENUM_SolvingKey.FAST;
		}

		private void fullStepSoluceRButtonCB(object sender, EventArgs e)
		{
			this.optimCBox.Enabled = true;
			this.optionsCommentLabel.Show();
			if (this.optimCBox.Checked == true)
				this.solvingKey = Solver2D.ENUM_SolvingKey.OPTIMIZED;
			else
				this.solvingKey = Solver2D.ENUM_SolvingKey.NORMAL;
		}

		private void normalRButtonCB(object sender, EventArgs e)
		{
			 this.solvingKey = Solver2D.ENUM_SolvingKey.NORMAL;
		}

		private void optimRButtonCB(object sender, EventArgs e)
		{
			this.solvingKey = Solver2D.ENUM_SolvingKey.OPTIMIZED;
		}

		/// <summary>
		/// Only reachable in step-by-step mode, since the box is disabled under FAST.
		/// </summary>
		private void optimCBoxCB(object sender, EventArgs e)
		{
			if (this.optimCBox.Checked == true)
				this.solvingKey = Solver2D.ENUM_SolvingKey.OPTIMIZED;
			else
				this.solvingKey = Solver2D.ENUM_SolvingKey.NORMAL;
		}
	}
}
