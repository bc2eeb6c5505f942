namespace GALRAVIO
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Data;
    using Utils;
    using Constants;

    /// <summary>
    /// Barre au-dessus de la grille : les chiffres 1 à 9, la gomme et les modes de saisie (stylo,
    /// crayon, hypothèse). Le bouton choisi prend la couleur du mode.
    /// </summary>
    public class TopButtonsPanel : Panel
    {
        private DataSelected dataSelected;
        private Grid2D grid;

        /// <summary>
        /// Boutons des chiffres, indexés par leur chiffre ; 0 est la gomme.
        /// </summary>
        private Button[] numberButtons;
        private Button[] modeButtons;

        public TopButtonsPanel(DataSelected dataSelected, Grid2D grid)
        {
            this.dataSelected = dataSelected;
            this.grid = grid;

            int x = 4;
            numberButtons = new Button[10];
            for (byte i = 1; i <= 10; ++i)
            {
                byte number = (byte)(i % 10);
                numberButtons[number] = AddButton(number == 0 ? "Effacer" : number.ToString(), number, ref x);
                numberButtons[number].Click += new EventHandler(NumberButtonCB);
            }

            x += 16;
            modeButtons = new Button[]
            {
                AddButton("Stylo", DataSelected.ENUM_UserMode.PEN, ref x),
                AddButton("Crayon", DataSelected.ENUM_UserMode.PENCIL, ref x),
                AddButton("Hypothèse", DataSelected.ENUM_UserMode.TRIAL, ref x)
            };
            foreach (Button button in modeButtons)
                button.Click += new EventHandler(ModeButtonCB);

            UpdateButtons();
        }

        /// <summary>
        /// Montre la sélection de l'utilisateur.
        /// </summary>
        public void Update(Observable observable, Object arg)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Saisie d'une nouvelle grille : les chiffres sont des cases imposées, sans mode.
        /// </summary>
        public void SwitchToNewGrid()
        {
            dataSelected.Mode = DataSelected.ENUM_UserMode.ENTER;
            UpdateButtons();
        }

        /// <summary>
        /// Résolution d'une grille : les modes reviennent, le stylo par défaut.
        /// </summary>
        public void SwitchToSolveGrid()
        {
            if (dataSelected.Mode == DataSelected.ENUM_UserMode.ENTER)
                dataSelected.Mode = DataSelected.ENUM_UserMode.PEN;
            UpdateButtons();
        }

        /// <summary>
        /// La roulette fait défiler les chiffres 1 à 9 puis la gomme.
        /// </summary>
        public void MouseWheelChanged(MouseEventArgs e)
        {
            dataSelected.Number = (byte)((dataSelected.Number + (e.Delta > 0 ? 1 : 9)) % 10);
            dataSelected.SetChanged();

            if (dataSelected.Active && grid.ClientRectangle.Contains(grid.PointToClient(Control.MousePosition)))
                grid.ForceAnimateCell();
        }

        private Button AddButton(string text, object tag, ref int x)
        {
            Button button = new Button();
            button.Text = text;
            button.Tag = tag;
            button.Font = Constants.BUTTON_FONT;
            button.Location = new Point(x, 2);
            button.Size = new Size(text.Length == 1 ? 32 : 16 + 11 * text.Length, 32);
            x += button.Width + 2;
            this.Controls.Add(button);
            return button;
        }

        private void UpdateButtons()
        {
            foreach (Button button in numberButtons)
                button.BackColor = (byte)button.Tag == dataSelected.Number ? dataSelected.Color : Constants.BUTTON_BACK_COLOR;

            foreach (Button button in modeButtons)
            {
                button.Visible = dataSelected.Mode != DataSelected.ENUM_UserMode.ENTER;
                button.BackColor = (DataSelected.ENUM_UserMode)button.Tag == dataSelected.Mode ? dataSelected.Color : Constants.BUTTON_BACK_COLOR;
            }
        }

        private void NumberButtonCB(object sender, EventArgs e)
        {
            dataSelected.Number = (byte)((Button)sender).Tag;
            dataSelected.Active = true;
            dataSelected.SetChanged();
        }

        private void ModeButtonCB(object sender, EventArgs e)
        {
            dataSelected.Mode = (DataSelected.ENUM_UserMode)((Button)sender).Tag;
            dataSelected.SetChanged();
        }
    }
}
