using System;
using System.Collections.Generic;
using System.Diagnostics;
using Data;
using Resolution;

namespace Generation
{
    /// <summary>
    /// Générateur de grilles : une grille pleine tirée au hasard, dont on retire des cases tant que
    /// la solution reste unique et que le niveau ne dépasse pas celui demandé. Il travaille sur sa
    /// propre grille et son propre solveur.
    /// </summary>
    public class Generator
    {
        private GenParams genParams;
        private DataGrid2D generatedGrid;
        private DataGrid2D grid;
        private Solver2D solver;
        private Random random;

        // statistiques de génération
        private Stopwatch watch;
        private long lastSecond;
        private int lastSecondTotalNb;

        public Generator()
        {
            genParams = new GenParams();
            generatedGrid = new DataGrid2D();
            grid = new DataGrid2D();
            solver = new Solver2D(grid);
            random = new Random();
        }

        public GenParams Params { get { return genParams; } }

        public DataGrid2D GeneratedGrid { get { return generatedGrid; } }

        /// <summary>
        /// Génère des grilles jusqu'à en obtenir une du niveau demandé, ou, au niveau le plus dur
        /// possible, garde la mieux notée jusqu'à l'interruption.
        /// </summary>
        public void Generate()
        {
            bool hardest = genParams.Level == Rating.ENUM_Level.HARDEST;
            genParams.Aborted = false;
            genParams.GridTotalNb = 0;
            genParams.MinRate = 0;
            watch = Stopwatch.StartNew();
            lastSecond = 0;
            lastSecondTotalNb = 0;

            // une grille entière est retirée avant de regarder l'interruption au niveau le plus
            // dur, pour qu'il y ait toujours une grille à rendre
            while (!genParams.Aborted)
            {
                byte[] cells = new byte[81];
                FillCells(cells, 0);
                for (int i = 0; i < 81; ++i)
                    grid.SetDataCell(i, cells[i], DataCell.ENUM_State.SINGLE);

                foreach (int i in ShuffledCells())
                {
                    if (genParams.Aborted && !hardest)
                        return;
                    // en symétrie, la case et sa symétrique par rapport au centre partent ensemble
                    int j = genParams.Symmetry ? 80 - i : i;
                    grid.SetDataCell(i, 0, DataCell.ENUM_State.FREE);
                    grid.SetDataCell(j, 0, DataCell.ENUM_State.FREE);
                    solver.Reset();
                    if (solver.GetSolutionsNb(2) != 1 || (!hardest && Rate() > genParams.Level))
                    {
                        grid.SetDataCell(i, cells[i], DataCell.ENUM_State.SINGLE);
                        grid.SetDataCell(j, cells[j], DataCell.ENUM_State.SINGLE);
                    }
                }

                solver.Reset();
                Rating.ENUM_Level level = Rate();
                if (hardest && solver.GetGridRate() > genParams.MinRate)
                {
                    genParams.MinRate = solver.GetGridRate();
                    generatedGrid.DeepCopy(grid);
                }
                else if (!hardest && level == genParams.Level)
                {
                    generatedGrid.DeepCopy(grid);
                    return;
                }
            }
        }

        /// <summary>
        /// Note la grille en cours et met à jour les statistiques.
        /// </summary>
        private Rating.ENUM_Level Rate()
        {
            solver.RateGrid();
            genParams.GridTotalNb++;
            long second = watch.ElapsedMilliseconds / 1000;
            if (second > lastSecond)
            {
                genParams.GridInstantNbPerSec = (int)((genParams.GridTotalNb - lastSecondTotalNb) / (second - lastSecond));
                genParams.GridMeanNbPerSec = (int)(genParams.GridTotalNb / second);
                lastSecond = second;
                lastSecondTotalNb = genParams.GridTotalNb;
            }
            return solver.GetGridLevel();
        }

        /// <summary>
        /// Cases à retirer, dans un ordre au hasard ; en symétrie, la première moitié et le centre.
        /// </summary>
        private List<int> ShuffledCells()
        {
            List<int> order = new List<int>();
            for (int i = 0; i < (genParams.Symmetry ? 41 : 81); ++i)
                order.Insert(random.Next(order.Count + 1), i);
            return order;
        }

        /// <summary>
        /// Remplit au hasard les cases à partir de la case index, par retour arrière ; en
        /// Sudoku X, les deux grandes diagonales tiennent aussi les chiffres 1 à 9.
        /// </summary>
        private bool FillCells(byte[] cells, int index)
        {
            if (index == 81)
                return true;
            List<byte> digits = new List<byte>();
            for (byte digit = 1; digit <= 9; ++digit)
                digits.Insert(random.Next(digits.Count + 1), digit);

            foreach (byte digit in digits)
            {
                if (IsAllowed(cells, index, digit))
                {
                    cells[index] = digit;
                    if (FillCells(cells, index + 1))
                        return true;
                }
            }
            cells[index] = 0;
            return false;
        }

        private bool IsAllowed(byte[] cells, int index, byte digit)
        {
            int row = index / 9, col = index % 9;
            for (int i = 0; i < index; ++i)
            {
                int r = i / 9, c = i % 9;
                bool sameUnit = r == row || c == col || (r / 3 == row / 3 && c / 3 == col / 3)
                    || (genParams.Diagonal && ((r == c && row == col) || (r + c == 8 && row + col == 8)));
                if (sameUnit && cells[i] == digit)
                    return false;
            }
            return true;
        }
    }
}
