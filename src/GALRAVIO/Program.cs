using System;
using System.Windows.Forms;

namespace GALRAVIO
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée : la fenêtre principale fait toute l'initialisation.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
