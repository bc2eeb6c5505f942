using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Data;

namespace GALRAVIO
{
    /// <summary>
    /// Classe abstraite dont héritent les différents types de grilles du jeu, affichées.
    /// </summary>
    public abstract class AbstractGrid : Panel
    {
        /// <summary>
        /// La grille 2D de référence.
        /// </summary>
        protected DataGrid2D dataGrid;         //passage par référence




        #region " GESTION DE L'AFFICHAGE DES GRILLES "

        //contenu de la grille
        protected Bitmap gridBitmap;           //contenu de l'affichage de la grille

        //définition d'une grille de cellules affichées.
        protected const int N = 3;
        protected const int N2 = 9;

        protected AbstractCell[,] cell;     //tableau de cellules, associé à la grille affichée


        //grille épaisse affichée en fond
        public const int BLOCK_THICKNESS = 3; //épaisseur des traits épais (px)
        protected Pen boldPen;               //objet pour tracer la grille épaisse en fond
        protected Point[] gridBoldPts;       //chemin du tracé de la grille épaisse en fond
        protected GraphicsPath boldPath;     //tracé objet de la grille épaisse en fond

        //grille fine affichée en fond
        public const int gap = 3;           //gap = quantité d'espace constant en serrant la grille
        protected Pen normalPen;           //objet pour tracer la grille fine en fond
        protected Point[] gridNormalPts;   //chemin du tracé de la grille fine en fond
        protected GraphicsPath normalPath; //tracé objet de la grille fine en fond

        #endregion  // GESTION DE L'AFFICHAGE DES GRILLES





        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="dataGrid">grille à manipuler</param>
        public AbstractGrid(DataGrid2D dataGrid)
        {
            this.dataGrid = dataGrid;

            
            //initialisation des styles d'affichage graphique
            normalPen = new Pen(Color.Black, 1.0f);
            boldPen = new Pen(Color.Black, 3.0f);

            //initialisation des chemins des tracés de grille
            boldPath = new GraphicsPath();
            normalPath = new GraphicsPath();
            // 16 points: four bold horizontal lines and four bold vertical lines, two end points
            // each. The horizontal lines use indices 0 to 7 and the vertical lines 8 to 15.
            gridBoldPts = new Point[16];
            // 36 points: nine thin horizontal lines (indices 0 to 17) and nine thin vertical lines
            // (indices 18 to 35). The closing edge is drawn by the bold lines.
            gridNormalPts = new Point[36];

            //définit les extensions de fonctionnalités du contrôle
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
            //redessine quand on redimensionne
            this.SetStyle(ControlStyles.ResizeRedraw, true);
        }


        /// <summary>
        /// Spécifie la taille du panel.
        /// </summary>
        /// <param name="size">taille du panel</param>
        internal void SetSize(Size size)
        {
            this.Size = size;
        }


        internal abstract void Draw(Graphics g);


        /// <summary>
        /// Met à jour le contenu de la grille en fonction de la taille du panel affichant la grille.
        /// </summary>
        protected void UpdateGrid()
        {
            //remise à zéro du stock de lignes
            boldPath.Reset();

            //tracé des lignes horizontales
            for (int i = 0; i < 4; ++i)
            {
                //origine gauche
                gridBoldPts[2 * i].X = 0;
                // The bold lines split the height into thirds. For example, Height 300 gives y =
                // 0, 100, 200 and 300.
                gridBoldPts[2 * i].Y = (int)Math.Round(i * (this.Height / (float)N));
                // The outer lines move inward: +1 at the top and -2 at the bottom. This keeps the
                // 3 px pen inside the panel, so y = 1 and 298 for Height 300.
                if (i == 0) ++gridBoldPts[2 * i].Y;
                if (i == N) gridBoldPts[2 * i].Y -= 2;

                //arrivée droite
                gridBoldPts[2 * i + 1].X = this.Width;
                if (i == N) --gridBoldPts[2 * i + 1].X;
                gridBoldPts[2 * i + 1].Y = gridBoldPts[2 * i].Y;

                //ajout de cette ligne dans le tracé (chemin) de la grille épaisse
                boldPath.StartFigure();
                boldPath.AddLine(gridBoldPts[2 * i], gridBoldPts[2 * i + 1]);
            }

            //tracé des lignes verticales
            for (int i = 0; i < 4; ++i)
            {
                //origine haut
                gridBoldPts[2 * (i + N + 1)].X = (int)Math.Round(i * (this.Width / (float)N));
                if (i == 0) ++gridBoldPts[2 * (i + N + 1)].X;
                if (i == N) gridBoldPts[2 * (i + N + 1)].X -= 2;
                gridBoldPts[2 * (i + N + 1)].Y = 0;

                //arrivée bas
                gridBoldPts[2 * (i + N + 1) + 1].X = gridBoldPts[2 * (i + N + 1)].X;
                gridBoldPts[2 * (i + N + 1) + 1].Y = this.Height;
                if (i == N)
                {
                    --gridBoldPts[2 * (i + N + 1) + 1].Y;
                    if (gridBoldPts[2 * (i + N + 1) + 1].Y <= 0)
                    {  //en cas de toute petite fenêtre
                        // The Y value is kept at least 1, so even a tiny panel shows a visible
                        // segment.
                        gridBoldPts[2 * (i + N + 1) + 1].Y = 1;  //on montre au moins un tout petit bout de ligne
                    }
                }

                //ajout de cette ligne dans le tracé (chemin) de la grille épaisse
                boldPath.StartFigure();
                boldPath.AddLine(gridBoldPts[2 * (i + N + 1)],
                                    gridBoldPts[2 * (i + N + 1) + 1]);
            }


            //remise à zéro du stock de lignes
            normalPath.Reset();

            //tracé des lignes horizontales
            for (int i = 0; i < N2; ++i)
            {
                //origine gauche
                gridNormalPts[2 * i].X = 0;
                // The thin lines split the height into ninths. For example, Height 270 gives y =
                // 0, 30, ..., 240.
                gridNormalPts[2 * i].Y = (int)Math.Round(i * (this.Height / (float)N2));

                //arrivée droite
                gridNormalPts[2 * i + 1].X = this.Width;
                gridNormalPts[2 * i + 1].Y = gridNormalPts[2 * i].Y;

                //ajout de cette ligne dans le tracé (chemin) de la grille fine
                normalPath.StartFigure();
                normalPath.AddLine(gridNormalPts[2 * i], gridNormalPts[2 * i + 1]);
            }

            //tracé des lignes verticales
            for (int i = 0; i < N2; ++i)
            {
                //origine haut
                gridNormalPts[2 * (i + N2)].X = (int)Math.Round(i * (this.Width / (float)N2));
                gridNormalPts[2 * (i + N2)].Y = 0;

                //arrivée bas
                gridNormalPts[2 * (i + N2) + 1].X = gridNormalPts[2 * (i + N2)].X;
                gridNormalPts[2 * (i + N2) + 1].Y = this.Height;

                //ajout de cette ligne dans le tracé (chemin) de la grille fine
                normalPath.StartFigure();
                normalPath.AddLine(gridNormalPts[2 * (i + N2)],
                                    gridNormalPts[2 * (i + N2) + 1]);
            }
        }


        /// <summary>
        /// Met à jour le contenu des cellules en fonction de la taille du panel affichant la grille.
        /// </summary>
        /// <remarks>
        /// En l'état actuel, les cellules sont totalement indépendantes, aucune condition n'est testée
        /// avant d'appeler le menu contextuel... Les cellules 3D devront être liées, pour un affichage
        /// groupé, ainsi que pour l'appel du menu contextuel.
        /// </remarks>
        protected void UpdateCells()
        {
            Point pos;         //coordonnée du point haut-gauche d'une cellule
            pos = new Point();
            Size uSize;        //taille d'une cellule de grille
            uSize = new Size();
            Size lSize;        //taille de la lettre de la cellule courante
            lSize = new Size();

            //coordonnées de chaque lettre de bloc de la grille
            for (int blocI = 0; blocI < N2; ++blocI)
            {
                //récupération de la coordonnée Y et de la longueur de la cellule
                pos.Y = gridNormalPts[2 * blocI].Y + 1 + gap;
                if (blocI < (N2 - 1))
                {
                    uSize.Height = gridNormalPts[2 * (blocI + 1)].Y
                                   - gridNormalPts[2 * blocI].Y - 1;
                }
                else
                {
                    // The last row ends at the bottom bold line (point 6, line i = 3) because
                    // there is no tenth thin line.
                    uSize.Height = gridBoldPts[6].Y - gridNormalPts[2 * blocI].Y - 1;
                }

                // Rows next to a bold line lose extra pixels. The first row loses 2 because of the
                // outer edge. The last row of a block loses 1 at its bottom, and the first row of
                // an inner block moves down 1. For example, row 0 at Height 270: height 30 - 1 - 2
                // = 27.
                if (blocI == 0)
                {
                    pos.Y += 2;
                    uSize.Height -= 2;
                }
                else if ((blocI + 1) % N == 0)
                {
                    --uSize.Height;
                }
                else if (blocI % N == 0)
                {
                    ++pos.Y;
                    --uSize.Height;
                }
                // The letter area is the cell minus twice the bold thickness. For example, 27 - 6
                // = 21.
                lSize.Height = uSize.Height - 2 * BLOCK_THICKNESS;


                //parcours par cellules
                for (int lettI = 0; lettI < N2; ++lettI)
                {
                    //récupération de la coordonnée X et de la largeur de la cellule
                    pos.X = gridNormalPts[2 * (lettI + N2)].X + 1 + gap;
                    if (lettI < (N2 - 1))
                    {
                        uSize.Width = gridNormalPts[2 * (lettI + 1 + N2)].X
                                       - gridNormalPts[2 * (lettI + N2)].X - 1;
                    }
                    else
                    {
                        // The last column ends at the right bold line, whose top point is index 14
                        // (2 * (3 + 4)).
                        uSize.Width = gridBoldPts[14].X - gridNormalPts[2 * (lettI + N2)].X - 1;
                    }

                    if (lettI == 0)
                    {
                        pos.X += 2;
                        uSize.Width -= 2;
                    }
                    else if ((lettI + 1) % N == 0)
                    {
                        --uSize.Width;
                    }
                    else if (lettI % N == 0)
                    {
                        ++pos.X;
                        --uSize.Width;
                    }
                    lSize.Width = uSize.Width - 2 * BLOCK_THICKNESS;

                    //participation au dessin de la lettre si nécessaire
                    cell[blocI, lettI].Update(pos, lSize, uSize,
                        dataGrid.GetDataCell(blocI, lettI));

                }  //fin des lettres

            }  //fin des blocs
        }

    }  //fin de la classe AbstractGrid

}  //fin du namespace GALRAVIO
