using System.Drawing;
using System.Windows.Forms;

namespace GALRAVIO
{
    /// <summary>
    /// Window (with graphical components) defining a panel at the bottom of the application.
    /// </summary>
    public class InfosBottomPanel : AbstractBottomPanel
    {
        /// <summary>
        /// Cells per slice side; the total shown is N2 * N2, so 81.
        /// </summary>
        private const int N2 = 9;
        private const int LINES_NB = 2;

        private TextBox textBox;
        /// <summary>
        /// Holds both display lines so that setting one line keeps the other on screen.
        /// </summary>
        private string[] lines;

        /// <summary>
        /// Creates the panel.
        /// </summary>
        public InfosBottomPanel()
        {
            this.SuspendLayout();

            textBox = AddTextBox(Color.AliceBlue);

            this.ResumeLayout(false);

            // Sized to LINES_NB, which covers index 0 (filled cells) and index 1 (level and
            // score).
            lines = new string[LINES_NB] { "", "" };

            Initialize();

        }

        /// <summary>
        /// Sets number of initial filled cells to given value.
        /// </summary>
        /// <param name="number">number to set.</param>
        public void SetFilledCellsNb(int number)
        {
            lines[0] = string.Format("Nombre de cases remplies d'origine : {0}/{1}", number, N2 * N2);
            // The whole Lines array is reassigned, so both lines are shown again each time.
            textBox.Lines = lines;
        }

        /// <summary>
        /// Sets level and score to given words.
        /// </summary>
        /// <param name="level">level code word.</param>
        /// <param name="score">score.</param>
        public void SetLevelAndScore(string level, int score)
        {
            lines[1] = string.Format("Cette grille est de niveau {0} (score : {1})", level, score);
            textBox.Lines = lines;
        }

        /// <summary>
        /// Clears all informations.
        /// </summary>
        public void ClearInfos()
        {
            // The stored lines go too, so the next setter shows only the new grid's information.
            lines = new string[LINES_NB] { "", "" };
            textBox.Clear();
        }

        /// <summary>
        /// Initializes this object.
        /// </summary>
        private void Initialize()
        {
            // Shows "0/81" until a grid is loaded. The level line stays empty until
            // SetLevelAndScore is called.
            SetFilledCellsNb(0);
        }
    }
}
