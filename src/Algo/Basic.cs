/*
 * Applies candidate-elimination techniques to a 9×9 grid of candidate cells. The techniques are
 * locked candidates in both directions, naked pairs, triples and quads, and hidden pairs, triples
 * and quads. Each public technique scans the rows, columns and blocks of the DataGrid2D given to
 * Initialize, removes candidates directly from the shared DataCell objects, and stops at the first
 * unit where something was removed. Unless the solver's SolvingMode has the SEARCH_RATING flag,
 * each success is also recorded in the Solution as a step with a text explanation and SolutionCell
 * markers: DISABLE on cells that lost candidates and FOCUS on the cells that justify the removal.
 * The subset techniques take the grid's total candidate count by ref and judge success by whether
 * that total dropped. Initialize must run before any technique, because every one of them reads
 * dataGrid.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Data;
using Resolution;

namespace Algo
{
    /// <summary>
    /// One instance is bound to a Solver2D for its whole life. The grid and the step recorder it
    /// works on can be swapped by calling Initialize again, which replaces both references.
    /// </summary>
    public class Basic
    {
        #region Constants

        /// <summary>
        /// Bit flags that select the hidden subset size for HiddenSubset. That method tests PAIR,
        /// then TRIPLE, then QUAD with else-if, so when several bits are set only the smallest
        /// selected size is searched.
        /// </summary>
        [Flags]
        public enum ENUM_HiddenSubsetType : byte
        {
            PAIR = 1,
            TRIPLE = 2,
            QUAD = 4
        }

        /// <summary>
        /// Each size has a STRONG variant and a plain variant. NakedSubset is called with PAIR,
        /// TRIPLE or QUAD and runs the STRONG pass of that size before the plain pass, using only
        /// the first matching size bit. Passing only a STRONG value to NakedSubset matches none of
        /// its three branches (for example 1 &amp; 2, 1 &amp; 8 and 1 &amp; 32 are all zero), so it
        /// returns false.
        /// </summary>
        [Flags]
        public enum ENUM_NakedSubsetType : byte
        {
            STRONG_PAIR = 1,
            PAIR = 2,
            STRONG_TRIPLE = 4,
            TRIPLE = 8,
            STRONG_QUAD = 16,
            QUAD = 32,

            /// <summary>
            /// GROUP_MASK = 2|8|32 = 42 and GROUP_STRONG_MASK = 1|4|16 = 21. ProcessNakedSubset
            /// tests (type &amp; mask) == type, which holds only when type has no bit outside the
            /// mask. For PAIR (2), 2 &amp; 42 = 2 passes the plain test, while 2 &amp; 21 = 0 fails
            /// the strong test.
            /// </summary>
            GROUP_MASK = (PAIR | TRIPLE | QUAD),
            GROUP_STRONG_MASK = (STRONG_PAIR | STRONG_TRIPLE | STRONG_QUAD)
        }

        /// <summary>
        /// Side length of a block. The block span inside a row or column is derived from it as
        /// position - position % N, which gives 0, 3 or 6.
        /// </summary>
        public const int N = 3;
        /// <summary>
        /// Side length of the grid (N * N). Each technique loops over this many rows, columns and
        /// blocks.
        /// </summary>
        public const int N2 = 9;

        #endregion

        #region Variables

        /// <summary>
        /// Only SolvingMode is read from it, to skip building explanations and steps when
        /// SEARCH_RATING is set.
        /// </summary>
        private Solver2D solver = null;
        /// <summary>
        /// Grid whose DataCell objects are read and changed in place. It stays null until
        /// Initialize is called.
        /// </summary>
        private DataGrid2D dataGrid = null;
        /// <summary>
        /// Receives one step per successful elimination, except in SEARCH_RATING mode, where
        /// nothing is added.
        /// </summary>
        private Solution solution;

        #endregion

        #region Constructor/destructor

        public Basic(Solver2D solver) : base()
        {
            this.solver = solver;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds the grid and step recorder used by every technique. Calling it again retargets the
        /// same instance at another grid without touching the solver.
        /// </summary>
        public void Initialize(DataGrid2D dataGrid, Solution solution)
        {
            this.dataGrid = dataGrid;
            this.solution = solution;
        }

        /// <summary>
        /// Effectue le raisonnement des candidats verrouillés (bloc vers ligne/colonne).
        /// </summary>
        /// <returns>True si des candidats ont été éliminés, false dans le cas contraire.</returns>
        public bool RowColBlockExcl()
        {
            // For each candidate cell (i, j) and each of its values, checks whether every block
            // cell holding that value lies in row i (first pass) or in column j (second pass). If
            // so, and at least two cells hold it, FindRowColExcl removes the value from the rest
            // of that row or column outside the block. Example: value 5 appears in the block only
            // at (4,3) and (4,5). The row pass on row 4 then removes 5 from row 4, columns 0–2 and
            // 6–8.
            bool result = false;
            int nbBlockCells;
            // multiBlockCells holds the locked cells shown as FOCUS, and modifCells holds the
            // cells that lost the value, shown as DISABLE. Both lists are reused for every value
            // and cleared before they are refilled.
            List<DataCell> multiBlockCells = new List<DataCell>();
            List<DataCell> modifCells = new List<DataCell>();

            // The !result conditions end both loops once an elimination is made, so at most one
            // step is recorded per call.
            for (int i = 0; i < N2 && !result; i++)
            {
                for (int j = 0; j < N2 && !result; j++)
                {
                    DataCell cell = dataGrid.GetDataCell(i, j);
                    if (cell.State == DataCell.ENUM_State.CANDIDATE)
                    {
                        // On prend les cases candidates de la ligne avec le block de la cellule en cours de traitement
                        List<byte> candidates = cell.Candidates;
                        DataCell[] tabRow = dataGrid.GetRowDataCells(i);
                        DataCell[] tabCol = dataGrid.GetColDataCells(j);
                        // blockCells serves both the row pass and the column pass. tabRow and
                        // tabCol are the full lines the value may be removed from, indexed by
                        // position along the line.
                        List<DataCell> blockCells = dataGrid.GetBlockDataCandCells(i, j);

                        foreach (byte cand in candidates)
                        {
                            nbBlockCells = 0;
                            multiBlockCells.Clear();
                            foreach (DataCell cellBlock in blockCells)
                            {
                                if (cellBlock.Candidates.Contains(cand))
                                {
                                    // A single block cell holding the value outside row i means
                                    // the value is not locked to the row. The count is reset to
                                    // zero before breaking, so the test below fails for this
                                    // value.
                                    if (cellBlock.Row == i)
                                    {
                                        nbBlockCells++;
                                        multiBlockCells.Add(cellBlock);
                                    }
                                    else
                                    {
                                        nbBlockCells = 0;
                                        break;
                                    }
                                }
                            }
                            // At least two aligned cells are required; a value held by only one
                            // block cell is not handled by this technique.
                            if (nbBlockCells >= 2)
                            {
                                // result becomes true only if the value was actually present
                                // somewhere in the row outside the block. A lock with nothing to
                                // remove falls through to the next value.
                                result = FindRowColExcl(cand, tabRow, j, modifCells);
                            }

                            if (result)
                            {
                                // Le solveur n'a pas besoin d'obtenir les détails de l'étape
                                if ((solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) != 0)
                                {
                                    // Breaking here leaves result true, so the outer loops still
                                    // stop; only the explanation and the step are skipped.
                                    break;
                                }

                                // The text lists each locked cell as L<row>C<col>, using RealRow
                                // and RealCol plus one, and joins the cells with '-'.
                                StringBuilder explanation = new StringBuilder(String.Format("Candidats verrouillés : [{0}] dans les cases ", cand));
                                foreach (DataCell blockCell in multiBlockCells)
                                {
                                    explanation.AppendFormat("L{0}C{1}-", blockCell.RealRow + 1, blockCell.RealCol + 1);
                                }
                                // Drops the trailing '-'. multiBlockCells holds at least two cells
                                // at this point, so the builder always ends with one.
                                explanation.Remove(explanation.Length - 1, 1);

                                // DISABLE markers come first, for the cells that lost cand,
                                // followed by FOCUS markers for the locked cells.
                                List<SolutionCell> solutionCells = new List<SolutionCell>();
                                foreach (DataCell modifCell in modifCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(modifCell, cand, DataCell.ENUM_Marker.DISABLE);
                                    solutionCells.Add(solutionCell);
                                }
                                foreach (DataCell blockCell in multiBlockCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(blockCell, cand, DataCell.ENUM_Marker.FOCUS);
                                    solutionCells.Add(solutionCell);
                                }

                                solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.ROW_COL_BLOCK_EXCL);

                                break;
                            }
                        }

                        // Leaves the cell loop as soon as the row pass has removed a value, so the
                        // column pass runs only when the row pass found nothing for this cell.
                        if (result)
                        {
                            break;
                        }

                        // Column pass, with the same test as above: every block cell holding cand
                        // must be in column j, and removals go to column j outside this block's
                        // rows.
                        foreach (byte cand in candidates)
                        {
                            nbBlockCells = 0;
                            multiBlockCells.Clear();
                            foreach (DataCell cellBlock in blockCells)
                            {
                                if (cellBlock.Candidates.Contains(cand))
                                {
                                    if (cellBlock.Col == j)
                                    {
                                        nbBlockCells++;
                                        multiBlockCells.Add(cellBlock);
                                    }
                                    else
                                    {
                                        nbBlockCells = 0;
                                        break;
                                    }
                                }
                            }
                            if (nbBlockCells >= 2)
                            {
                                // Passing i as the position makes FindRowColExcl spare the three
                                // rows of this block in column j. For example, i = 5 spares rows 3
                                // to 5.
                                result = FindRowColExcl(cand, tabCol, i, modifCells);
                            }

                            if (result)
                            {
                                // Le solveur n'a pas besoin d'obtenir les détails de l'étape
                                if ((solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) != 0)
                                {
                                    break;
                                }

                                StringBuilder explanation = new StringBuilder(String.Format("Candidats verrouillés : [{0}] dans les cases ", cand));
                                foreach (DataCell blockCell in multiBlockCells)
                                {
                                    explanation.AppendFormat("L{0}C{1}-", blockCell.RealRow + 1, blockCell.RealCol + 1);
                                }
                                explanation.Remove(explanation.Length - 1, 1);

                                List<SolutionCell> solutionCells = new List<SolutionCell>();
                                foreach (DataCell modifCell in modifCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(modifCell, cand, DataCell.ENUM_Marker.DISABLE);
                                    solutionCells.Add(solutionCell);
                                }
                                foreach (DataCell blockCell in multiBlockCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(blockCell, cand, DataCell.ENUM_Marker.FOCUS);
                                    solutionCells.Add(solutionCell);
                                }

                                solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.ROW_COL_BLOCK_EXCL);

                                break;
                            }
                        }

                        // Same early exit after the column pass. The !result loop conditions then
                        // end the outer loops as well.
                        if (result)
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Removes val from every cell of the line whose index falls outside the block span that
        /// contains ipos, and collects the changed cells into modifCells, which is cleared first.
        /// The array index is taken as the position along the line, so the array must be ordered by
        /// column for a row and by row for a column. Example: ipos = 7 gives beginBlock 6 and
        /// endBlock 8, so indices 0 to 5 lose val. Returns true if at least one of those cells held
        /// val.
        /// </summary>
        private bool FindRowColExcl(byte val, DataCell[] tabDataCells, int ipos, List<DataCell> modifCells)
        {
            bool result = false;

            int beginBlock = ipos - (ipos % N);
            int endBlock = beginBlock + N - 1;
            int nbDataCell = tabDataCells.Length;

            modifCells.Clear();

            for (int i = 0; i < nbDataCell; i++)
            {
                if (i < beginBlock || i > endBlock)
                {
                    // Only cells that hold val are changed and reported, so modifCells lists
                    // exactly the cells shown as DISABLE.
                    if (tabDataCells[i].Candidates.Contains(val))
                    {
                        tabDataCells[i].RemoveCandidate(val);
                        modifCells.Add(tabDataCells[i]);
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Effectue le raisonnement des candidats verrouillés (ligne/colonne vers bloc).
        /// </summary>
        /// <returns>True si des candidats ont été éliminés, false dans le cas contraire.</returns>
        public bool BlockBlockExcl()
        {
            // Works in the opposite direction to RowColBlockExcl. For each value of candidate cell
            // (i, j), it checks whether any cell of row i outside this block holds the value. If
            // none does, the value in row i is confined to the block, so it is removed from the
            // block's cells in other rows. The second pass does the same with column j. Example:
            // in row 2, value 8 occurs only at (2,6) and (2,7), both in the block spanning columns
            // 6–8. Value 8 then leaves that block's cells in rows 0 and 1.
            bool result = false;
            List<DataCell> modifCells = new List<DataCell>();
            List<DataCell> multiBlockCells = new List<DataCell>();

            for (int i = 0; i < N2 && !result; i++)
            {
                for (int j = 0; j < N2 && !result; j++)
                {
                    DataCell cell = dataGrid.GetDataCell(i, j);
                    if (cell.State == DataCell.ENUM_State.CANDIDATE)
                    {
                        // On prend les cases candidates de la ligne avec le block de la cellule en cours de traitement
                        List<byte> candidates = cell.Candidates;
                        DataCell[] tabRow = dataGrid.GetRowDataCells(i);
                        DataCell[] tabCol = dataGrid.GetColDataCells(j);
                        List<DataCell> blockCells = dataGrid.GetBlockDataCandCells(i, j);

                        foreach (byte cand in candidates)
                        {
                            // Skips the value when it also appears in row i outside the block,
                            // because then the block does not hold every row position for it.
                            if (IsOutsideBlock(cand, tabRow, j))
                            {
                                continue;
                            }

                            int nbBlockCells = 0;
                            multiBlockCells.Clear();
                            foreach (DataCell cellBlock in blockCells)
                            {
                                // Counts the block cells in row i that hold cand. These cells
                                // become the FOCUS cells of the step.
                                if ((cellBlock.Candidates.Contains(cand)) &&
                                    (cellBlock.Row == i))
                                {
                                    nbBlockCells++;
                                    multiBlockCells.Add(cellBlock);
                                }
                            }

                            // With two or more such cells, every other block cell holding cand
                            // loses it. result turns true only if such a cell exists.
                            if (nbBlockCells >= 2)
                            {
                                // Cleared for each qualifying value, so modifCells lists only the
                                // removals made for this value.
                                modifCells.Clear();
                                foreach (DataCell cellBlock in blockCells)
                                {
                                    if ((cellBlock.Candidates.Contains(cand)) &&
                                        (cellBlock.Row != i))
                                    {
                                        cellBlock.RemoveCandidate(cand);
                                        modifCells.Add(cellBlock);
                                        result = true;
                                    }
                                }
                            }

                            if (result)
                            {
                                // Le solveur n'a pas besoin d'obtenir les détails de l'étape
                                if ((solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) != 0)
                                {
                                    // As in RowColBlockExcl, result stays true and only the step
                                    // is skipped in SEARCH_RATING mode.
                                    break;
                                }

                                StringBuilder explanation = new StringBuilder(String.Format("Candidats verrouillés : [{0}] dans les cases ", cand));
                                foreach (DataCell blockCell in multiBlockCells)
                                {
                                    explanation.AppendFormat("L{0}C{1}-", blockCell.RealRow + 1, blockCell.RealCol + 1);
                                }
                                explanation.Remove(explanation.Length - 1, 1);

                                List<SolutionCell> solutionCells = new List<SolutionCell>();
                                foreach (DataCell modifCell in modifCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(modifCell, cand, DataCell.ENUM_Marker.DISABLE);
                                    solutionCells.Add(solutionCell);
                                }
                                foreach (DataCell blockCell in multiBlockCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(blockCell, cand, DataCell.ENUM_Marker.FOCUS);
                                    solutionCells.Add(solutionCell);
                                }

                                solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.BLOCK_BLOCK_EXCL);

                                break;
                            }
                        }

                        // Ends the cell loop after a row-pass success, so the column pass does not
                        // run in the same call.
                        if (result)
                        {
                            break;
                        }

                        foreach (byte cand in candidates)
                        {
                            // Column pass: skips values that are present in column j outside this
                            // block's rows.
                            if (IsOutsideBlock(cand, tabCol, i))
                            {
                                continue;
                            }

                            int nbBlockCells = 0;
                            multiBlockCells.Clear();
                            foreach (DataCell cellBlock in blockCells)
                            {
                                // Counts the block cells in column j that hold cand; these are the
                                // cells reported as FOCUS.
                                if ((cellBlock.Candidates.Contains(cand)) &&
                                    (cellBlock.Col == j))
                                {
                                    nbBlockCells++;
                                    multiBlockCells.Add(cellBlock);
                                }
                            }

                            // Removes cand from the block cells in other columns. No break follows
                            // this pass, and the !result loop conditions end the scan instead.
                            if (nbBlockCells >= 2)
                            {
                                modifCells.Clear();
                                foreach (DataCell cellBlock in blockCells)
                                {
                                    if ((cellBlock.Candidates.Contains(cand)) &&
                                        (cellBlock.Col != j))
                                    {
                                        cellBlock.RemoveCandidate(cand);
                                        modifCells.Add(cellBlock);
                                        result = true;
                                    }
                                }
                            }

                            if (result)
                            {
                                // Le solveur n'a pas besoin d'obtenir les détails de l'étape
                                if ((solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) != 0)
                                {
                                    break;
                                }

                                StringBuilder explanation = new StringBuilder(String.Format("Candidats verrouillés : [{0}] dans les cases ", cand));
                                foreach (DataCell blockCell in multiBlockCells)
                                {
                                    explanation.AppendFormat("L{0}C{1}-", blockCell.RealRow + 1, blockCell.RealCol + 1);
                                }
                                explanation.Remove(explanation.Length - 1, 1);

                                List<SolutionCell> solutionCells = new List<SolutionCell>();
                                foreach (DataCell modifCell in modifCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(modifCell, cand, DataCell.ENUM_Marker.DISABLE);
                                    solutionCells.Add(solutionCell);
                                }
                                foreach (DataCell blockCell in multiBlockCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(blockCell, cand, DataCell.ENUM_Marker.FOCUS);
                                    solutionCells.Add(solutionCell);
                                }

                                solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.BLOCK_BLOCK_EXCL);

                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true as soon as a cell of the line outside the block span around ipos holds val.
        /// It uses the same span arithmetic as FindRowColExcl but changes nothing. Example: ipos =
        /// 4 gives the span 3 to 5, so indices 0–2 and 6–8 are checked.
        /// </summary>
        private bool IsOutsideBlock(byte val, DataCell[] tabDataCells, int ipos)
        {
            bool result = false;

            int beginBlock = ipos - (ipos % N);
            int endBlock = beginBlock + N - 1;
            int nbDataCell = tabDataCells.Length;

            for (int i = 0; i < nbDataCell; i++)
            {
                if (i < beginBlock || i > endBlock)
                {
                    if (tabDataCells[i].Candidates.Contains(val))
                    {
                        result = true;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Searches the single size chosen by type: first the strong variant, then the plain
        /// variant, each over all rows, then all columns, then all blocks. It returns at the first
        /// unit whose processing lowered the candidate total. nbRemainingCand must hold the grid's
        /// current candidate total on entry. It is refreshed whenever a tested group has as many
        /// distinct candidates as cells, so on return it reflects the latest recount.
        /// </summary>
        public bool NakedSubset(ref int nbRemainingCand, ENUM_NakedSubsetType type)
        {
            bool result = false;

            if ((type & ENUM_NakedSubsetType.PAIR) != 0)
            {
                // Paires nues fortes
                for (int i = 0; i < N2 && !result; i++)
                {
                    // Strong pairs are tried on every row, column and block before any plain pair,
                    // so a strong elimination, when one exists, is found first.
                    result = ProcessNakedPairs(dataGrid.GetRowDataCandCells(i), ENUM_NakedSubsetType.STRONG_PAIR,
                                               ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedPairs(dataGrid.GetColDataCandCells(i), ENUM_NakedSubsetType.STRONG_PAIR,
                                               ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedPairs(dataGrid.GetBlockDataCandCells(i), ENUM_NakedSubsetType.STRONG_PAIR,
                                               ref nbRemainingCand);
                }

                // Paires nues
                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedPairs(dataGrid.GetRowDataCandCells(i), ENUM_NakedSubsetType.PAIR,
                                               ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedPairs(dataGrid.GetColDataCandCells(i), ENUM_NakedSubsetType.PAIR,
                                               ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedPairs(dataGrid.GetBlockDataCandCells(i), ENUM_NakedSubsetType.PAIR,
                                               ref nbRemainingCand);
                }
            }
            else if ((type & ENUM_NakedSubsetType.TRIPLE) != 0)
            {
                // Triplets nus forts
                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedTriples(dataGrid.GetRowDataCandCells(i), ENUM_NakedSubsetType.STRONG_TRIPLE,
                                                 ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedTriples(dataGrid.GetColDataCandCells(i), ENUM_NakedSubsetType.STRONG_TRIPLE,
                                                 ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedTriples(dataGrid.GetBlockDataCandCells(i), ENUM_NakedSubsetType.STRONG_TRIPLE,
                                                 ref nbRemainingCand);
                }

                // Triplets nus
                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedTriples(dataGrid.GetRowDataCandCells(i), ENUM_NakedSubsetType.TRIPLE,
                                                 ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedTriples(dataGrid.GetColDataCandCells(i), ENUM_NakedSubsetType.TRIPLE,
                                                 ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedTriples(dataGrid.GetBlockDataCandCells(i), ENUM_NakedSubsetType.TRIPLE,
                                                 ref nbRemainingCand);
                }
            }
            else if ((type & ENUM_NakedSubsetType.QUAD) != 0)
            {
                // Quadruplets nus forts
                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedQuads(dataGrid.GetRowDataCandCells(i), ENUM_NakedSubsetType.STRONG_QUAD,
                                               ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedQuads(dataGrid.GetColDataCandCells(i), ENUM_NakedSubsetType.STRONG_QUAD,
                                               ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedQuads(dataGrid.GetBlockDataCandCells(i), ENUM_NakedSubsetType.STRONG_QUAD,
                                               ref nbRemainingCand);
                }

                // Quadruplets nus
                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedQuads(dataGrid.GetRowDataCandCells(i), ENUM_NakedSubsetType.QUAD,
                                               ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedQuads(dataGrid.GetColDataCandCells(i), ENUM_NakedSubsetType.QUAD,
                                               ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessNakedQuads(dataGrid.GetBlockDataCandCells(i), ENUM_NakedSubsetType.QUAD,
                                               ref nbRemainingCand);
                }
            }

            return result;
        }

        /// <summary>
        /// Tries every pair of cells (i &lt; j) in the unit and hands it to ProcessNakedSubset. The
        /// first pair that lowers the candidate total ends both loops. A unit of nine cells gives
        /// 36 pairs.
        /// </summary>
        private bool ProcessNakedPairs(List<DataCell> tabCells, ENUM_NakedSubsetType type, ref int nbRemainingCand)
        {
            bool result = false;
            int len = tabCells.Count;
            List<DataCell> subsetCells = new List<DataCell>();
            List<byte> nakedSet = new List<byte>();
            List<DataCell> modifCells = new List<DataCell>();

            for (int i = 0; (i < len) && !result; i++)
            {
                for (int j = 0; (j < len) && !result; j++)
                {
                    if (i < j)
                    {
                        subsetCells.Clear();
                        subsetCells.Add(tabCells[i]);
                        subsetCells.Add(tabCells[j]);
                        // nakedSet and modifCells are refilled by ProcessNakedSubset on each call
                        // and are read below only when it returns true.
                        result = ProcessNakedSubset(tabCells, subsetCells, nakedSet, type, modifCells, ref nbRemainingCand);

                        if (result)
                        {
                            // Le solveur n'a pas besoin d'obtenir les détails de l'étape
                            if ((solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) != 0)
                            {
                                break;
                            }

                            StringBuilder explanation = new StringBuilder("Paires nues : [");
                            // Sorting puts the digits in ascending order in the text, for example
                            // [27] with no separator. The same sorted list is passed to every
                            // SolutionCell below.
                            nakedSet.Sort();
                            foreach (byte nakedVal in nakedSet)
                            {
                                explanation.AppendFormat("{0}", nakedVal);
                            }
                            explanation.AppendFormat("] dans les cases ");
                            foreach (DataCell nakedCell in subsetCells)
                            {
                                explanation.AppendFormat("L{0}C{1}-", nakedCell.RealRow + 1, nakedCell.RealCol + 1);
                            }
                            explanation.Remove(explanation.Length - 1, 1);

                            List<SolutionCell> solutionCells = new List<SolutionCell>();
                            foreach (DataCell modifCell in modifCells)
                            {
                                // Each changed cell is marked with the whole nakedSet, not only
                                // the values it actually lost.
                                SolutionCell solutionCell = new SolutionCell(modifCell, nakedSet, DataCell.ENUM_Marker.DISABLE);
                                solutionCells.Add(solutionCell);
                            }
                            foreach (DataCell nakedCell in subsetCells)
                            {
                                SolutionCell solutionCell = new SolutionCell(nakedCell, nakedSet, DataCell.ENUM_Marker.FOCUS);
                                solutionCells.Add(solutionCell);
                            }

                            solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.NAKED_PAIR);

                            // Leaves the inner loop; the outer loop's !result condition stops the
                            // rest of the search.
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same scheme as for pairs, with index triples i &lt; j &lt; k: 84 combinations for nine
        /// cells. The loops run over all indices and the ordering test inside discards the repeated
        /// and unordered ones.
        /// </summary>
        private bool ProcessNakedTriples(List<DataCell> tabCells, ENUM_NakedSubsetType type, ref int nbRemainingCand)
        {
            bool result = false;
            int len = tabCells.Count;
            List<DataCell> subsetCells = new List<DataCell>();
            List<byte> nakedSet = new List<byte>();
            List<DataCell> modifCells = new List<DataCell>();

            for (int i = 0; (i < len) && !result; i++)
            {
                for (int j = 0; (j < len) && !result; j++)
                {
                    for (int k = 0; (k < len) && !result; k++)
                    {
                        if (i < j && j < k)
                        {
                            subsetCells.Clear();
                            subsetCells.Add(tabCells[i]);
                            subsetCells.Add(tabCells[j]);
                            subsetCells.Add(tabCells[k]);
                            result = ProcessNakedSubset(tabCells, subsetCells, nakedSet, type, modifCells, ref nbRemainingCand);

                            if (result)
                            {
                                // Le solveur n'a pas besoin d'obtenir les détails de l'étape
                                if ((solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) != 0)
                                {
                                    break;
                                }

                                StringBuilder explanation = new StringBuilder("Triplets nus : [");
                                nakedSet.Sort();
                                foreach (byte nakedVal in nakedSet)
                                {
                                    explanation.AppendFormat("{0}", nakedVal);
                                }
                                explanation.AppendFormat("] dans les cases ");
                                foreach (DataCell nakedCell in subsetCells)
                                {
                                    explanation.AppendFormat("L{0}C{1}-", nakedCell.RealRow + 1, nakedCell.RealCol + 1);
                                }
                                explanation.Remove(explanation.Length - 1, 1);

                                List<SolutionCell> solutionCells = new List<SolutionCell>();
                                foreach (DataCell modifCell in modifCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(modifCell, nakedSet, DataCell.ENUM_Marker.DISABLE);
                                    solutionCells.Add(solutionCell);
                                }
                                foreach (DataCell nakedCell in subsetCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(nakedCell, nakedSet, DataCell.ENUM_Marker.FOCUS);
                                    solutionCells.Add(solutionCell);
                                }

                                solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.NAKED_TRIPLE);

                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same scheme with i &lt; j &lt; k &lt; l: 126 combinations for nine cells. The four
        /// nested loops visit len^4 index tuples (6561 for nine cells) and keep only the ordered
        /// ones.
        /// </summary>
        private bool ProcessNakedQuads(List<DataCell> tabCells, ENUM_NakedSubsetType type, ref int nbRemainingCand)
        {
            bool result = false;
            int len = tabCells.Count;
            List<DataCell> subsetCells = new List<DataCell>();
            List<byte> nakedSet = new List<byte>();
            List<DataCell> modifCells = new List<DataCell>();

            for (int i = 0; (i < len) && !result; i++)
            {
                for (int j = 0; (j < len) && !result; j++)
                {
                    for (int k = 0; (k < len) && !result; k++)
                    {
                        for (int l = 0; (l < len) && !result; l++)
                        {
                            if (i < j && j < k && k < l)
                            {
                                subsetCells.Clear();
                                subsetCells.Add(tabCells[i]);
                                subsetCells.Add(tabCells[j]);
                                subsetCells.Add(tabCells[k]);
                                subsetCells.Add(tabCells[l]);
                                result = ProcessNakedSubset(tabCells, subsetCells, nakedSet, type, modifCells, ref nbRemainingCand);

                                if (result)
                                {
                                    // Le solveur n'a pas besoin d'obtenir les détails de l'étape
                                    if ((solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) != 0)
                                    {
                                        break;
                                    }

                                    StringBuilder explanation = new StringBuilder("Quadruplets nus : [");
                                    nakedSet.Sort();
                                    foreach (byte nakedVal in nakedSet)
                                    {
                                        explanation.AppendFormat("{0}", nakedVal);
                                    }
                                    explanation.AppendFormat("] dans les cases ");
                                    foreach (DataCell nakedCell in subsetCells)
                                    {
                                        explanation.AppendFormat("L{0}C{1}-", nakedCell.RealRow + 1, nakedCell.RealCol + 1);
                                    }
                                    explanation.Remove(explanation.Length - 1, 1);

                                    List<SolutionCell> solutionCells = new List<SolutionCell>();
                                    foreach (DataCell modifCell in modifCells)
                                    {
                                        SolutionCell solutionCell = new SolutionCell(modifCell, nakedSet, DataCell.ENUM_Marker.DISABLE);
                                        solutionCells.Add(solutionCell);
                                    }
                                    foreach (DataCell nakedCell in subsetCells)
                                    {
                                        SolutionCell solutionCell = new SolutionCell(nakedCell, nakedSet, DataCell.ENUM_Marker.FOCUS);
                                        solutionCells.Add(solutionCell);
                                    }

                                    solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.NAKED_QUAD);

                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds nakedSet as the union of the subset cells' candidates. When its size equals the
        /// number of cells, those values must fill exactly these cells, so they can be removed from
        /// the other cells. Example: cells {3,6} and {3,6} in a row give the union {3,6} of size 2,
        /// so 3 and 6 leave every other cell of the row. Success is judged only by comparing the
        /// grid's total candidate count before and after.
        /// </summary>
        private bool ProcessNakedSubset(List<DataCell> tabCells, List<DataCell> subsetCells,
                                        List<byte> nakedSet, ENUM_NakedSubsetType type,
                                        List<DataCell> modifCells, ref int nbRemainingCand)
        {
            bool result = false;
            nakedSet.Clear();
            modifCells.Clear();

            foreach (DataCell dataCell in subsetCells)
            {
                List<byte> cands = dataCell.Candidates;
                foreach (byte candVal in cands)
                {
                    if (!nakedSet.Contains(candVal))
                    {
                        nakedSet.Add(candVal);
                    }
                }
            }

            // A mismatch returns false without touching the grid or nbRemainingCand. For example,
            // {3,6} and {3,7} give a union of three values for two cells.
            if (nakedSet.Count == subsetCells.Count)
            {
                // Paire nue / Triplet nu / Quadruplet nu
                if ((type & ENUM_NakedSubsetType.GROUP_MASK) == type)
                {
                    // Plain variant: removes the set from every other cell of the unit that was
                    // passed in. Cells that report a change go to modifCells.
                    foreach (DataCell dataCell in tabCells)
                    {
                        if (subsetCells.Contains(dataCell))
                        {
                            continue;
                        }

                        if (dataCell.RemoveCandidates(nakedSet))
                        {
                            modifCells.Add(dataCell);
                        }
                    }
                }

                // Paire nue forte / Triplet nu fort
                if ((type & ENUM_NakedSubsetType.GROUP_STRONG_MASK) == type && subsetCells.Count <= 3)
                {
                    // Strong variant, limited to two or three cells. The checks compare only
                    // neighbouring cells, which is enough because equality along the chain means
                    // every cell shares the same row, column or block.
                    bool sameRow = true;
                    bool sameCol = true;
                    bool sameBlock = true;

                    for (int i = 0; i < subsetCells.Count - 1; i++)
                    {
                        if (subsetCells[i].Row != subsetCells[i + 1].Row)
                        {
                            sameRow = false;
                        }
                        if (subsetCells[i].Col != subsetCells[i + 1].Col)
                        {
                            sameCol = false;
                        }
                        if (subsetCells[i].Block != subsetCells[i + 1].Block)
                        {
                            sameBlock = false;
                        }
                    }

                    // Vérifie qu'on est dans le même block
                    if (sameBlock)
                    {
                        // Vérifie qu'on est aligné
                        if (sameRow || sameCol)
                        {
                            // Effacement des candidats de la même ligne/colonne qui ne sont pas dans le sous-ensemble
                            foreach (DataCell dataCell in tabCells)
                            {
                                // Removes the set from the other cells of the scanned unit,
                                // whichever kind of unit the calling pass supplied.
                                if (subsetCells.Contains(dataCell))
                                {
                                    continue;
                                }

                                if (dataCell.RemoveCandidates(nakedSet))
                                {
                                    modifCells.Add(dataCell);
                                }
                            }

                            // Efface les candidats qui ne font pas parti du sous-ensemble
                            List<DataCell> blockCells = dataGrid.GetBlockDataCandCells(subsetCells[0].Block);
                            // Then removes the set from the other cells of the first subset cell's
                            // block, so an aligned group found while scanning a row or column also
                            // clears its block.
                            foreach (DataCell dataCell in blockCells)
                            {
                                if (subsetCells.Contains(dataCell))
                                {
                                    continue;
                                }

                                if (dataCell.RemoveCandidates(nakedSet))
                                {
                                    modifCells.Add(dataCell);
                                }
                            }
                        }
                    }
                }

                // Recounts every candidate in the grid; success means the total fell below the
                // value passed in. Example: 142 on entry, and six removals give 136, so result is
                // true and the caller now holds 136. An aligned strong group with nothing left to
                // remove returns false.
                int remainingCand = nbRemainingCand;
                nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                result = nbRemainingCand < remainingCand;
            }

            return result;
        }

        /// <summary>
        /// Same flow as NakedSubset but without a strong variant. The chosen size is tried on rows,
        /// then columns, then blocks, stopping at the first unit with a removal.
        /// </summary>
        public bool HiddenSubset(ref int nbRemainingCand, ENUM_HiddenSubsetType type)
        {
            bool result = false;
            if ((type & ENUM_HiddenSubsetType.PAIR) != 0)
            {
                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenPairs(dataGrid.GetRowDataCandCells(i), ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenPairs(dataGrid.GetColDataCandCells(i), ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenPairs(dataGrid.GetBlockDataCandCells(i), ref nbRemainingCand);
                }
            }
            else if ((type & ENUM_HiddenSubsetType.TRIPLE) != 0)
            {
                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenTriples(dataGrid.GetRowDataCandCells(i), ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenTriples(dataGrid.GetColDataCandCells(i), ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenTriples(dataGrid.GetBlockDataCandCells(i), ref nbRemainingCand);
                }
            }
            else if ((type & ENUM_HiddenSubsetType.QUAD) != 0)
            {
                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenQuads(dataGrid.GetRowDataCandCells(i), ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenQuads(dataGrid.GetColDataCandCells(i), ref nbRemainingCand);
                }

                for (int i = 0; i < N2 && !result; i++)
                {
                    result = ProcessHiddenQuads(dataGrid.GetBlockDataCandCells(i), ref nbRemainingCand);
                }
            }

            return result;
        }

        /// <summary>
        /// Tries every pair of cells and stops at the first one that lowers the total. There is no
        /// explicit break as in the naked searches: the !result loop conditions end the search, and
        /// the step is written only outside SEARCH_RATING mode.
        /// </summary>
        private bool ProcessHiddenPairs(List<DataCell> tabCells, ref int nbRemainingCand)
        {
            bool result = false;
            int len = tabCells.Count;
            List<DataCell> subsetCells = new List<DataCell>();
            List<byte> hiddenSet = new List<byte>();
            List<DataCell> modifCells = new List<DataCell>();
            List<byte> candToRemove = new List<byte>();

            for (int i = 0; (i < len) && !result; i++)
            {
                for (int j = 0; (j < len) && !result; j++)
                {
                    if (i < j)
                    {
                        subsetCells.Clear();
                        subsetCells.Add(tabCells[i]);
                        subsetCells.Add(tabCells[j]);
                        result = ProcessHiddenSubset(tabCells, subsetCells, hiddenSet, modifCells, candToRemove, ref nbRemainingCand);

                        if (result && (solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) == 0)
                        {
                            StringBuilder explanation = new StringBuilder("Paire cachée : [");
                            hiddenSet.Sort();
                            foreach (byte hiddenVal in hiddenSet)
                            {
                                explanation.AppendFormat("{0}", hiddenVal);
                            }
                            explanation.AppendFormat("] dans les cases ");
                            foreach (DataCell hiddenCell in subsetCells)
                            {
                                explanation.AppendFormat("L{0}C{1}-", hiddenCell.RealRow + 1, hiddenCell.RealCol + 1);
                            }
                            explanation.Remove(explanation.Length - 1, 1);

                            List<SolutionCell> solutionCells = new List<SolutionCell>();
                            foreach (DataCell modifCell in modifCells)
                            {
                                // Each changed cell gets the full candToRemove list, which gathers
                                // the values removed from all subset cells of this step.
                                SolutionCell solutionCell = new SolutionCell(modifCell, candToRemove, DataCell.ENUM_Marker.DISABLE);
                                solutionCells.Add(solutionCell);
                            }
                            foreach (DataCell hiddenCell in subsetCells)
                            {
                                // FOCUS markers carry the hidden values that remain in the subset
                                // cells.
                                SolutionCell solutionCell = new SolutionCell(hiddenCell, hiddenSet, DataCell.ENUM_Marker.FOCUS);
                                solutionCells.Add(solutionCell);
                            }

                            solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.HIDDEN_PAIR);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same scheme with index triples i &lt; j &lt; k; the first triple that lowers the total
        /// ends all three loops through their !result conditions.
        /// </summary>
        private bool ProcessHiddenTriples(List<DataCell> tabCells, ref int nbRemainingCand)
        {
            bool result = false;
            int len = tabCells.Count;
            List<DataCell> subsetCells = new List<DataCell>();
            List<byte> hiddenSet = new List<byte>();
            List<DataCell> modifCells = new List<DataCell>();
            List<byte> candToRemove = new List<byte>();

            for (int i = 0; (i < len) && !result; i++)
            {
                for (int j = 0; (j < len) && !result; j++)
                {
                    for (int k = 0; (k < len) && !result; k++)
                    {
                        if (i < j && j < k)
                        {
                            subsetCells.Clear();
                            subsetCells.Add(tabCells[i]);
                            subsetCells.Add(tabCells[j]);
                            subsetCells.Add(tabCells[k]);
                            result = ProcessHiddenSubset(tabCells, subsetCells, hiddenSet, modifCells, candToRemove, ref nbRemainingCand);

                            if (result && (solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) == 0)
                            {
                                StringBuilder explanation = new StringBuilder("Triplet caché : [");
                                hiddenSet.Sort();
                                foreach (byte hiddenVal in hiddenSet)
                                {
                                    explanation.AppendFormat("{0}", hiddenVal);
                                }
                                explanation.AppendFormat("] dans les cases ");
                                foreach (DataCell hiddenCell in subsetCells)
                                {
                                    explanation.AppendFormat("L{0}C{1}-", hiddenCell.RealRow + 1, hiddenCell.RealCol + 1);
                                }
                                explanation.Remove(explanation.Length - 1, 1);

                                List<SolutionCell> solutionCells = new List<SolutionCell>();
                                foreach (DataCell modifCell in modifCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(modifCell, candToRemove, DataCell.ENUM_Marker.DISABLE);
                                    solutionCells.Add(solutionCell);
                                }
                                foreach (DataCell hiddenCell in subsetCells)
                                {
                                    SolutionCell solutionCell = new SolutionCell(hiddenCell, hiddenSet, DataCell.ENUM_Marker.FOCUS);
                                    solutionCells.Add(solutionCell);
                                }

                                solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.HIDDEN_TRIPLE);
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Same scheme with index quadruples i &lt; j &lt; k &lt; l, stopping through the !result
        /// loop conditions after the first successful quadruple.
        /// </summary>
        private bool ProcessHiddenQuads(List<DataCell> tabCells, ref int nbRemainingCand)
        {
            bool result = false;
            int len = tabCells.Count;
            List<DataCell> subsetCells = new List<DataCell>();
            List<byte> hiddenSet = new List<byte>();
            List<DataCell> modifCells = new List<DataCell>();
            List<byte> candToRemove = new List<byte>();

            for (int i = 0; (i < len) && !result; i++)
            {
                for (int j = 0; (j < len) && !result; j++)
                {
                    for (int k = 0; (k < len) && !result; k++)
                    {
                        for (int l = 0; (l < len) && !result; l++)
                        {
                            if (i < j && j < k && k < l)
                            {
                                subsetCells.Clear();
                                subsetCells.Add(tabCells[i]);
                                subsetCells.Add(tabCells[j]);
                                subsetCells.Add(tabCells[k]);
                                subsetCells.Add(tabCells[l]);
                                result = ProcessHiddenSubset(tabCells, subsetCells, hiddenSet, modifCells, candToRemove, ref nbRemainingCand);

                                if (result && (solver.SolvingMode & Solver2D.ENUM_SolvingMode.SEARCH_RATING) == 0)
                                {
                                    StringBuilder explanation = new StringBuilder("Quadruplet caché : [");
                                    hiddenSet.Sort();
                                    foreach (byte hiddenVal in hiddenSet)
                                    {
                                        explanation.AppendFormat("{0}", hiddenVal);
                                    }
                                    explanation.AppendFormat("] dans les cases ");
                                    foreach (DataCell hiddenCell in subsetCells)
                                    {
                                        explanation.AppendFormat("L{0}C{1}-", hiddenCell.RealRow + 1, hiddenCell.RealCol + 1);
                                    }
                                    explanation.Remove(explanation.Length - 1, 1);

                                    List<SolutionCell> solutionCells = new List<SolutionCell>();
                                    foreach (DataCell modifCell in modifCells)
                                    {
                                        SolutionCell solutionCell = new SolutionCell(modifCell, candToRemove, DataCell.ENUM_Marker.DISABLE);
                                        solutionCells.Add(solutionCell);
                                    }
                                    foreach (DataCell hiddenCell in subsetCells)
                                    {
                                        SolutionCell solutionCell = new SolutionCell(hiddenCell, hiddenSet, DataCell.ENUM_Marker.FOCUS);
                                        solutionCells.Add(solutionCell);
                                    }

                                    solution.AddStep(explanation.ToString(), solutionCells, Algorithm.ENUM_Algos.HIDDEN_QUAD);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the values that occur, within the unit, only in the subset cells: the union of the
        /// subset's candidates minus every candidate of the unit's other cells. When that leftover
        /// has as many values as there are cells, those cells must hold exactly those values, so
        /// their other candidates are removed.
        /// </summary>
        private bool ProcessHiddenSubset(List<DataCell> tabCells, List<DataCell> subsetCells, List<byte> hiddenSet,
                                         List<DataCell> modifCells, List<byte> candToRemove, ref int nbRemainingCand)
        {
            bool result = false;
            hiddenSet.Clear();
            modifCells.Clear();
            candToRemove.Clear();

            // On construit une liste de tous les candidats du sous-ensemble
            foreach (DataCell dataCell in subsetCells)
            {
                List<byte> cands = dataCell.Candidates;
                foreach (byte candVal in cands)
                {
                    if (!hiddenSet.Contains(candVal))
                    {
                        hiddenSet.Add(candVal);
                    }
                }
            }

            // On enlève de la liste les candidats de toutes les autres cases qui ne sont pas dans le sous-ensemble
            // Il doit nous rester le nombre de candidats en paire/triple/quad cachés
            foreach (DataCell dataCell in tabCells)
            {
                // List.Remove drops one occurrence and does nothing when the value is absent. The
                // union holds each value once, so one call per value is enough.
                if (!subsetCells.Contains(dataCell))
                {
                    List<byte> cands = dataCell.Candidates;
                    foreach (byte candVal in cands)
                    {
                        hiddenSet.Remove(candVal);
                    }
                }
            }

            // Example: in a row, 4 and 7 occur only in A {1,4,7} and B {4,7,9}, while 1 and 9 also
            // occur in other cells. The leftover is {4,7}, two values for two cells, so 1 leaves A
            // and 9 leaves B.
            if (hiddenSet.Count == subsetCells.Count)
            {
                // On efface les candidats cachés du sous-ensemble
                foreach (DataCell dataCell in subsetCells)
                {
                    // The loop runs over a copy, so it does not enumerate a list that
                    // RemoveCandidate may change.
                    List<byte> cands = new List<byte>(dataCell.Candidates);
                    foreach (byte cand in cands)
                    {
                        if (!hiddenSet.Contains(cand))
                        {
                            if (dataCell.RemoveCandidate(cand))
                            {
                                // modifCells and candToRemove grow together, one entry per
                                // reported removal, so a cell that loses two values appears twice.
                                modifCells.Add(dataCell);
                                candToRemove.Add(cand);
                            }
                        }
                    }
                }

                // Same recount as for naked subsets. A hidden set whose cells already hold nothing
                // else leaves the total unchanged, and the method returns false.
                int remainingCand = nbRemainingCand;
                nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                result = nbRemainingCand < remainingCand;
            }

            return result;
        }

        #endregion
    }
}
