using System.Drawing;
using System.Windows.Forms;

namespace GALRAVIO
{
    /// <summary>
    /// Classe mère des panneaux des onglets du bas de la fenêtre principale.
    /// </summary>
    public abstract class AbstractBottomPanel : Panel
    {
        /// <summary>
        /// Ajoute la zone de texte en lecture seule qui remplit le panneau, sur le fond donné.
        /// </summary>
        protected TextBox AddTextBox(Color backColor)
        {
            TextBox textBox = new TextBox();
            textBox.Font = new Font("", 12, FontStyle.Regular);
            textBox.BackColor = backColor;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Vertical;
            textBox.Multiline = true;
            textBox.BorderStyle = BorderStyle.None;
            textBox.Dock = DockStyle.Fill;
            this.Controls.Add(textBox);
            return textBox;
        }
    }
}
