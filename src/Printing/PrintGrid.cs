using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Data;
using GALRAVIO;

namespace Printing
{
    /// <summary>
    /// Grille 2D destinée à l'impression.
    /// </summary>
    public class PrintGrid : AbstractGrid
    {
        /// <summary>
        /// Origine de la grille.
        /// </summary>
        private Point origin;

        /// <summary>
        /// Taille de la grille.
        /// </summary>
        private Size size;



        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="dataGrid">grille associée à la grille graphique</param>
        /// <param name="origin">coordonnées de l'origine dans l'image à sauver</param>
        /// <param name="size">taille de l'image à sauver</param>
        public PrintGrid(DataGrid2D dataGrid, Point origin, Size size)
            :base(dataGrid)
        {
            //spécification des coordonnées d'affichage de la grille
            this.dataGrid = dataGrid;
            this.origin = origin;
            this.size = size;

            //construction des cellules de la grille
            cell = new PrintCell[N2, N2];
            for (int bloc_I = 0; bloc_I < N2; ++bloc_I)
            {
                for (int lett_I = 0; lett_I < N2; ++lett_I)
                {
                    cell[bloc_I, lett_I] = new PrintCell();
                }
            }
        }


        /// <summary>
        /// Ecriture d'une image de la grille pour imprimante
        /// </summary>
        /// <param name="g">graphique sur lequel écrire l'image à envoyer à la haute résolution</param>
        internal override void Draw(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            //on met à jour le dessin du fond et des cellules de la grille
            UpdateGrid();
            UpdateCells();

            //dessin du fond de grille
            if (gridBitmap != null) gridBitmap.Dispose();
            gridBitmap = new Bitmap(size.Width, size.Height);
            Graphics gc = Graphics.FromImage(gridBitmap);
            gc.SmoothingMode = SmoothingMode.AntiAlias;
            gc.TextRenderingHint = TextRenderingHint.AntiAlias;
            // The bold lines are drawn before the thin lines, so the thin 1 px lines are drawn
            // over them.
            gc.DrawPath(boldPen, boldPath);
            gc.DrawPath(normalPen, normalPath);

            //dessin des contenus des cellules
            for (int bloc_I = 0; bloc_I < (N2); ++bloc_I)
            {
                for (int lett_I = 0; lett_I < (N2); ++lett_I)
                {
                    cell[bloc_I, lett_I].Redraw(gc);
                }
            }

            gc.Dispose();
            g.DrawImage(gridBitmap, origin.X, origin.Y, size.Width, size.Height);
        }

    }  //fin de la classe PrintGrid  

}  //fin du namespace Printing
