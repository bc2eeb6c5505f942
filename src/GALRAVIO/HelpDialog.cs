namespace GALRAVIO
{
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Constants;

    /// <summary>
    /// Fenêtre d'aide : le texte du fichier d'aide livré dans le dossier "aide".
    /// </summary>
    public class HelpDialog : Form
    {
        public const string HELP_FILE = "aide.txt";

        public HelpDialog()
        {
            TextBox textBox = new TextBox();
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Vertical;
            textBox.BackColor = Constants.FORM_BACK_COLOR;
            textBox.Font = new Font("", 10);
            textBox.Dock = DockStyle.Fill;

            // sans fichier d'aide, la fenêtre reste vide
            string file = Path.Combine(Constants.HELP_DIR, HELP_FILE);
            if (File.Exists(file))
                textBox.Text = File.ReadAllText(file);

            this.Controls.Add(textBox);
            this.Text = "Aide sur Sudoku 3D Pro";
            this.Size = new Size(640, 520);
            this.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
