/*
 * Builds the About window from two pictures in the images folder, a text label and an OK button.
 * Each picture box comes from AddImage, and the order in which the constructor adds the controls
 * decides how their docking shares the window.
 */
namespace GALRAVIO
{
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Constants;

    /// <summary>
    /// Fenêtre "A propos" : les images du dossier "images" et la version du programme.
    /// </summary>
    public class AboutDialog : Form
    {
        public AboutDialog()
        {
            PictureBox title = AddImage(Constants.ABOUT_TITLE_IMAGE_FILE, DockStyle.Top);
            PictureBox image = AddImage(Constants.ABOUT_IMAGE_FILE, DockStyle.Left);

            Label label = new Label();
            label.Text = "Sudoku 3D Pro 1.1.1\n\nUn programme de Sudoku : saisie, génération, résolution"
                         + " complète, pas à pas ou par astuces, et notation des grilles.";
            label.Font = new Font("", 10);
            label.Dock = DockStyle.Fill;
            label.Padding = new Padding(10);

            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Dock = DockStyle.Bottom;

            // Docking lays out the last-added control first, so the button takes the bottom edge,
            // the title the top, the image the left, and the label, added first, fills what is
            // left.
            this.Controls.Add(label);
            this.Controls.Add(image);
            this.Controls.Add(title);
            this.Controls.Add(okButton);
            // Enter presses OK, and its DialogResult closes the dialog when it is shown modally.
            this.AcceptButton = okButton;
            this.BackColor = Constants.FORM_BACK_COLOR;
            this.Text = "A propos de Sudoku 3D Pro";
            this.Size = new Size(480, 320);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Image du dossier "images" ; sans le fichier, la place reste vide.
        /// </summary>
        private PictureBox AddImage(string fileName, DockStyle dock)
        {
            PictureBox pictureBox = new PictureBox();
            // AutoSize makes the box take the size of its image, so the picture sets the width or
            // height its docked edge uses.
            pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            pictureBox.Dock = dock;
            string file = Path.Combine(Constants.IMAGES_DIR, fileName);
            if (File.Exists(file))
                pictureBox.Image = Image.FromFile(file);
            return pictureBox;
        }
    }
}
