using System.Drawing;
using System.Windows.Forms;

namespace GALRAVIO
{
    /// <summary>
    /// Panneau de l'onglet "Solution pas à pas" / "Astuce" : le texte de l'étape ou de l'astuce.
    /// </summary>
    public class SolutionHintBottomPanel : AbstractBottomPanel
    {
        private TextBox textBox;

        public SolutionHintBottomPanel()
        {
            this.SuspendLayout();

            textBox = AddTextBox(Color.FromArgb(255, 255, 192));

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Remplace le texte affiché.
        /// </summary>
        public void DisplayText(string text)
        {
            textBox.Text = text;
        }

        public void ClearText()
        {
            textBox.Clear();
        }
    }
}
