using System;
using System.Collections.Generic;
using System.Linq;
using Data;
using Utils;
using Algo;

namespace Resolution
{
    public class Solver2D : Utils.Observable, ISolver
    {
        private const int N = 3;                                  // Grid block size
        private const int N2 = 9;                                 // Grid size

        //Data
        private Data.DataGrid2D dataGrid;
        private Data.DataGrid2D dataGridSolved;
        private int nbRemainingCand;

        // Solutions
        private int nbSolutions;                // Nb of solutions found
        private int nbSolToCompute;             // Nb max of solutions to compute
        private Algo.Algorithm algo;            // All solution algorithms
        private int passNumber;                 // Pass number
        private Solution solution;

        // Hints and steps
        private bool firstStepDisplay;
        private bool displayCandidates;
        private bool hintDisplayed;

        [Flags]
        public enum ENUM_SolvingMode : long
        {
            FAST        = 4328527872L,
            TEST_TAE    = 8657043455L,
            STEP        = 17246978047L,
            NORMAL      = 34426847231L,
            OPTIMIZED_W_TAE = 68769808383L,
            OPTIMIZED_WO_TAE = 68786585599L,
            // Flags of their own, set by no mode above: SEARCH_RATING skips the step details,
            // ENUM_NO_SOLVING records a trial step without solving further.
            SEARCH_RATING = 1L << 37,
            ENUM_NO_SOLVING = 1L << 38,
        };

        [Flags]
        public enum ENUM_SolvingKey : long
        {
            FAST = 1L << 32,
            TEST_TAE = 1L << 33,
            STEP = 1L << 34,
            NORMAL = 1L << 35,
            OPTIMIZED = 1L << 36
        }
        private ENUM_SolvingMode solvingMode;
        public ENUM_SolvingMode SolvingMode
        {
            get
            {
                return solvingMode;
            }
            set
            {
                solvingMode = value;
            }
        }
        public ENUM_SolvingKey SolvingKey
        {
            get
            {
                // OPTIMIZED_W_TAE and OPTIMIZED_WO_TAE share one key; any other value maps to
                // FAST.
                switch (solvingMode)
                {
                    case ENUM_SolvingMode.FAST:
                        return ENUM_SolvingKey.FAST;
                    case ENUM_SolvingMode.TEST_TAE:
                        return ENUM_SolvingKey.TEST_TAE;
                    case ENUM_SolvingMode.STEP:
                        return ENUM_SolvingKey.STEP;
                    case ENUM_SolvingMode.NORMAL:
                        return ENUM_SolvingKey.NORMAL;
                    case ENUM_SolvingMode.OPTIMIZED_W_TAE:
                    case ENUM_SolvingMode.OPTIMIZED_WO_TAE:
                        return ENUM_SolvingKey.OPTIMIZED;
                    default:
                        return ENUM_SolvingKey.FAST;
                }
            }
        }

        // Full solve specificity
        private bool quickFullSolveDone;
        private bool candidatesRequired;

        // For display purpose
        private Rating rating;
        private enum ENUM_GridTransform
        {
            ROW_COL,                                    // row col
            ROWINV_COL,                                 // rowInv col
            ROW_COLINV,                                 // row colInv
            ROWINV_COLINV,                              // rowInv colInv
            ROW_COL_TRANS,                              // row col transposed
            ROWINV_COL_TRANS,                           // rowInv col transposed
            ROW_COLINV_TRANS,                           // row colInv transposed
            ROWINV_COLINV_TRANS                         // rowInv colInv transposed
        };

        // Constructor
        public Solver2D(Data.DataGrid2D dataGrid)
        {
            this.dataGrid = dataGrid;
            this.dataGridSolved = new Data.DataGrid2D();

            this.solution = new Solution();
            this.algo = new Algo.Algorithm(this);
            this.rating = new Rating();

            passNumber = 0;

            // Hint & steps is not solving dependant: used only for user
            firstStepDisplay = true;
            displayCandidates = false;
            hintDisplayed = true;

            nbSolutions = 0;
            nbSolToCompute = 1;
            solvingMode = ENUM_SolvingMode.FAST;
            quickFullSolveDone = false;

            candidatesRequired = false;
        }

        /// <summary>
        /// Reset case from original to initial
        /// Clear Data structures before a new solving pass
        /// Initial values = solved values by default values
        /// </summary>
        public void Reset()
        {
            // Unlike ResetWhenInput, this also clears the stored solution and sets the mode back
            // to FAST with one solution to compute.
            Initialize();
            dataGridSolved.EraseGrid();

            firstStepDisplay = true;
            displayCandidates = false;
            hintDisplayed = true;

            nbSolutions = 0;
            nbSolToCompute = 1;
            solvingMode = ENUM_SolvingMode.FAST;
            quickFullSolveDone = false;

            candidatesRequired = false;
        }

        /// <summary>
        /// Reset case if case is parsed/set  by the user
        /// Clear Data structures before a new solving pass
        /// Initial values = user values by default values
        /// </summary>
        public void ResetWhenInput()
        {
            // No initial values referenced to solve, the user may wan to print hint un the ts read solving
            dataGrid.Reset();
            dataGrid.ClearMarkers();

            solution.Clear();

            firstStepDisplay = true;
            hintDisplayed = true;
        }

		/// <summary>
		/// Clear Data structures before a new solving pass
		/// </summary>
		public void Initialize()
		{
			dataGrid.Reset();
		    algo.Reset();
            solution.Clear();
			passNumber = 0;

            candidatesRequired = false;
		}

		/// <summary>
		/// Clear Data structures before a new solving pass
		/// Before step solving
		/// </summary>
		public void InitializeBeforeStep()
		{
			// All candidates computed
			dataGrid.Reset();
            algo.Reset();
			solution.Clear();
			passNumber = 0;
		}

        #region Setter
        public void SetGrid(Data.DataGrid2D dataGrid)
        {
            this.dataGrid = dataGrid;
        }
        public void StoreFullSolution(Data.DataGrid2D dataSolution)
        {
            this.dataGridSolved.DeepCopy(dataSolution);
        }
        #endregion

        #region Getter
        public Data.DataGrid2D GetFullSolution()
        {
            return this.dataGridSolved;
        }
        public int NbSolToCompute
        {
            get
            {
                return this.nbSolToCompute;
            }
        }
        public Solution Solution
        {
            get
            {
                return this.solution;
            }
        }
        public bool CandidatesRequired
        {
            get
            {
                return this.candidatesRequired;
            }
        }
        #endregion

        public void SetFirstStepDisplay(bool firstStepDisplay)
        {
            this.firstStepDisplay = firstStepDisplay;
        }

        #region Solving and user functions
        /// <summary>
        /// Number of solutions
        /// primary li original grid
        /// The original grid is not modified
        /// </summary>
        public int GetSolutionsNb(int nbMaxSolutions)
        {
            // QuickFullSolve goes through Reset, which forces FAST, so the caller's mode is saved
            // here and put back afterwards.
            ENUM_SolvingMode mode = solvingMode;

            // A cached count is reused only when it was computed with at least as many solutions
            // allowed; asking for more forces a new solve.
            if (nbMaxSolutions > nbSolToCompute)
            {
                quickFullSolveDone = false;
            }
            int nbSol;

            if (quickFullSolveDone)
            {
                nbSol = nbSolutions;
            }
            else
            {
                nbSol = QuickFullSolve(nbMaxSolutions);
            }
            solvingMode = mode;

            return nbSol;
        }
        
        /// <summary>
        /// True if there is 1 unique solution for the grid
        /// The original grid is not modified
        /// </summary>
        public bool IsSolutionUnique()
        {
            bool isUnique;
            // Counting solutions erases user entries and solves in place, so the grid is copied
            // first and restored afterwards.
            Data.DataGrid2D localDataGrid = new Data.DataGrid2D(this.dataGrid);
            // Asking for at most 2 solutions is enough: 1 means unique, 0 means none, 2 means
            // several, without enumerating them all.
            isUnique = GetSolutionsNb(2) == 1;
            dataGrid.DeepCopy(localDataGrid);

            return isUnique;
        }

        /// <summary>
        /// True if trial and error technique is needed to resolve the grid using this solver
        /// Trial and error is the last solving decision
        /// </summary>
        public bool IsTrialAndErrorNeeded()
        {
            ENUM_SolvingMode mode = solvingMode;
            solvingMode = ENUM_SolvingMode.TEST_TAE;
            Data.DataGrid2D localDataGrid = new Data.DataGrid2D(this.dataGrid);
            Initialize();
            Solve(dataGrid, solution);
            dataGrid.DeepCopy(localDataGrid);
            solvingMode = mode;

            // The flag is read from the algorithm after the grid is restored, so it reflects the
            // TEST_TAE solve just done.
            return algo.TrialAndErrorNeeded;
        }

        /// <summary>
        /// Rating is expressed thru it's number (seniority) and it's levek (Easy, ...)
        /// Resolution may change the user grid, so we need to store it first and then restore it after rating
        /// </summary>
        /// <returns>Rate</returns>
        public int RateGrid()
        {
            int rate = 0;
            ENUM_SolvingMode mode = solvingMode;
            Data.DataGrid2D localDataGrid = new Data.DataGrid2D(this.dataGrid);
            // NormalFullSolve erases user entries and fills the grid, hence the copy before it and
            // the restore after it.
            NormalFullSolve();
            dataGrid.DeepCopy(localDataGrid);
            solvingMode = mode;
            // The rating is computed from the solution steps before Initialize clears them.
            rating.Compute(solution);
            rate = rating.Rate;
            Initialize();

            return rate;
        }

        /// <summary>
        /// Check errors in grid
        /// For each candidate of each free value cell, check with grid solved (SIN)
        /// It detects all input errors (usually done by the user)
        /// </summary>
        /// <returns>true if no error has been found</returns>
        public bool CheckGrid()
        {
            bool noErrorFound = true;
            // Called for its side effect: it fills dataGridSolved, which every comparison below
            // relies on.
            IsSolutionUnique();

            for (int i = 0; i < N2; i++)
            {
                for (int j = 0; j < N2; j++)
                {
                    Data.DataCell cell = dataGrid.GetDataCell(i, j);
                    Data.DataCell cellSolved = dataGridSolved.GetDataCell(i, j);

                    // Entered values are compared with the solved grid; a mismatch keeps the wrong
                    // value in UserCheckValue so CorrectGrid can act on it.
                    if (cell.State == Data.DataCell.ENUM_State.USER ||
                        cell.State == Data.DataCell.ENUM_State.TRIAL)
                    {
                        if (cell.Value != cellSolved.Value)
                        {
                            cell.Marker = DataCell.ENUM_Marker.CHECKED;
                            cell.UserCheckValue = cell.Value;
                            noErrorFound = false;
                        }
                    }
                    else if (cell.State == Data.DataCell.ENUM_State.CANDIDATE)
                    {
                        // The candidate list is copied first, so the missing solved value added
                        // just below is not itself checked against the unit's singles.
                        List<byte> candidates = new List<byte>(cell.Candidates);
                        if (!(candidates.Contains(cellSolved.Value)))
                        {
                            cell.Marker = DataCell.ENUM_Marker.CHECKED;
                            cell.AddCheckValue = cellSolved.Value;
                            cell.Candidates.Add(cell.AddCheckValue);
                            noErrorFound = false;
                        }

                        List<Data.DataCell> unitCells;
                        foreach (byte candidate in candidates)
                        {
                            // A candidate equal to a single already placed in the same unit is
                            // flagged for removal; the unit cell itself is excluded so a cell
                            // never conflicts with itself.
                            unitCells = dataGrid.GetUnitDataCells(cell);
                            foreach (Data.DataCell unitCell in unitCells)
                            {
                                if (unitCell != cell &&
                                    unitCell.State == Data.DataCell.ENUM_State.SINGLE &&
                                    unitCell.Value == candidate)
                                {
                                    cell.Marker = DataCell.ENUM_Marker.CHECKED;
                                    cell.RemoveCheckValues.Add(candidate);
                                    noErrorFound = false;
                                }
                            }
                        }
                    }
                }
            }

            return noErrorFound;
        }

        /// <summary>
        /// Correct errors of grid found by CheckGrid
        /// </summary>
        public void CorrectGrid()
        {
            for (int i = 0; i < N2; i++)
            {
                for (int j = 0; j < N2; j++)
                {
                    Data.DataCell cell = dataGrid.GetDataCell(i, j);

                    // Only cells flagged by CheckGrid are touched; without a CheckGrid call first,
                    // nothing changes.
                    if (cell.Marker == Data.DataCell.ENUM_Marker.CHECKED)
                    {
                        if (cell.State == Data.DataCell.ENUM_State.USER ||
                            cell.State == Data.DataCell.ENUM_State.TRIAL)
                        {
                            // A zero UserCheckValue means the entry was not found wrong, so only
                            // entries flagged as wrong are cleared.
                            if (cell.UserCheckValue != 0)
                            {
                                cell.Clear();
                            }
                        }
                        else if (cell.State == Data.DataCell.ENUM_State.CANDIDATE)
                        {
                            // A zero AddCheckValue means no solved value was missing from the
                            // candidates.
                            if (cell.AddCheckValue != 0)
                            {
                                cell.Candidates.Add(cell.AddCheckValue);
                            }
                            foreach (byte rem in cell.RemoveCheckValues)
                            {
                                cell.Candidates.Remove(rem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get grid rate : Sudoku puzzle level of difficulty
        /// </summary>
        /// <returns>GridRate</returns>
        public int GetGridRate()
        {
            return rating.Rate;
        }

        /// <summary>
        /// Get grid level : Sudoku puzzle level of difficulty
        /// </summary>
        /// <returns>GridLevel</returns>
        public Rating.ENUM_Level GetGridLevel()
        {
            return rating.Level;
        }

        /// <summary>
        /// Get grid level description : Sudoku puzzle level description
        /// </summary>
        /// <returns>GridLevelDescription</returns>
        public string GetGridLevelDescription()
        {
            return rating.LevelDescription;
        }
        #endregion  // Solving and user functions

        #region Full solving functions
        public void NormalFullSolve()
        {
            // Fills dataGridSolved before the human-style solve replaces the grid contents.
            IsSolutionUnique();

            solvingMode = ENUM_SolvingMode.NORMAL;

            // Fixed user entries only
            dataGrid.EraseUserEntries();

            Initialize();
            Solve(dataGrid, solution);
        }
        public void OptimizedFullSolve()
        {
            // The two calls fill dataGridSolved and the trial and error flag before the eight
            // trial solves.
            IsSolutionUnique();
            IsTrialAndErrorNeeded();
            solvingMode = ENUM_SolvingMode.OPTIMIZED_WO_TAE;

            // One slot per grid symmetry, in the order of ENUM_GridTransform: plain, rows
            // inverted, columns inverted, both, then the same four on the transposed grid.
            int[] solutionStep          = new int[8];
            int[] NbTrialAndErrorSteps  = new int[8];

            // Fixed user entries only
            dataGrid.EraseUserEntries();
            Initialize();


            // Backup user grid
            Data.DataGrid2D userGrid = new Data.DataGrid2D(this.dataGrid);

            // Pass 0
            Solve(dataGrid, solution);
            solutionStep[0] = passNumber;
            NbTrialAndErrorSteps[0] = solution.GetTrialAndErrorStepNb();
            dataGrid.DeepCopy(userGrid);

            // -- INVERSE ROW CELLS --
            dataGrid.InvertRowCells();
            Initialize();
            Solve(dataGrid, solution);
            solutionStep[1] = passNumber;
            NbTrialAndErrorSteps[1] = solution.GetTrialAndErrorStepNb();
            dataGrid.DeepCopy(userGrid);

            // -- INVERSE COLUMN CELLS --
            dataGrid.InvertColCells();
            Initialize();
            Solve(dataGrid, solution);
            solutionStep[2] = passNumber;
            NbTrialAndErrorSteps[2] = solution.GetTrialAndErrorStepNb();
            dataGrid.DeepCopy(userGrid);

            // -- INVERSE ROW CELLS AND COLUMN CELLS --
            dataGrid.InvertRowCells();
            dataGrid.InvertColCells();
            Initialize();
            Solve(dataGrid, solution);
            solutionStep[3] = passNumber;
            NbTrialAndErrorSteps[3] = solution.GetTrialAndErrorStepNb();
            dataGrid.DeepCopy(userGrid);


            // -- TRANSPOSED GRID CELLS --
            dataGrid.Transpose();
            Initialize();
            Solve(dataGrid, solution);
            solutionStep[4] = passNumber;
            NbTrialAndErrorSteps[4] = solution.GetTrialAndErrorStepNb();
            dataGrid.DeepCopy(userGrid);


            // -- TRANSPOSED GRID CELLS INVERSE ROW CELLS --
            dataGrid.Transpose();
            dataGrid.InvertRowCells();
            Initialize();
            Solve(dataGrid, solution);
            solutionStep[5] = passNumber;
            NbTrialAndErrorSteps[5] = solution.GetTrialAndErrorStepNb();
            dataGrid.DeepCopy(userGrid);

            // -- TRANSPOSED GRID CELLS INVERSE COLUMN CELLS --
            dataGrid.Transpose();
            dataGrid.InvertColCells();
            Initialize();
            Solve(dataGrid, solution);
            solutionStep[6] = passNumber;
            NbTrialAndErrorSteps[6] = solution.GetTrialAndErrorStepNb();
            dataGrid.DeepCopy(userGrid);

            // -- TRANSPOSED GRID CELLS INVERSE ROW CELLS AND COLUMN CELLS --
            dataGrid.Transpose();
            dataGrid.InvertRowCells();
            dataGrid.InvertColCells();
            Initialize();
            Solve(dataGrid, solution);
            solutionStep[7] = passNumber;
            NbTrialAndErrorSteps[7] = solution.GetTrialAndErrorStepNb();
            dataGrid.DeepCopy(userGrid);
            // Clears the last trial's steps so the replay below records only the chosen symmetry.
            Initialize();

            // Search the pass number with min passes nb and min trial and error nb
            int minPassNb = Int32.MaxValue;
            int minTrialAndErrorNb = Int32.MaxValue;
            int minPass = 0;
            // A pass is kept when it needs less trial and error than the lowest seen so far, or as
            // much with strictly fewer passes; on a full tie the earliest symmetry wins.
            for (int i = 0; i <= 7; i++)
            {
                if (NbTrialAndErrorSteps[i] < minTrialAndErrorNb
                    || NbTrialAndErrorSteps[i] == minTrialAndErrorNb && solutionStep[i] < minPassNb)
                {
                    minTrialAndErrorNb = NbTrialAndErrorSteps[i];
                    minPassNb = solutionStep[i];
                    minPass = i;
                }
            }
            int info = minPass;

            // Redo solve to get the solution
            switch (info)
            {
                case 0:
                    Solve(dataGrid, solution);
                    break;

                case 1:
                    dataGrid.InvertRowCells();
                    Solve(dataGrid, solution);
                    dataGrid.InvertRowCells();
                    break;

                case 2:
                    dataGrid.InvertColCells();
                    Solve(dataGrid, solution);
                    dataGrid.InvertColCells();
                    break;

                case 3:
                    dataGrid.InvertRowCells();
                    dataGrid.InvertColCells();
                    Solve(dataGrid, solution);
                    // Inversions are undone before the transpose, the reverse of how they were
                    // applied.
                    dataGrid.InvertColCells();
                    dataGrid.InvertRowCells();
                    break;

                case 4:
                    dataGrid.Transpose();
                    Solve(dataGrid, solution);
                    dataGrid.Transpose();
                    break;

                case 5:
                    dataGrid.Transpose();
                    dataGrid.InvertRowCells();
                    Solve(dataGrid, solution);
                    dataGrid.InvertRowCells();
                    dataGrid.Transpose();
                    break;

                case 6:
                    dataGrid.Transpose();
                    dataGrid.InvertColCells();
                    Solve(dataGrid, solution);
                    dataGrid.InvertColCells();
                    dataGrid.Transpose();
                    break;

                case 7:
                    dataGrid.Transpose();
                    dataGrid.InvertRowCells();
                    dataGrid.InvertColCells();
                    Solve(dataGrid, solution);
                    dataGrid.InvertColCells();
                    dataGrid.InvertRowCells();
                    dataGrid.Transpose();
                    break;
            }

            solution.PrintWholeSolution();
        }
        #endregion  // Full solving functions

        #region Display functions
        public void DisplayFullSolution()
        {
            IsSolutionUnique();

            // Update grid copy. The solution holds the state the grid had when it was solved
            // (EMPTY for a game just loaded), so the grid keeps its own.
            Data.AbstractDataGrid.ENUM_State state = dataGrid.State;
            dataGrid.DeepCopy(dataGridSolved);
            dataGrid.State = state;

            // Data save grid
            Data.HistoLevels<Data.DataGrid2D> dataLevels = Data.HistoLevels<Data.DataGrid2D>.GetInstance();

            Data.DataGrid2D levelGrid = dataLevels.GetLevel().DataGrid;
            // A level is added to the history only when the grid differs from the current level,
            // so repeated requests do not stack identical entries.
            if (!dataGrid.Equals(levelGrid))
            {
                dataLevels.AddLevel(this.dataGrid);
            }
        }

        public void DisplayStepSolution()
        {
            hintDisplayed = true;
            displayCandidates = false;

            string localSolvingDescription = null;

            // The value is saved before FirstStepDisplay flips the flag, so the history records
            // which half of the step this level came from.
            bool localFirstStepDisplay = firstStepDisplay;
            if (firstStepDisplay)
            {
                FirstStepDisplay();
                localSolvingDescription = solution.GetStepSolution();
                // When the step needs candidates shown, the first call stops after showing them
                // and the next call applies the step; otherwise both halves run at once.
                if (!displayCandidates)
                {
                    SecondStepDisplay();
                }
            }
            else
            {
                localSolvingDescription = solution.GetStepSolution();
                SecondStepDisplay();
            }

            // HistoGrid
            Data.HistoLevels<Data.DataGrid2D> dataLevels = Data.HistoLevels<Data.DataGrid2D>.GetInstance();
            Data.DataGrid2D levelGrid = dataLevels.GetLevel().DataGrid;
            if (!dataGrid.Equals(levelGrid))
            {
                dataLevels.AddLevel(this.dataGrid, localSolvingDescription, solution.Step, localFirstStepDisplay);
            }
        }

        #region HintAndStepSubFunctions
        /// <summary>
        /// Reset timer : typically when the solver is in ts reading case 
        /// Timer will be displayed from this value
        /// </summary>
        public void ResetTime()
        {
            algo.Time = 0.0f;
        }

        private void FirstStepDisplay()
        {
            // The step solution is computed lazily, only on the first request since the last
            // reset.
            if (solution.GetStepSolution() == null)
            {
                NormalStepSolve();
            }
            dataGrid.ClearMarkers();
            dataGrid.ResetHyp();

            solution.PrintStepSolution();
            SetChanged(solution.GetStepSolution());

            // Candidates are computed only when the current step needs them.
            displayCandidates = solution.GetStepRequiredCand();
            if (displayCandidates)
            {
                dataGrid.ComputeCandidates();
            }

            solution.RegisterStepSolutionInCells();

            // The flag alternates between showing a step and applying it; SecondStepDisplay flips
            // it back.
            firstStepDisplay = !firstStepDisplay;
        }
        
        /// <summary>
        /// Second part of display manager
        /// </summary>
        private void SecondStepDisplay()
        {
            List<SolutionCell> cellsList = solution.GetStepCellsList();
            if (cellsList != null)
            {
                Data.DataCell dataCell;
                List<byte> removeStepValues;
                foreach (SolutionCell solutionCell in cellsList)
                {
                    // SET markers place the value as a user entry; REMOVE markers delete only the
                    // listed candidates. Other markers change nothing.
                    dataCell = solutionCell.Cell;

                    // Set cell's value
                    if (solutionCell.Marker == DataCell.ENUM_Marker.SET ||
                        solutionCell.Marker == DataCell.ENUM_Marker.SET_AND_ALGO)
                    {
                        dataGrid.SetCellValue(dataCell, solutionCell.UserStepValue, DataCell.ENUM_State.USER);
                    }
                    else if (solutionCell.Marker == DataCell.ENUM_Marker.REMOVE ||
                        solutionCell.Marker == DataCell.ENUM_Marker.REMOVE_AND_ALGO)
                    {
                        removeStepValues = solutionCell.RemoveStepValues;
                        foreach (byte candidate in removeStepValues)
                        {
                            dataCell.RemoveCandidate(candidate);
                        }
                    }
                }
            }

            // Moves to the next recorded step once this one is applied.
            solution.Step += 1;
            firstStepDisplay = !firstStepDisplay;
        }
        #endregion  // HintAndStepSubFunctions
        #endregion  // Display functions

        #region Resolving functions
        /// <summary>
        /// Hint: incremental solving operation  on original grid data until a new value is found or a candidate is removed
        /// </summary>
        public void DisplayHint()
        {
            // A hint makes the next step display start from its first half.
            firstStepDisplay = true;
            bool localCandidatesRequired = false;
            // Hints alternate: the first press shows the hint markers, the next clears them and
            // takes the step counter back by one so the same step can be shown again.
            if (hintDisplayed)
            {
                if (solution.GetStepSolution() == null)
                {
                    NormalStepSolve();
                }
                dataGrid.ClearMarkers();
                solution.PrintStepSolution();
                SetChanged(solution.GetStepSolution());

                localCandidatesRequired = solution.GetStepRequiredCand();
                if (localCandidatesRequired)
                {
                    dataGrid.ComputeCandidates();
                }
                solution.RegisterHintInCells();

                hintDisplayed = !hintDisplayed;
            }
            else
            {
                dataGrid.ClearMarkers();
                solution.Step -= 1;
                SetChanged();
                hintDisplayed = !hintDisplayed;
            }

            // HistoGrid
            Data.HistoLevels<Data.DataGrid2D> dataLevels = Data.HistoLevels<Data.DataGrid2D>.GetInstance();
            Data.DataGrid2D levelGrid = dataLevels.GetLevel().DataGrid;
            if (!dataGrid.Equals(levelGrid))
            {
                dataLevels.AddLevel(dataGrid, solution.GetStepSolution(), solution.Step);
            }
        }
      
        /// <summary>
        /// Solver at Assisted /Optimized /Normal etc Resolution level from global variable solvingMode
        /// It is the main core for solving operation
        /// </summary>      
        public void Solve(Data.DataGrid2D localGrid, Solution localSolution)
        {
            algo.Initialize(localGrid, localSolution);

            // Algorithm passes
            localGrid.ComputeCandidates();
            nbRemainingCand = localGrid.GetCandidatesTotalNb();

            // Each pass tries the techniques in fixed order, easiest first, and restarts from the
            // top as soon as one makes progress, so an advanced technique runs only when every
            // cheaper one found nothing.
            while (nbRemainingCand > 0)
            {
                #region Human solving steps
                // ------------- Human solving steps ------------
                if ((solvingMode != ENUM_SolvingMode.FAST) && (solvingMode != ENUM_SolvingMode.TEST_TAE))
                {
                    // Simple technique 0 : if only one single possible for one cell then remaining candidates in cell are removed
                    if (!candidatesRequired && algo.NakedSingle(Beginner.ENUM_NakedSingleType.SINGLE_IN_GROUP))
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        // When the mode value shares the STEP key bit, Solve returns after one
                        // successful technique so exactly one step is recorded; otherwise the loop
                        // continues with a fresh candidate count.
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) == 0 )
                        continue;
                        else
                        return;
                    }

                    // Simple technique 2 : if a candidate value is contained by only one cell in a block or line then other cells have not this candidate value
                    if (!candidatesRequired && algo.NakedSingle(Beginner.ENUM_NakedSingleType.SINGLE_IN_BOX_LINE))// For block-line if contained in single, remaining in single are removed
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) == 0 )
                        continue;
                        else
                        return;
                    }
                    if (!candidatesRequired && algo.HiddenSingle(Beginner.ENUM_HiddenSingleType.SINGLE_IN_BOX_LINE))// For block-line if candidate contained in single removed candidates in single are wiped
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) == 0 )
                        continue;
                        else
                        return;
                    }
                    if (!candidatesRequired && algo.NakedSingle(Beginner.ENUM_NakedSingleType.SINGLE_IN_BOX_CROSS))// For block-cross if contained in single, remaining in single are removed
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) == 0 )
                        continue;
                        else
                        return;
                    }
                    if (!candidatesRequired && algo.HiddenSingle(Beginner.ENUM_HiddenSingleType.SINGLE_IN_BOX_CROSS))// For block-cross if candidate contained in single removed candidates in single are wiped
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) == 0 )
                        continue;
                        else
                        return;
                    }
                    if (!candidatesRequired && algo.NakedSingle(Beginner.ENUM_NakedSingleType.SINGLE_IN_ROWCOL))// For row-col if contained in single, remaining in single are removed
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) == 0 )
                        continue;
                        else
                        return;
                    }
                    if (!candidatesRequired && algo.HiddenSingle(Beginner.ENUM_HiddenSingleType.SINGLE_IN_ROWCOL))// For row-col if candidate contained in single removed candidates in single are wiped
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) == 0 )
                        continue;
                        else
                        return;
                    }
                    if (!candidatesRequired && algo.NakedSingle(Beginner.ENUM_NakedSingleType.SINGLE_IN_UNIT))// For all unit types if contained in single, remaining in single are removed
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) == 0 )
                        continue;
                        else
                        return;
                    }
                    // Reached only when no beginner technique applied; from here on the beginner
                    // block is skipped until Initialize clears the flag, so later passes start
                    // with the candidate-based techniques.
                    candidatesRequired = true;
                }
                #endregion

				// Simple technique 1 : singles : only one value left for the cell <=> all remaining values are deleted
                if (algo.NakedSingle(Beginner.ENUM_NakedSingleType.SINGLE))// For all unit types if contained in single, remaining in single are removed
                {
                    nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                    if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                    return;
                }


				// Simple technique 3 : if a candidate value is contained by only one cell in a unit (block, row, col) then other cells have not this candidate value
                else if (algo.HiddenSingle(Beginner.ENUM_HiddenSingleType.ALL))// For all unit types if candidate contained in single removed candidates in single are wiped
                {
                    nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                    if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                    return;
                }

                // ----------- Advanced solving steps ------------
                else
                {
                    // FAST skips every subset, exclusion and wing technique and falls straight to
                    // trial and error; TEST_TAE still runs them, which lets IsTrialAndErrorNeeded
                    // report whether they alone were enough.
                    if ((solvingMode != ENUM_SolvingMode.FAST))
                    {
                    // Simple technique 4 : if naked subset N cells have N candidates set then remaining candidates in row or col or block are removed
                    if (algo.NakedSubset(ref nbRemainingCand, Basic.ENUM_NakedSubsetType.PAIR))
                    {
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }

                    // Simple technique 5 : if a candidate value is in only one row or one col of a block then it is removed from the other rows or cols
                    if (algo.RowColBlockExcl())
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }

                    // Simple technique 6 : block-block exclusion  -- block intersection facility will be used for Normal-Optimized search scenario
                    if (algo.BlockBlockExcl())
                    {
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }

                    // Simple technique 7 : if naked subset N cells have N candidates set then remaining candidates in row or col or block are removed
                    if (algo.NakedSubset(ref nbRemainingCand, Basic.ENUM_NakedSubsetType.TRIPLE| Basic.ENUM_NakedSubsetType.QUAD))
                    {
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }

                    // Simple technique 8 : if hidden subset N candidates are found in only N cells then remaining candidates in cells N are removed
                    if (algo.HiddenSubset(ref nbRemainingCand, Basic.ENUM_HiddenSubsetType.PAIR| Basic.ENUM_HiddenSubsetType.TRIPLE| Basic.ENUM_HiddenSubsetType.QUAD))
                    {
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }

                    // Intermediate technique 9 : X-wing
                    if (algo.X_Wing(ref nbRemainingCand))
                    {
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }

                    // Intermediate technique 10 : XY-Wing
                    if (algo.XY_Wing(ref nbRemainingCand))
                    {
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }

                    // Intermediate technique 11 : Swordfish (X-wing of size 3)
                    if (algo.Swordfish(ref nbRemainingCand))
                    {
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }

                    // Intermediate technique 12 : Simple Coloring
                    if (algo.SimpleColoring(ref nbRemainingCand))
                    {
                        if ((solvingMode & (ENUM_SolvingMode)ENUM_SolvingKey.STEP) != 0)
                        return;
                        else
                        { passNumber += 1; continue; }
                    }
                    }

                    // Simple Technique 13 : Trial and error
                    algo.TrialAndError(ref nbRemainingCand, ref passNumber);
                        return;
                }
            }
        }

        /// <summary>
        /// Full solve in a fast mode (Trial and Error and step by step solving)
        /// Limited number of solutions
        /// </summary>
        /// <param name="nbSolToCompute"></param>
        /// <returns></returns>
        public int QuickFullSolve(int nbSolToCompute)
        {
            Reset();
            solvingMode = ENUM_SolvingMode.FAST;
            this.nbSolToCompute = nbSolToCompute;
            nbSolutions = 0;
            // User entries are erased before and after solving, so only given values count and the
            // solve leaves no filled cells behind.
            dataGrid.EraseUserEntries();

            // An invalid grid is not solved and reports 0 solutions.
            if (dataGrid.IsCreatedValid())
            {
                Solve(dataGrid, solution);

                // The grid is stored as the full solution only when no trial and error was needed.
                if (!algo.TrialAndErrorNeeded)
                {
                    // Store full solution
                    StoreFullSolution(this.dataGrid);
                }
                nbSolutions = algo.SolutionsNb;
                dataGrid.EraseUserEntries();
            }

            // Marked done even for an invalid grid, so GetSolutionsNb returns the cached 0 until a
            // larger maximum is asked for.
            quickFullSolveDone = true;

            return nbSolutions;
        }

        /// <summary>
        /// Normal full solving with step
        /// </summary>
        private void NormalStepSolve()
        {
            IsSolutionUnique();
            solvingMode = ENUM_SolvingMode.STEP;

            InitializeBeforeStep();
            // The step solve fills the grid, so it is copied and restored; only the recorded
            // solution steps are kept.
            Data.DataGrid2D localGrid = new Data.DataGrid2D(this.dataGrid);
            Solve(dataGrid, solution);
            dataGrid.DeepCopy(localGrid);

            // Step replay starts from the first recorded step.
            solution.ResetStep();
        }
        #endregion  // Resolving functions
    }
}
