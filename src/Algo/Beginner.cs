/*
 * Finds and applies beginner-level Sudoku deductions on a 9x9 grid. NakedSingle places a candidate
 * cell holding exactly one candidate, and HiddenSingle places a candidate that no other candidate
 * cell of the cell's block, row or column still holds. Both scan row by row and commit through
 * dataGrid.SetCellValue with state USER. Unless the solver is in FAST or TEST_TAE mode, they also
 * add a Solution step: the placed cell is blue, and the placed cells that explain it are green.
 * Those green cells come from the Process*AlgoCells searches, pruned by RemoveDuplicatedAlgoCells
 * through per-cell AlgoCellsNb counters, and Initialize must run before either search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Mogre;
using Data;
using Resolution;

namespace Algo
{
    /// <summary>
    /// Keeps no search state between calls except the three references below. The AlgoCellsNb
    /// counters it writes are stored on the grid's own DataCell objects, so each search resets the
    /// counters it relies on.
    /// </summary>
    public class Beginner
    {
        //=====================================================================
        //
        //                             DATA
        //
        //=====================================================================

        public const int N=3;
        /// <summary>
        /// Row and column count used as bounds by both scans; with N = 3 it is 9, so a full scan
        /// visits 81 cells.
        /// </summary>
        public const int N2 = N * N;

        /// <summary>
        /// Read on every search for SolvingMode and CandidatesRequired; FAST and TEST_TAE skip
        /// every step-recording and explanation branch.
        /// </summary>
        private Solver2D solver;
        /// <summary>
        /// Set only by Initialize; it is null until then, so NakedSingle and HiddenSingle must not
        /// run before Initialize.
        /// </summary>
        private DataGrid2D dataGrid;
        /// <summary>
        /// Receives one AddStep call per recorded deduction; it is never read here.
        /// </summary>
        private Solution solution;


        //=====================================================================
        //
        //                             ENUMS
        //
        //=====================================================================

        public enum ENUM_NakedSingleType
        {
            /// <summary>
            /// Accepted when the block, then the row, then the column has exactly one entry in its
            /// candidate-cell list. The first such unit supplies every placed cell of that unit as
            /// green.
            /// </summary>
            SINGLE_IN_GROUP,
            /// <summary>
            /// Accepted when each other candidate cell of the block is barred by a placed equal
            /// value in its own row outside the block. Failing that, the same test is run on
            /// columns; rows and columns are never mixed.
            /// </summary>
            SINGLE_IN_BOX_LINE,
            /// <summary>
            /// Accepted when each other candidate cell of the block sees at least one placed equal
            /// value outside the block, in either its row or its column.
            /// </summary>
            SINGLE_IN_BOX_CROSS,
            /// <summary>
            /// Row first: each other candidate cell must be barred through its column or block. If
            /// that fails, the column is tried: each other candidate cell must be barred through
            /// its row or block.
            /// </summary>
            SINGLE_IN_ROWCOL,
            /// <summary>
            /// Always accepted for the first qualifying cell. All placed cells of the list returned
            /// by GetUnitDataCells become green, with no barrier search.
            /// </summary>
            SINGLE_IN_UNIT,
            /// <summary>
            /// Places every single-candidate cell met during one scan and records no green cells.
            /// </summary>
            SINGLE,
        }

        /// <summary>
        /// Flag values combine: SINGLE_IN_BOX is 3 and ALL is 7. HiddenSingle tests bits to decide
        /// which searches run, but compares for equality when picking the box label, so a combined
        /// value keeps HIDDEN_SINGLE for box finds.
        /// </summary>
        [FlagsAttribute]
        public enum ENUM_HiddenSingleType : byte
        {
            SINGLE_IN_BOX_LINE = 1,
            SINGLE_IN_BOX_CROSS = 2,
            SINGLE_IN_BOX = SINGLE_IN_BOX_LINE | SINGLE_IN_BOX_CROSS,   // inclut SINGLE_IN_BOX_CROSS & SINGLE_IN_BOX_LINE
            /// <summary>
            /// Bit for the row search, followed by the column search when the row yields nothing.
            /// </summary>
            SINGLE_IN_ROWCOL = 4,
            ALL = SINGLE_IN_BOX | SINGLE_IN_ROWCOL,     // inclut SINGLE_IN_BOX & SINGLE_IN_ROWCOL
        };

        /// <summary>
        /// Selects the passes in ProcessBlockAlgoCells. BLOCK_LINE tries all-rows and then
        /// all-columns explanations, and BLOCK_CROSS allows row or column per cell. ALL runs both
        /// passes, the cross pass last.
        /// </summary>
        [FlagsAttribute]
        private enum ENUM_BlockType : byte
        {
            BLOCK_LINE = 1,
            BLOCK_CROSS = 2,

            ALL = BLOCK_LINE|BLOCK_CROSS,
        };

        //=====================================================================
        //
        //                              METHODES
        //
        //=====================================================================

        public Beginner(Solver2D solver)
        {
            // Only the solver is stored here; the grid and solution arrive through Initialize, so
            // one instance can be pointed at a new grid without rebuilding it.
            this.solver = solver;
        }

        /// <summary>
        /// Must be called before any search; both fields are dereferenced on the first scanned
        /// cell.
        /// </summary>
        public void Initialize(DataGrid2D dataGrid, Solution solution)
        {
            this.dataGrid = dataGrid;
            this.solution = solution;
        }

        //---------------------------------------------------------------------
        //
        //                              NAKED SINGLE
        //
        //---------------------------------------------------------------------
        //
        // Dans une cellule la case ne peut avoir qu'un candidat possible
        //
        // Dans un groupe il y a forcément un candidat possible unique (dans une région, une ligne ou une colonne)
        //
        //---------------------------------------------------------------------

        public bool NakedSingle( ENUM_NakedSingleType type )
        {
            // Unit prefix for the step text, such as a region, row or column label. It stays null
            // for SINGLE_IN_UNIT, which selects the unprefixed message below.
            string text = null;
            // Stays NONE for SINGLE_IN_BOX_CROSS when the explanation has fewer than two cells,
            // since that switch sets nothing for counts 0 and 1.
            Algorithm.ENUM_Algos algoUsed = Algorithm.ENUM_Algos.NONE;
            // foundOne is returned to the caller and is never reset inside the scan. foundBreak
            // ends both loops after one placement; SINGLE sets only foundOne, so that mode keeps
            // scanning and places every qualifying cell.
            bool foundOne = false;
            bool foundBreak = false;

            // Row-major order: the first qualifying cell wins, e.g. a cell at (0,5) is taken
            // before one at (1,0).
            for (int i = 0; i < N2 && !foundBreak; i++)
            {
                for (int j = 0; j < N2 && !foundBreak; j++)
                {
                    DataCell cell = dataGrid.GetDataCell(i, j);

                    // Only cells still in the CANDIDATE state with exactly one candidate qualify.
                    // The value placed later is cell.Value; it is not read from the candidate
                    // list.
                    if( cell.State == DataCell.ENUM_State.CANDIDATE && cell.GetCandidatesNb() == 1)
                    {
                        // The lists a case does not use stay null. SINGLE leaves algoCells null,
                        // which is why step building below excludes SINGLE before iterating it.
                        List<DataCell> algoCells = null;
                        List<DataCell> blockCandCells = null;
                        List<DataCell> rowCandCells = null;
                        List<DataCell> colCandCells = null;

                        DataCell[] blockCells;
                        DataCell[] rowCells;
                        DataCell[] colCells;

                        switch (type)
                        {
                            case ENUM_NakedSingleType.SINGLE_IN_GROUP:

                                // Block first: a candidate-cell list of exactly one entry lets
                                // this unit explain the value, and the row and column are then not
                                // looked at.
                                blockCandCells = dataGrid.GetBlockDataCandCells(i, j);

                                algoCells = new List<DataCell>();

                                if( blockCandCells.Count == 1 )
                                {
                                    blockCells = dataGrid.GetBlockDataCells(i, j);
                                    foreach( DataCell cell2 in blockCells )
                                    {
                                        // State is tested as flags, so a cell counts as placed
                                        // when USER or FIXED is set. The target cell is skipped,
                                        // and every placed cell of the unit goes green.
                                        if ((cell2.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && cell2 != cell)
                                            algoCells.Add(cell2);
                                    }

                                    // RealBlock is shown 1-based, so 0 gives R1; rows and columns
                                    // below use the same +1.
                                    text = String.Format("Région R{0} : ", cell.RealBlock + 1);

                                    foundOne = true;
                                    foundBreak = true;
                                    algoUsed = Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP;
                                }
                                else
                                {
                                    // Reached only when the block list does not have exactly one
                                    // entry; the same test is repeated on row i.
                                    rowCandCells = dataGrid.GetRowDataCandCells(i);

                                    if (rowCandCells.Count == 1)
                                    {
                                        rowCells = dataGrid.GetRowDataCells(i);
                                        foreach (DataCell cell2 in rowCells)
                                        {
                                            if ((cell2.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && cell2 != cell)
                                                algoCells.Add(cell2);
                                        }

                                        text = String.Format("Ligne L{0} : ", cell.RealRow + 1);

                                        foundOne = true;
                                        foundBreak = true;
                                        algoUsed = Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP;
                                    }
                                    else
                                    {
                                        // Last fallback; if the column list also differs from one
                                        // entry, nothing is found for this cell and the scan moves
                                        // on.
                                        colCandCells = dataGrid.GetColDataCandCells(j);

                                        if (colCandCells.Count == 1)
                                        {
                                            colCells = dataGrid.GetColDataCells(j);
                                            foreach (DataCell cell2 in colCells)
                                            {
                                                if ((cell2.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && cell2 != cell)
                                                    algoCells.Add(cell2);
                                            }

                                            text = String.Format("Colonne C{0} : ", cell.RealCol + 1);

                                            foundOne = true;
                                            foundBreak = true;
                                            algoUsed = Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP;
                                        }
                                    }
                                }
                                break;

                            // Dans une région,
                            // le candidat existe que dans une ligne ou dans une colonne commune avec une autre région,
                            // sur une autre région
                            // donc les autres candidats dans cette région peuvent être supprimés
                            case ENUM_NakedSingleType.SINGLE_IN_BOX_LINE:

                                blockCandCells = dataGrid.GetBlockDataCandCells(i, j);

                                algoCells = new List<DataCell>();

                                // cell.Value is the value being justified. ProcessBlockAlgoCells
                                // clears algoCells, refills it with the barring placed cells, and
                                // returns false if any other candidate cell of the block stays
                                // unbarred.
                                foundOne = ProcessBlockAlgoCells(cell, cell.Value, blockCandCells, algoCells, ENUM_BlockType.BLOCK_LINE);
                               
                                if (foundOne)
                                {
                                    text = String.Format("Région R{0} : ", cell.RealBlock + 1);

                                    foundOne = true;
                                    foundBreak = true;

                                    // Label from the number of green cells: 0 or 1 gives _1, and 2
                                    // or more gives _2. Example: two other candidate cells in
                                    // different rows, each barred by a different given, give 2 and
                                    // SINGLE_IN_BOX_LINE_2.
                                    switch (algoCells.Count)
                                    {
                                        case 0:
                                        case 1:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1;
                                            break;
                                        case 2:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2;
                                            break;

                                        default:    // interdite 3 cases bloquantes
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2;
                                            break;
                                    }
                                }
                                
                                break;

                            // Dans une région,
                            // le candidat existe que dans deux lignes et/ou  deux colonnes communes avec une autre région,
                            // sur une autre région
                            // donc les autres candidats dans cette région peuvent être supprimés
                            case ENUM_NakedSingleType.SINGLE_IN_BOX_CROSS:
                               
                                blockCandCells = dataGrid.GetBlockDataCandCells(i, j);

                                algoCells = new List<DataCell>();

                                // Same flow as the line case, but ProcessBlockAlgoCells also
                                // counts barriers per cell and prunes redundant ones before
                                // returning.
                                foundOne = ProcessBlockAlgoCells(cell, cell.Value, blockCandCells, algoCells, ENUM_BlockType.BLOCK_CROSS);

                                if (foundOne)
                                {
                                    text = String.Format("Région R{0} : ", cell.RealBlock + 1);

                                    foundOne = true;
                                    foundBreak = true;

                                    // Counts 0 and 1 leave algoUsed unchanged. Counts 2, 3 and 4
                                    // map to _2, _3 and _4, and anything larger maps to _4.
                                    switch (algoCells.Count)
                                    {
                                        case 0:
                                        case 1:
                                            break;
                                        case 2:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2;
                                            break;
                                        case 3:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3;
                                            break;
                                        case 4:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4;
                                            break;

                                        default:    // interdite 5 cases bloquantes
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4;
                                            break;
                                    }
                                }

                                break;

                            // Dans une ligne ou une colonne,
                            // le candidat existe que dans une région commune,
                            // sur une ligen ou une colonne différente
                            // donc les autres candidats dans cette région peuvent être supprimés
                            case ENUM_NakedSingleType.SINGLE_IN_ROWCOL:

                                // Row first; the column is tried only when the row gives no full
                                // explanation. algoCells is shared, and ProcessColAlgoCells clears
                                // it before filling.
                                rowCandCells = dataGrid.GetRowDataCandCells(i);

                                algoCells = new List<DataCell>();

                                // Returns false when the row has no candidate cell other than this
                                // one, so this case never accepts a cell that is alone in its
                                // row's candidate list.
                                foundOne = ProcessRowAlgoCells(cell, cell.Value, rowCandCells, algoCells);

                                if (foundOne)
                                {
                                    text = String.Format("Ligne L{0} : ", cell.RealRow + 1);

                                    foundOne = true;
                                    foundBreak = true;

                                    // Same count-to-label mapping as the column branch below,
                                    // capped at _4.
                                    switch (algoCells.Count)
                                    {
                                        case 0:
                                        case 1:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1;
                                            break;
                                        case 2:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2;
                                            break;
                                        case 3:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3;
                                            break;
                                        case 4:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;
                                            break;

                                        default:    // interdite 5 cases bloquantes
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;
                                            break;
                                    }
                                }
                                else
                                {
                                    colCandCells = dataGrid.GetColDataCandCells(j);

                                    foundOne = ProcessColAlgoCells(cell, cell.Value, colCandCells, algoCells);

                                    if (foundOne)
                                    {
                                        text = String.Format("Colonne C{0} : ", cell.RealCol + 1);

                                        foundOne = true;
                                        foundBreak = true;

                                        switch (algoCells.Count)
                                        {
                                            case 0:
                                            case 1:
                                                algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1;
                                                break;
                                            case 2:
                                                algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2;
                                                break;
                                            case 3:
                                                algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3;
                                                break;
                                            case 4:
                                                algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;
                                                break;

                                            default:    // interdite 5 cases bloquantes
                                                algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;
                                                break;
                                        }
                                    }
                                }
                                  
                                break;

                            // Dans une unité (ligne, colonne ou région)
                            // pas de bloquage possible; donc pas besoin de rechercher les cases bloquantes
                            case ENUM_NakedSingleType.SINGLE_IN_UNIT:

                                // No barrier search is made, so the first cell reaching this case
                                // is always accepted.
                                List<DataCell> unitCells = dataGrid.GetUnitDataCells(cell);

                                algoCells = new List<DataCell>();

                                foreach (DataCell unitCell in unitCells)
                                {
                                    if ((unitCell.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && unitCell != cell)
                                        algoCells.Add(unitCell);
                                }

                                algoUsed = Algorithm.ENUM_Algos.NAKED_SINGLE_IN_UNIT;

                                foundOne = true;
                                foundBreak = true;

                                break;
                            // pour toutes les cases dont un unique candidat existe
                            // donc pas besoin de recherches complexes
                            case ENUM_NakedSingleType.SINGLE:

                                // Sets only foundOne, not foundBreak, so the loops continue past
                                // this cell.
                                algoUsed = Algorithm.ENUM_Algos.NAKED_SINGLE;
                                foundOne = true;

                                break;
                        }

                        if (foundOne)
                        {
                            // Committed with state USER, the same state the barrier searches treat
                            // as placed, so the next search can use this cell as a barrier.
                            dataGrid.SetCellValue( cell, cell.Value, DataCell.ENUM_State.USER );

                            // In FAST and TEST_TAE modes only the grid changes; no text, markers
                            // or step are produced.
                            if (solver.SolvingMode != Solver2D.ENUM_SolvingMode.FAST && solver.SolvingMode != Solver2D.ENUM_SolvingMode.TEST_TAE )
                            {
                                StringBuilder singleName = new StringBuilder();

                                // Three message forms: SINGLE gets its own wording, a null text
                                // (SINGLE_IN_UNIT) gets the unprefixed form, and other types start
                                // with the unit prefix.
                                if (type == ENUM_NakedSingleType.SINGLE)
                                {
                                    singleName.AppendFormat("Candidat unique : [{0}] dans la case ", cell.Value);
                                }
                                else if (text == null)
                                {
                                    singleName.AppendFormat("Valeur unique possible : [{0}] dans la case ", cell.Value);
                                }
                                else
                                {
                                    singleName.Append(text);
                                    singleName.AppendFormat("valeur unique possible : [{0}] dans la case ", cell.Value);
                                }
                                // Cell label is 1-based, e.g. RealRow 4 and RealCol 0 give L5C1.
                                singleName.AppendFormat("L{0}C{1}", cell.RealRow + 1, cell.RealCol + 1);

                                List<SolutionCell> solutionCells = new List<SolutionCell>();

                                // SINGLE is left out because its algoCells is null. Every other
                                // type has a list here, possibly empty, which then yields a step
                                // with only the blue cell.
                                if ((
                                        type == ENUM_NakedSingleType.SINGLE_IN_GROUP ||
                                        type == ENUM_NakedSingleType.SINGLE_IN_BOX_LINE ||
                                        type == ENUM_NakedSingleType.SINGLE_IN_BOX_CROSS ||
                                        type == ENUM_NakedSingleType.SINGLE_IN_ROWCOL ||
                                        type == ENUM_NakedSingleType.SINGLE_IN_UNIT )
                                    )
                                {
                                    foreach (DataCell cell2 in algoCells)
                                    {
                                        SolutionCell sol_cell2 = new SolutionCell(cell2, cell2.Value, DataCell.ENUM_Marker.GREEN);
                                        solutionCells.Add(sol_cell2);
                                    }
                                }

                                // The target cell is added last, in blue, after the green cells.
                                SolutionCell sol_cell = new SolutionCell(cell, cell.Value, DataCell.ENUM_Marker.BLUE);
                                solutionCells.Add(sol_cell);

                                solution.AddStep(singleName.ToString(), solutionCells, algoUsed, solver.CandidatesRequired);
                            }
                        }
                    }    // if = CANDIDATE
                }   // boucle j
            }   // boucle i

            // True once any cell was placed; false only after a full scan finds nothing.
            return foundOne;
        }

        //---------------------------------------------------------------------
        //
        //                              HIDDEN SINGLE
        //
        //---------------------------------------------------------------------
        //
        // Un groupe ne peut avoir un candidat possible unique dans une cellule
        // Ce groupe comporte donc une autre cellule où un seul candidat possible existe
        //
        //---------------------------------------------------------------------

        public bool HiddenSingle(ENUM_HiddenSingleType type)
        {
            string text = null;
            bool foundOne = false;
            // Candidate chosen by ProcessHiddenSingle; this value, not resultCell.Value, is what
            // gets placed and shown.
            byte candidat = 0;
            List<DataCell> algoCells = null;
            // Defaults to HIDDEN_SINGLE. It is refined only for an exact box type or a row/column
            // find, and only when candidates are not shown and the mode records steps.
            Algorithm.ENUM_Algos algoUsed = Algorithm.ENUM_Algos.HIDDEN_SINGLE;

            // After the loops this holds the last cell visited, which is the found cell when
            // foundOne is true because both loops stop on it.
            DataCell resultCell = null;

            // Both loops stop as soon as foundOne turns true, including after the break statements
            // inside, which only leave the j loop.
            for (int i = 0; i < N2 && !foundOne; i++)
            {
                for (int j = 0; j < N2 && !foundOne; j++)
                {
                    resultCell = dataGrid.GetDataCell(i, j);

                    // Any CANDIDATE cell is examined whatever its candidate count;
                    // ProcessHiddenSingle itself rejects one-candidate cells.
                    if (resultCell.State == DataCell.ENUM_State.CANDIDATE)
                    {
                        // Fresh list per cell, shared by the block, row and column searches of
                        // that cell.
                        algoCells = new List<DataCell>();

                        // rechercher si présent dans une région
                        if ((type & (ENUM_HiddenSingleType.SINGLE_IN_BOX_LINE | ENUM_HiddenSingleType.SINGLE_IN_BOX_CROSS)) != 0)
                        {
                            // With candidates shown, or in FAST or TEST_TAE mode, only the pure
                            // candidate test runs. Otherwise the barrier search must also succeed,
                            // so a true hidden single can still be rejected here.
                            foundOne = HiddenSingleInBlock(resultCell, out candidat, algoCells, type);

                            if (foundOne)
                            {
                                // Each break in this block leaves the j loop, and the i loop then
                                // ends on foundOne. Fast modes need neither text nor label.
                                if (solver.SolvingMode == Solver2D.ENUM_SolvingMode.FAST || solver.SolvingMode == Solver2D.ENUM_SolvingMode.TEST_TAE )
                                    break;

                                text = String.Format("Région R{0} : ", resultCell.RealBlock + 1);

                                // With candidates shown, the step keeps the HIDDEN_SINGLE label
                                // and, below, gets no green cells.
                                if (solver.CandidatesRequired)
                                    break;

                                // Exact comparisons: for SINGLE_IN_BOX or ALL neither branch runs
                                // and the label stays HIDDEN_SINGLE.
                                if (type == ENUM_HiddenSingleType.SINGLE_IN_BOX_LINE)
                                {
                                    // Counts above 2 match no case here and keep HIDDEN_SINGLE.
                                    switch (algoCells.Count)
                                    {
                                        case 0:
                                        case 1:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1;
                                            break;
                                        case 2:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2;
                                            break;
                                    }
                                }
                                else if (type == ENUM_HiddenSingleType.SINGLE_IN_BOX_CROSS)
                                {
                                    switch (algoCells.Count)
                                    {
                                        case 0:
                                        case 1:
                                            break;
                                        case 2:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2;
                                            break;
                                        case 3:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3;
                                            break;
                                        case 4:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4;
                                            break;

                                        default:    // interdite 5 cases bloquantes
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4;
                                            break;
                                    }
                                }

                                // Leaves the j loop so the row and column search below cannot
                                // overwrite foundOne or text.
                                break;
                            }
                        }

                        // rechercher si présent dans une ligne ou une colonne
                        if ((type & ENUM_HiddenSingleType.SINGLE_IN_ROWCOL) != 0)
                        {
                            // Overwrites foundOne; the column is tried only when the row fails.
                            foundOne = HiddenSingleInRow(resultCell, out candidat, algoCells);

                            if (foundOne)
                            {
                                if (solver.SolvingMode == Solver2D.ENUM_SolvingMode.FAST || solver.SolvingMode == Solver2D.ENUM_SolvingMode.TEST_TAE)
                                    break;

                                text = String.Format("Ligne L{0} : ", resultCell.RealRow + 1);

                                if (solver.CandidatesRequired)
                                    break;

                                // Label from the number of green cells: 0 or 1 gives _1, then _2,
                                // _3 and _4, with anything larger capped at _4.
                                switch (algoCells.Count)
                                {
                                    case 0:
                                    case 1:
                                        algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1;
                                        break;
                                    case 2:
                                        algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2;
                                        break;
                                    case 3:
                                        algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3;
                                        break;
                                    case 4:
                                        algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;
                                        break;

                                    default:    // interdite 5 cases bloquantes
                                        algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;
                                        break;
                                }
                            }
                            else
                            {
                                // If the column also fails, foundOne stays false and the scan
                                // moves to the next cell.
                                foundOne = HiddenSingleInCol(resultCell, out candidat, algoCells);

                                if (foundOne)
                                {
                                    if (solver.SolvingMode == Solver2D.ENUM_SolvingMode.FAST || solver.SolvingMode == Solver2D.ENUM_SolvingMode.TEST_TAE)
                                        break;

                                    text = String.Format("Colonne C{0} : ", resultCell.RealCol + 1);

                                    if (solver.CandidatesRequired)
                                        break;

                                    switch (algoCells.Count)
                                    {
                                        case 0:
                                        case 1:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1;
                                            break;
                                        case 2:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2;
                                            break;
                                        case 3:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3;
                                            break;
                                        case 4:
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;
                                            break;

                                        default:    // interdite 5 cases bloquantes
                                            algoUsed = Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;
                                            break;
                                    }
                                }
                            }
                        }
                    }    // if = CANDIDATE
                }   // boucle j
            }   // boucle i


            if (foundOne)
            {
                // Places the hidden candidate with state USER, which removes the cell from future
                // CANDIDATE scans through its state.
                dataGrid.SetCellValue(resultCell, candidat, DataCell.ENUM_State.USER);


                if (solver.SolvingMode != Solver2D.ENUM_SolvingMode.FAST && solver.SolvingMode != Solver2D.ENUM_SolvingMode.TEST_TAE)
                {
                    // text is always set on this path, since every success outside FAST and
                    // TEST_TAE assigns it before any break.
                    StringBuilder hiddenSingleName = new StringBuilder(text);

                    // Wording depends on whether candidates are shown, matching the two ways the
                    // find was validated.
                    if (solver.CandidatesRequired)
                    {
                        hiddenSingleName.AppendFormat("candidat unique caché : [{0}] dans la case ", candidat);
                    }
                    else
                    {
                        hiddenSingleName.AppendFormat("valeur unique possible : [{0}] dans la case ", candidat);
                    }
                    
                    hiddenSingleName.AppendFormat("L{0}C{1}", resultCell.RealRow + 1, resultCell.RealCol + 1);

                    List<SolutionCell> solutionCells = new List<SolutionCell>();

                    // With candidates shown no barrier search ran, so only the blue cell is
                    // recorded.
                    if (!solver.CandidatesRequired)
                    {
                        foreach (DataCell cell2 in algoCells)
                        {
                            SolutionCell sol_cell2 = new SolutionCell(cell2, cell2.Value, DataCell.ENUM_Marker.GREEN);
                            solutionCells.Add(sol_cell2);
                        }
                    }

                    // The blue cell carries the placed candidate rather than the cell's Value.
                    SolutionCell sol_cell = new SolutionCell(resultCell, candidat, DataCell.ENUM_Marker.BLUE);
                    solutionCells.Add(sol_cell);

                    solution.AddStep(hiddenSingleName.ToString(), solutionCells, algoUsed, solver.CandidatesRequired );
                }                
            }

            // False when the whole grid was scanned without an accepted single.
            return foundOne;
        }


        //---------------------------------------------------------------------

        private bool HiddenSingleInBlock(DataCell cell, out byte val, List<DataCell> algoCells, ENUM_HiddenSingleType type)
        {
            // rechercher la liste des candidats disponibles dans la région où se trouve la cellule
            int block = cell.Block;
            // Candidate cells of the block that contains cell, looked up by its Block index.
            List<DataCell> tabCells = dataGrid.GetBlockDataCandCells(block);

            bool foundOne = ProcessHiddenSingle(cell, tabCells, out val);

            // Barrier validation applies only when candidates are hidden and steps are recorded.
            // It replaces foundOne, and any type other than exactly BOX_LINE or BOX_CROSS skips it
            // and keeps the pure result.
            if (foundOne && !solver.CandidatesRequired && solver.SolvingMode != Solver2D.ENUM_SolvingMode.FAST && solver.SolvingMode != Solver2D.ENUM_SolvingMode.TEST_TAE)
            {
                if (type == ENUM_HiddenSingleType.SINGLE_IN_BOX_LINE)
                {
                    foundOne = ProcessBlockAlgoCells(cell, val, tabCells, algoCells, ENUM_BlockType.BLOCK_LINE);
                }
                else if (type == ENUM_HiddenSingleType.SINGLE_IN_BOX_CROSS)
                {
                    foundOne = ProcessBlockAlgoCells(cell, val, tabCells, algoCells, ENUM_BlockType.BLOCK_CROSS);
                }
            }

            return foundOne;
        }

        //---------------------------------------------------------------------

        private bool HiddenSingleInRow(DataCell cell, out byte val, List<DataCell> algoCells)
        {
            // rechercher la liste des candidats disponibles dans la ligne où se trouve la cellule
            int row = cell.Row;
            // Candidate cells of the row containing cell; the same list is passed to the barrier
            // search.
            List<DataCell> tabCells = dataGrid.GetRowDataCandCells(row);

            bool foundOne = ProcessHiddenSingle(cell, tabCells, out val);

            if (foundOne && !solver.CandidatesRequired && solver.SolvingMode != Solver2D.ENUM_SolvingMode.FAST && solver.SolvingMode != Solver2D.ENUM_SolvingMode.TEST_TAE)
            {
                // The barrier result replaces the candidate result, so a row single whose other
                // cells are not all barred returns false.
                foundOne = ProcessRowAlgoCells(cell, val, tabCells, algoCells);
            }

            return foundOne;
        }

        //---------------------------------------------------------------------

        private bool HiddenSingleInCol(DataCell cell, out byte val, List<DataCell> algoCells)
        {
            // rechercher la liste des candidats disponibles dans la colonne où se trouve la cellule
            int col = cell.Col;
            // Candidate cells of the column containing cell.
            List<DataCell> tabCells = dataGrid.GetColDataCandCells(col);

            bool foundOne = ProcessHiddenSingle(cell, tabCells, out val);

            if (foundOne && !solver.CandidatesRequired && solver.SolvingMode != Solver2D.ENUM_SolvingMode.FAST && solver.SolvingMode != Solver2D.ENUM_SolvingMode.TEST_TAE)
            {
                // Same replacement rule as the row: every other candidate cell must be barred by a
                // placed value.
                foundOne = ProcessColAlgoCells(cell, val, tabCells, algoCells);
            }

            return foundOne;
        }

        //---------------------------------------------------------------------

        private bool ProcessHiddenSingle(DataCell cell, List<DataCell> tabCells, out byte val)
        {
            bool foundOne = false;
            val = 0;

            // Candidates are copied into a List<byte> first; the order of that list decides which
            // candidate is tried first.
            List<byte> bytes = new List<byte>(cell.Candidates);

            foreach ( byte candidat in bytes)
            {
                // Reset for each candidate so a failure on one does not carry over.
                foundOne = false;

                // foundOne becomes true inside this loop, so an empty tabCells leaves it false.
                // Any other cell still holding the candidate clears it and stops the inner loop.
                foreach ( DataCell cell2 in tabCells )
                {
                    foundOne = true;

                    if (cell != cell2 && cell2.Candidates.Contains(candidat))
                    {
                        foundOne = false;
                        break;
                    }
                }

                // Example: candidates {2,7} with 2 also present in another cell of the unit and 7
                // nowhere else: 2 fails, 7 succeeds, and val becomes 7.
                if (foundOne)
                {
                    // A one-candidate cell is a naked single; the search stops with false so
                    // NakedSingle handles it.
                    if (cell.Candidates.Count == 1)
                    {
                        foundOne = false;
                        break;
                    }

                    val = candidat;
                    break;
                }
            }

            // On failure val stays 0.
            return foundOne;
        }

        //---------------------------------------------------------------------

        private bool ProcessRowAlgoCells(DataCell cell, byte val, List<DataCell> rowCandCells, List<DataCell> algoCells)
        {
            bool foundOne = false;
            // Cleared first, so earlier content from a failed block search never leaks into the
            // result.
            algoCells.Clear();

            // pour chaque case candidat
            foreach (DataCell cell2 in rowCandCells)
            {
                // Every other candidate cell of the row must be barred from val by a placed cell.
                if (cell2 != cell)
                {
                    // AlgoCellsNb counts this cell's barriers and is reset per search;
                    // RemoveDuplicatedAlgoCells reads and lowers it.
                    cell2.AlgoCellsNb = 0;
                    foundOne = false;

                    // Union of cell2's column and block, with duplicates skipped, so a cell in
                    // both counts once.
                    List<DataCell> cellsChecked = new List<DataCell>( dataGrid.GetColDataCells(cell2.Col) );
                    DataCell[] blockCells = dataGrid.GetBlockDataCells(cell2.Block);
                    foreach (DataCell cell3 in blockCells)
                    {
                        if (!cellsChecked.Contains(cell3))
                            cellsChecked.Add(cell3);
                    }

                    foreach (DataCell cell3 in cellsChecked)
                    {
                        // A barrier is a placed cell (USER or FIXED) outside cell2's row holding
                        // val. Each one raises cell2's count, and a barrier shared by several
                        // cells is listed once.
                        if (cell3.Row != cell2.Row && (cell3.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && cell3.Value == val)
                        {
                            if (!algoCells.Contains(cell3))
                                algoCells.Add(cell3);

                            cell2.AlgoCellsNb++;
                            foundOne = true;
                        }
                    }

                    // One unbarred cell ends the search with false. If the row has no candidate
                    // cell besides cell, nothing is checked and false is returned as well.
                    if (!foundOne)
                        break;
                }
            }

            if (foundOne)
            {
                // Pruning runs only when every cell was barred, so counters are complete when it
                // reads them.
                RemoveDuplicatedAlgoCells(cell, rowCandCells, algoCells);
            }

            return foundOne;
        }

        //---------------------------------------------------------------------

        private bool ProcessColAlgoCells(DataCell cell, byte val, List<DataCell> colCandCells, List<DataCell> algoCells)
        {
            bool foundOne = false;
            // Cleared first for the same reason as the row search, since NakedSingle reuses the
            // list after a failed row attempt.
            algoCells.Clear();

            // pour chaque case candidat
            foreach (DataCell cell2 in colCandCells)
            {
                if (cell2 != cell)
                {
                    cell2.AlgoCellsNb = 0;
                    foundOne = false;

                    // Union of cell2's row and block, skipping duplicates, mirroring the row
                    // search with rows and columns swapped.
                    List<DataCell> cellsChecked = new List<DataCell>( dataGrid.GetRowDataCells(cell2.Row) );
                    DataCell[] blockCells = dataGrid.GetBlockDataCells( cell2.Block );
                    foreach ( DataCell cell3 in blockCells )
                    {
                        if( !cellsChecked.Contains( cell3 ) )
                            cellsChecked.Add( cell3 );
                    }

                    foreach (DataCell cell3 in cellsChecked)
                    {
                        // Barriers must lie outside cell2's column; each raises cell2's
                        // AlgoCellsNb.
                        if (cell3.Col != cell2.Col && (cell3.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && cell3.Value == val)
                        {
                            if (!algoCells.Contains(cell3))
                                algoCells.Add(cell3);

                            cell2.AlgoCellsNb++;
                            foundOne = true;
                        }
                    }

                    // A single unbarred candidate cell makes the whole column search fail.
                    if (!foundOne)
                        break;
                }
            }

            if (foundOne)
            {
                RemoveDuplicatedAlgoCells(cell, colCandCells, algoCells);
            }

            return foundOne;
        }

        //---------------------------------------------------------------------

        private bool ProcessBlockAlgoCells(DataCell cell, byte val, List<DataCell> blockCandCells, List<DataCell> algoCells, ENUM_BlockType type)
        {
            bool foundOne = false;
            algoCells.Clear();

            // pour chaque case candidat de la région
            // déterminer s'il existe des cases ligne hors région ou des cases colonne hors région qui ont le même candidat
            // il faut toutes les cases ligne hors région ou toutes les cases colonne hors région qui si elles doivent exister
            if ((type & ENUM_BlockType.BLOCK_LINE) != 0)
            {
                // Row pass: for each other candidate cell only the first barrier found in its row
                // is kept, and AlgoCellsNb is not touched or pruned.
                foreach (DataCell cell2 in blockCandCells)
                {
                    if (cell2 != cell)
                    {
                        foundOne = false;

                        DataCell[] cellsChecked = dataGrid.GetRowDataCells(cell2.Row);

                        foreach (DataCell cell3 in cellsChecked)
                        {
                            // The barrier must be outside cell2's block, be placed (USER or
                            // FIXED), and hold val.
                            if (cell3.Block != cell2.Block && (cell3.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && cell3.Value == val)
                            {
                                if( !algoCells.Contains(cell3) )
                                    algoCells.Add(cell3);
    
                                foundOne = true;
                                break;
                            }
                        }

                        // Stops at the first candidate cell with no row barrier, leaving foundOne
                        // false for the column retry.
                        if (!foundOne)
                            break;
                    }
                }

                // The column pass restarts with a cleared list, so an explanation is all rows or
                // all columns. Example: other candidate cells in rows 3 and 4, each with a given
                // val outside the block in that row, succeed with two green cells.
                if (!foundOne)
                {
                    algoCells.Clear();

                    foreach (DataCell cell2 in blockCandCells)
                    {
                        if (cell2 != cell)
                        {
                            foundOne = false;

                            DataCell[] cellsChecked = dataGrid.GetColDataCells(cell2.Col);
                            foreach (DataCell cell3 in cellsChecked)
                            {
                                if (cell3.Block != cell2.Block && (cell3.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && cell3.Value == val)
                                {
                                    if (!algoCells.Contains(cell3))
                                        algoCells.Add(cell3);

                                    foundOne = true;
                                    break;
                                }
                            }

                            // A cell with no column barrier leaves foundOne false, which the
                            // method returns unless the cross pass also runs.
                            if (!foundOne)
                                break;
                        }
                    }
                }
            }

            // pour chaque case candidat de la région
            // déterminer s'il existe au moins une case ligne hors région et une case colonne hors région qui ont le même candidat
            if ( (type & ENUM_BlockType.BLOCK_CROSS) != 0 )
            {
                // With both flags set, this pass runs after the line pass, keeps algoCells without
                // clearing it, and its foundOne replaces the line result.
                foreach (DataCell cell2 in blockCandCells)
                {
                    if (cell2 != cell)
                    {
                        // Counters are reset here because the pruning step below depends on them.
                        cell2.AlgoCellsNb = 0;
                        foundOne = false;

                        // Union of cell2's row and column, duplicates skipped, so either direction
                        // may bar the cell.
                        List<DataCell> cellsChecked = new List<DataCell>(dataGrid.GetRowDataCells(cell2.Row));
                        DataCell[] colCells = dataGrid.GetColDataCells(cell2.Col);
                        foreach (DataCell cell3 in colCells)
                        {
                            if (!cellsChecked.Contains(cell3))
                                cellsChecked.Add(cell3);
                        }

                        foreach (DataCell cell3 in cellsChecked)
                        {
                            // Every qualifying barrier is recorded, not just the first, and
                            // cell2's count rises per barrier.
                            if (cell3.Block != cell2.Block && (cell3.State & (DataCell.ENUM_State.USER | DataCell.ENUM_State.FIXED)) != 0 && cell3.Value == val)
                            {
                                if (!algoCells.Contains(cell3))
                                    algoCells.Add(cell3);

                                cell2.AlgoCellsNb++;
                                foundOne = true;
                            }
                        }

                        // One unbarred candidate cell makes the cross pass fail.
                        if (!foundOne)
                            break;
                    }
                }

                if (foundOne)
                {
                    // Trims barriers that every candidate cell sharing a unit with them can do
                    // without.
                    RemoveDuplicatedAlgoCells(cell, blockCandCells, algoCells);
                }
            }

            return foundOne;
        }

        //---------------------------------------------------------------------
     
        private void RemoveDuplicatedAlgoCells( DataCell cell, List<DataCell> tabCells, List<DataCell> algoCells )
        {
            // dans la liste des cellules algorithmiques bloquantes possibles, on regarde quelles sont les cellules qui sont bloquantes pour au moins deux cases candidates
            // dans un tel cas, on en supprime une et on retire un candidat sur les cellules candidatss qui contenaient cette cellule algorithmique bloquante

            List<DataCell> deletedCells = new List<DataCell>(algoCells);
            bool foundOne;

            // Iterates a snapshot so algoCells can be changed inside the loop; removing from a
            // List during its own foreach throws.
            foreach (DataCell algoCell in deletedCells)
            {
                // A barrier is kept if some other candidate cell sharing a unit with it has
                // AlgoCellsNb 1, meaning this barrier is that cell's only one.
                foundOne = true;

                foreach (DataCell cell2 in tabCells)
                {
                    if (cell2 != cell && cell2.isInSameUnitAs(algoCell) && cell2.AlgoCellsNb == 1)
                    {
                        foundOne = false;
                        break;
                    }
                }

                // Order matters: each removal lowers counts, which can make later barriers
                // necessary. Example: X is barred by P and Q with count 2; P comes first and is
                // removed, X drops to 1, then Q is kept.
                if (foundOne)
                {
                    algoCells.Remove(algoCell);

                    foreach (DataCell cell2 in tabCells)
                    {
                        if (cell2 != cell && cell2.isInSameUnitAs(algoCell))
                        {
                            // Every other candidate cell for which isInSameUnitAs(algoCell) is
                            // true loses one from its count, whether or not that barrier was
                            // counted for it.
                            cell2.AlgoCellsNb--;
                        }
                    }
                }
            }
        }
    }
}
