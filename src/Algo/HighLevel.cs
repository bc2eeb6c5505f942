/*
 * Implements two fallback solving techniques for a 9x9 grid: simple coloring over chains of a
 * single candidate, and trial and error. SimpleColoring runs FindChain several times, each time
 * plugging a different detector into the FindChainAlgo delegate. FindChain starts a chain at each
 * candidate of each unsolved cell, and BuildChain and AddCellInChain extend it depth-first through
 * alternately marked cells, calling the detector after every addition. The fields chain,
 * candInChain and the three found flags carry state between these methods, so detectors only make
 * sense while FindChain is running. Initialize with a grid and solution must be called before any
 * solving method.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Utils;
using Data;

namespace Algo
{
    public class HighLevel
    {
        /// <summary>
        /// N2 bounds the row, column and candidate-count loops below, covering indices 0 to 8 and
        /// counts up to 9.
        /// </summary>
        public const int N = 3;
        public const int N2 = 9;

        /// <summary>
        /// Detector called after each cell joins the chain; SimpleColoring swaps it between
        /// FindContradiction, FindDoubleExclusion and FindLoop before each FindChain pass.
        /// </summary>
        private ChainAlgoHandler FindChainAlgo;
        private Resolution.Solver2D solver;
        private DataGrid2D dataGrid;
        private Resolution.Solution solution;
        /// <summary>
        /// Current chain in order of addition, with HypState giving each cell's mark. BuildChain
        /// removes cells when it backtracks, so after a find the chain holds exactly the path that
        /// produced it.
        /// </summary>
        private List<DataCell> chain;
        /// <summary>
        /// The two true-marked cells that see each other when a contradiction is found, kept for
        /// the display text.
        /// </summary>
        private DataCell contradCell_1;
        private DataCell contradCell_2;
        /// <summary>
        /// Cells that will lose candInChain, filled by FindDoubleExclusion and FindLoop
        /// respectively and emptied at the start of every FindChain.
        /// </summary>
        private List<DataCell> doubleExclCells;
        private List<DataCell> loopExclCells;
        /// <summary>
        /// Once any of these is set, every loop and recursion in the chain search stops, leaving
        /// chain and candInChain as they were at the find.
        /// </summary>
        private bool contradFound;
        private bool doubleExclFound;
        private bool loopFound;
        /// <summary>
        /// Candidate digit followed by the chain currently being built.
        /// </summary>
        private byte candInChain;

        private enum ENUM_Link
        {
            STRONG,
            WEAK
        }
        private enum ENUM_AddType
        {
            INSERT,
            APPEND
        }

        private delegate void ChainAlgoHandler(ENUM_Link linkType);

        // TAE vars
        private bool gridSolved;
        /// <summary>
        /// Outcome flags for trial and error, set by TrialAndError after a trial and cleared by
        /// Initialize.
        /// </summary>
        private bool gridFailed;
        /// <summary>
        /// Number of solutions found by trial and error, compared with solver.NbSolToCompute to
        /// stop early; only Reset clears it.
        /// </summary>
        private int solutionsNb;
        private bool trialAndErrorNeeded;
        /// <summary>
        /// Seconds accumulated across SimpleColoring calls; the setter lets the caller reset or
        /// adjust it.
        /// </summary>
        private float time;
    //"Solvers"


	public HighLevel(Resolution.Solver2D solver)
        {
		    // dataGrid and solution stay null until Initialize(grid, solution) is called.
		    this.solver = solver;
		    chain = new List<DataCell>();
		    doubleExclCells = new List<DataCell>();
		    loopExclCells = new List<DataCell>();
		    gridSolved = false;
		    gridFailed = false;
		    solutionsNb = 0;
		    trialAndErrorNeeded = false;
		    time = 0;
	    } //"Constructor"


	    /// <summary>
	    /// Clears only the per-grid outcome flags; solutionsNb and trialAndErrorNeeded are kept,
	    /// and Reset clears those as well.
	    /// </summary>
	    public void Initialize()
        {
		    gridSolved = false;
		    gridFailed = false;
	    } //"Initialize with default values"


	    public void Initialize(DataGrid2D dataGrid, Resolution.Solution solution)
        {
		    this.dataGrid = dataGrid;
		    this.solution = solution;
		    Initialize();
	    } //"Initialize grid and solution"


	    public void Reset()
        {
		    Initialize();
		    solutionsNb = 0;
		    trialAndErrorNeeded = false;
	    } //"Reset parameters"


	    public int SolutionsNb 
        {
		    get { return solutionsNb; }
	    } //"Get solutions number"


	    public bool TrialAndErrorNeeded
        {
		    get { return trialAndErrorNeeded; }
	    } //"Get trial and error flag"


	    public float Time
        {
		    get { return time; }
		    set { time = value; }
	    } //"Get and set computing time"


	    /// <summary>
	    /// Tries detectors in a fixed order and stops at the first pass that removes candidates:
	    /// strong-link contradiction, strong-link double exclusion, weak-link loop, weak-link
	    /// contradiction, then weak-link double exclusion. Each pass updates nbRemainingCand. The
	    /// method returns true if any pass reduced the candidate total.
	    /// </summary>
	    public bool SimpleColoring(ref int nbRemainingCand)
        {
            bool candFound = false;
            DateTime startTime = DateTime.Now;

            FindChainAlgo = new ChainAlgoHandler(FindContradiction);
            candFound = FindChain(ref nbRemainingCand, ENUM_Link.STRONG);
            if (!candFound)
            {
                FindChainAlgo = new ChainAlgoHandler(FindDoubleExclusion);
                candFound = FindChain(ref nbRemainingCand, ENUM_Link.STRONG);
            }
            if (!candFound)
            {
                FindChainAlgo = new ChainAlgoHandler(FindLoop);
                candFound = FindChain(ref nbRemainingCand, ENUM_Link.WEAK);
            }
            if (!candFound)
            {
                FindChainAlgo = new ChainAlgoHandler(FindContradiction);
                candFound = FindChain(ref nbRemainingCand, ENUM_Link.WEAK);
            }
            if (!candFound)
            {
                FindChainAlgo = new ChainAlgoHandler(FindDoubleExclusion);
                candFound = FindChain(ref nbRemainingCand, ENUM_Link.WEAK);
            }

            // Ticks are 100 ns units, so dividing by 10,000,000 gives seconds. For example,
            // 2,500,000 elapsed ticks adds 0.25 s.
            time += (DateTime.Now.Ticks - startTime.Ticks) / 10000000.0f;

            return candFound;
        } //"Simple coloring algorithm"


	    /// <summary>
	    /// Tries every candidate of every unsolved cell as a chain start until the current detector
	    /// sets a flag. It then applies that deduction to the grid and, unless the solver is in
	    /// TEST_TAE mode, records a display step. It returns true only when the grid's total
	    /// candidate count dropped: for example, 120 before and 118 after gives true and sets
	    /// nbRemainingCand to 118.
	    /// </summary>
	    private bool FindChain(ref int nbRemainingCand, ENUM_Link linkType)
        {
            List<DataCell> cellsToResolve = new List<DataCell>();
            List<DataCell> cellsToAdd = new List<DataCell>();

            // Clear results from the previous pass, because the detectors only ever set these
            // fields and never clear them.
            contradCell_1 = contradCell_2 = null;
            doubleExclCells.Clear();
            loopExclCells.Clear();
            contradFound = false;
            doubleExclFound = false;
            loopFound = false;
            candInChain = 0;

            // Link-type word inserted into the display text of the step.
            string linkTypeString = null;
            if (linkType == ENUM_Link.STRONG) linkTypeString = "fortement";
            if (linkType == ENUM_Link.WEAK) linkTypeString = "faiblement";

            //for each cell
            for (int row = 0; row < N2 && !contradFound && !doubleExclFound && !loopFound; row++)
                for (int col = 0; col < N2 && !contradFound && !doubleExclFound && !loopFound; col++)
                {
                    // The row and column loops also test the found flags, so the scan stops at the
                    // first deduction with its chain intact.
                    DataCell cell = dataGrid.GetDataCell(row, col);

                    //check only candidate cells
                    if (cell.State == DataCell.ENUM_State.CANDIDATE)
                    {
                        List<byte> candList = cell.Candidates;

                        //for each candidate of the cell
                        foreach (byte cand in candList)
                        {
                            //tests a chain
                            dataGrid.ResetHyp();
                            // Each start clears all hypotheses and marks the start cell true with
                            // the candidate, so marks from earlier chains cannot interfere.
                            cell.HypValue = cand;
                            cell.HypState = true;
                            candInChain = cand;

                            chain.Clear();
                            chain.Add(cell);

                            //entry point
                            BuildChain(cell, linkType);

                            // Leaving the candidate loop here keeps chain and candInChain at the
                            // values the deduction below needs.
                            if (contradFound || doubleExclFound || loopFound) break;
                        }
                    }
                }

		    //contradiction found
		    if (contradFound)
            {
                //recovering the cells to be removed and the others
                if (linkType == ENUM_Link.STRONG)
                {
                    //one cell will be removed
				    foreach (DataCell cellInChain in chain)
                    {
					    // With strong links, two true cells that see each other make the true
					    // marking impossible. The candidate is removed from every true cell, and
					    // every false cell receives it as its value.
					    if (cellInChain.HypState)
                        {
						    // Only cells where the removal actually happened are listed for
						    // display.
						    if (cellInChain.RemoveCandidate(candInChain))
                            {
							    cellsToResolve.Add(cellInChain);
                            }
                        }
                    }

				    //and the others will take the tested cant
				    foreach (DataCell cellInChain in chain)
                    {
					    if (!cellInChain.HypState)
                        {
						    dataGrid.SetCellValue(cellInChain, candInChain, DataCell.ENUM_State.USER);
						    cellsToAdd.Add(cellInChain);
                        }
                    }
                }
                else
                {
				    //only one cell will be removed
				    DataCell cellInChain = chain[0];
				    // With weak links only the start cell's hypothesis is refuted, so only
				    // chain[0] loses the candidate.
				    cellInChain.RemoveCandidate(candInChain);
				    cellsToResolve.Add(cellInChain);
                }


			    // In TEST_TAE mode the deduction is applied but no step is recorded.
			    if (solver.SolvingMode != Resolution.Solver2D.ENUM_SolvingMode.TEST_TAE)
                {
				    //contradiction display
                    string displayString = "Contradiction [{0}] dans les cellules L{1}C{2} et L{3}C{4} de la chaîne " + linkTypeString + " liée :\n";
                    // Displayed row and column labels are 1-based, hence the +1 on each
                    // coordinate.
                    StringBuilder str = new StringBuilder(String.Format(displayString,
					    candInChain,
					    contradCell_1.RealRow + 1,
					    contradCell_1.RealCol + 1,
					    contradCell_2.RealRow + 1,
					    contradCell_2.RealCol + 1));
				    foreach (DataCell cellToDisplay in chain)
						str.AppendFormat("L{0}C{1}-", cellToDisplay.RealRow + 1, cellToDisplay.RealCol + 1);
				    // Drop the trailing separator written after the last chain cell.
				    str.Remove(str.Length-1, 1); //deleting the last -

				    //cells to resolve in red
				    List<Resolution.SolutionCell> cellsToResolveList = new List<Resolution.SolutionCell>();
				    foreach (DataCell cellToResolve in cellsToResolve)
                    {
					        // Step markers use red for removed candidates, blue for placed values
					        // and grey for chain members. A cell can appear under more than one
					        // colour.
					        Resolution.SolutionCell solutionCell = new Resolution.SolutionCell(cellToResolve, candInChain, DataCell.ENUM_Marker.ENUM_FONT_RED);
					        cellsToResolveList.Add(solutionCell);
                    }

				    //cells to add in blue
                    foreach (DataCell cellToAdd in cellsToAdd)
                    {
					        Resolution.SolutionCell solutionCell = new Resolution.SolutionCell(cellToAdd, candInChain, DataCell.ENUM_Marker.ENUM_FONT_BLUE);
					        cellsToResolveList.Add(solutionCell);
                    }

				    //chain cells in grey
				    foreach (DataCell chainCell in chain)
                    {
					    Resolution.SolutionCell solutionCell = new Resolution.SolutionCell(chainCell, candInChain, DataCell.ENUM_Marker.ENUM_FONT_GREY);
					    cellsToResolveList.Add(solutionCell);
                    }

				    solution.AddStep(str.ToString(), cellsToResolveList, Algorithm.ENUM_Algos.SIMPLE_COLORING);
			    }
		    }

            //double exclusion
		    if (doubleExclFound)
            {
                //cleaning cells
                foreach (DataCell cell in doubleExclCells)
                {
				    // Each listed cell sees two chain cells with opposite marks, so it cannot hold
				    // the candidate whichever marking is true.
				    cell.RemoveCandidate(candInChain);
                }

			    if (solver.SolvingMode != Resolution.Solver2D.ENUM_SolvingMode.TEST_TAE)
                {
                    StringBuilder str = new StringBuilder(String.Format("Double exclusion [{0}] grâce à la chaîne " + linkTypeString + " liée :\n",
					    candInChain));
				    foreach (DataCell cellToDisplay in chain)
						str.AppendFormat("L{0}C{1}-", cellToDisplay.RealRow + 1, cellToDisplay.RealCol + 1);
				    str.Remove(str.Length-1, 1); //deleting the last -

				    //treated cells in red
                    List<Resolution.SolutionCell> cellsToResolveList = new List<Resolution.SolutionCell>();
                    foreach (DataCell cellToResolve in doubleExclCells)
                    {
					    Resolution.SolutionCell solutionCell = new Resolution.SolutionCell(cellToResolve, candInChain, DataCell.ENUM_Marker.ENUM_FONT_RED);
					    cellsToResolveList.Add(solutionCell);
                    }

				    //chain cells in grey
                    foreach (DataCell chainCell in chain)
                    {
					    Resolution.SolutionCell solutionCell = new Resolution.SolutionCell(chainCell, candInChain, DataCell.ENUM_Marker.ENUM_FONT_GREY);
					    cellsToResolveList.Add(solutionCell);
                    }

				    solution.AddStep(str.ToString(), cellsToResolveList, Algorithm.ENUM_Algos.SIMPLE_COLORING);
			    }
		    }

            //loop
		    if (loopFound)
            {
                //cleaning cells
			    foreach (DataCell cell in loopExclCells)
            {
				    cell.RemoveCandidate(candInChain);
                }

			    if (solver.SolvingMode != Resolution.Solver2D.ENUM_SolvingMode.TEST_TAE)
                {
                    StringBuilder str = new StringBuilder(String.Format("Boucle [{0}] dans la chaîne " + linkTypeString + " liée :\n",
					    candInChain));
				    foreach (DataCell cellToDisplay in chain)
						str.AppendFormat("L{0}C{1}-", cellToDisplay.RealRow + 1, cellToDisplay.RealCol + 1);
				    // The loop text ends with the start cell again to show that the chain closes
				    // on itself.
				    DataCell lastCell = chain[0];
				    str.AppendFormat("L{0}C{1}", lastCell.RealRow + 1, lastCell.RealCol + 1);

				    //treated cells in red
                    List<Resolution.SolutionCell> cellsToResolveList = new List<Resolution.SolutionCell>();
                    foreach (DataCell cellToResolve in loopExclCells)
                    {
					    Resolution.SolutionCell solutionCell = new Resolution.SolutionCell(cellToResolve, candInChain, DataCell.ENUM_Marker.ENUM_FONT_RED);
					    cellsToResolveList.Add(solutionCell);
                    }

				    //chain cells in grey
                    foreach (DataCell chainCell in chain)
                    {
					    Resolution.SolutionCell solutionCell = new Resolution.SolutionCell(chainCell, candInChain, DataCell.ENUM_Marker.ENUM_FONT_GREY);
					    cellsToResolveList.Add(solutionCell);
                    }

				    solution.AddStep(str.ToString(), cellsToResolveList, Algorithm.ENUM_Algos.SIMPLE_COLORING);
			    }
		    }

		    // Clear hypotheses so that marks do not carry over into later passes or other
		    // algorithms.
		    dataGrid.ResetHyp();

		    // Success is judged by the candidate totals rather than the flags. A pattern whose
		    // removals change nothing therefore counts as a failure, and SimpleColoring moves on
		    // to the next detector.
		    int oldNb = nbRemainingCand;
		    nbRemainingCand = dataGrid.GetCandidatesTotalNb();
		    return (nbRemainingCand < oldNb);
	    } //"Find a chain"


        /// <summary>
        /// Extends the chain depth-first from lastCell through its row, then column, then block;
        /// each AddCellInChain call may recurse back here. If none of the three leads to a find,
        /// lastCell's mark is cleared and it is removed from chain, backtracking to the previous
        /// cell.
        /// </summary>
        private void BuildChain(DataCell lastCell, ENUM_Link linkType)
        {
            //solution tree construction
            AddCellInChain(lastCell, dataGrid.GetRowDataCandCells(lastCell.Row), linkType);
            AddCellInChain(lastCell, dataGrid.GetColDataCandCells(lastCell.Col), linkType);
            AddCellInChain(lastCell, dataGrid.GetBlockDataCandCells(lastCell.Block), linkType);

            //cleaning if failure
            if (!contradFound && !doubleExclFound && !loopFound)
            {
                lastCell.ResetHyp();
                chain.Remove(lastCell);
            }
        } //"Recursive chain involement construction"


	    /// <summary>
	    /// Adds one link from lastCell inside a single unit, calls the detector, then recurses.
	    /// From a true cell, STRONG mode follows only a conjugate pair (exactly two holders of the
	    /// candidate in the unit), while WEAK mode tries every other holder, marking each new cell
	    /// false. From a false cell, both modes follow only a conjugate pair and mark the new cell
	    /// true.
	    /// </summary>
	    private void AddCellInChain(DataCell lastCell, List<DataCell> groupCells, ENUM_Link linkType)
        {
            //if chain still unresolved
            if (!contradFound && !doubleExclFound && !loopFound)
            {
                //adding strong link
                if (lastCell.HypState)
                {
				    if (linkType == ENUM_Link.STRONG)
                    {
					    // nb == 2 identifies a conjugate pair; newCell is the last holder of the
					    // candidate that is not already in the chain.
					    int nb = 0;
					    DataCell newCell = null;

                        //strong link
                        foreach (DataCell cell in groupCells)
                        {
                            if (cell.Candidates.Contains(candInChain))
                            {
                                nb++;
                                if (!chain.Contains(cell)) newCell = cell;
                            }
                        }

					    if (nb == 2 && newCell != null)
						    {
							    newCell.HypValue = candInChain;
							    newCell.HypState = false;
							    chain.Add(newCell);
							    // The detector sees the chain with newCell as its last member, and
							    // recursion continues only if nothing was found.
							    FindChainAlgo(linkType);
							    if (!contradFound && !doubleExclFound && !loopFound) BuildChain(newCell, linkType);
						    }
                    }

                    //adding weak links
				    if (linkType == ENUM_Link.WEAK)
                    {
					    // Branches are tried one at a time. BuildChain removes a failed branch
					    // before the next one is tried, and a find stops the loop with the chain
					    // kept.
					    foreach (DataCell cell in groupCells)
						    {
							    if (!chain.Contains(cell) && cell.Candidates.Contains(candInChain))
							    {
								    cell.HypValue = candInChain;
								    cell.HypState = false;
								    chain.Add(cell);
								    FindChainAlgo(linkType);
								    if (contradFound || doubleExclFound || loopFound) break;
								    BuildChain(cell, linkType);
								    if (contradFound || doubleExclFound || loopFound) break;
							    }
						    }
                    }
                }
                else
                {
                    //adding strong link once
				    int nb = 0;
				    DataCell newCell = null;
				    foreach (DataCell cell in groupCells)
                    {
                        if (cell.Candidates.Contains(candInChain))
                        {
                            nb++;
                            if (!chain.Contains(cell)) newCell = cell;
                        }
                    }

				    if (nb == 2 && newCell != null)
				    {
					    newCell.HypValue = candInChain;
					    newCell.HypState = true;
					    chain.Add(newCell);
					    FindChainAlgo(linkType);
					    if (!contradFound && !doubleExclFound && !loopFound) BuildChain(newCell, linkType);
				    }
                }
            }
        } //"Add a cell to the current chain"


	    /// <summary>
	    /// Fires when a chain of at least four cells starts and ends with true cells sharing a
	    /// unit. For strong links it then extends both ends through AddChainNode along further
	    /// conjugate pairs, inserting at the front and appending at the back. The deduction in
	    /// FindChain therefore also covers these added cells.
	    /// </summary>
	    private void FindContradiction(ENUM_Link linkType)
        {
            //chain size = 4 minimum
		    if (chain.Count < 4) return;

            DataCell firstCell = chain[0];
            DataCell lastCell = chain[chain.Count - 1];

            //if both marked (hyp) and in the same group, build conflict
            if (firstCell.HypState && lastCell.HypState && firstCell.isInSameUnitAs(lastCell))
            {
                contradCell_1 = firstCell;
                contradCell_2 = lastCell;
                contradFound = true;

                if (linkType == ENUM_Link.STRONG)
                {
				    //adding both cells to resolve in solution
				    //these cells can be resolve using algos like single pos...
				    //not interesting in fast\best
				    DataCell firstChainCell = chain[0];
				    // Each end tries its row first, then its column, then its block, stopping at
				    // the first unit that yields a node.
				    bool nodeAdded = AddChainNode(firstChainCell, dataGrid.GetRowDataCandCells(firstChainCell.Row), ENUM_AddType.INSERT);
				    if (!nodeAdded) nodeAdded = AddChainNode(firstChainCell, dataGrid.GetColDataCandCells(firstChainCell.Col), ENUM_AddType.INSERT);
				    if (!nodeAdded) nodeAdded = AddChainNode(firstChainCell, dataGrid.GetBlockDataCandCells(firstChainCell.Block), ENUM_AddType.INSERT);

				    DataCell lastChainCell = chain[chain.Count-1];
                    nodeAdded = AddChainNode(lastChainCell, dataGrid.GetRowDataCandCells(lastChainCell.Row), ENUM_AddType.APPEND);
                    if (!nodeAdded) nodeAdded = AddChainNode(lastChainCell, dataGrid.GetColDataCandCells(lastChainCell.Col), ENUM_AddType.APPEND);
                    if (!nodeAdded) nodeAdded = AddChainNode(lastChainCell, dataGrid.GetBlockDataCandCells(lastChainCell.Block), ENUM_AddType.APPEND);
                }
            }
        } //"Find contradiction between two cells in a chain"


	    /// <summary>
	    /// Looks for cells outside the chain that share units with two chain cells carrying
	    /// opposite marks and still hold the candidate. Strong mode pairs the first and last cells.
	    /// Weak mode pairs chain[1], which must be false, with a true last cell. Chains shorter
	    /// than four cells are ignored.
	    /// </summary>
	    private void FindDoubleExclusion(ENUM_Link linkType)
        {
            //chain size = 4 minimum
		    if (chain.Count < 4) return;

            DataCell firstCell = null;
            DataCell lastCell = chain[chain.Count - 1];
		    if (linkType == ENUM_Link.STRONG)
            {
			    firstCell = chain[0];
			    //if unmarked cells
			    if (firstCell.HypState != lastCell.HypState)
                {
				    //for every cells in the same group
				    List<DataCell> unitList = dataGrid.GetUnitDataCandCells(firstCell);
				    foreach (DataCell cellToTest in unitList)
                    {
					    //if not in chain, in the same group as last cell and candidant in chain
					    if (!chain.Contains(cellToTest) && cellToTest.isInSameUnitAs(lastCell) && cellToTest.Candidates.Contains(candInChain))
                        {
						    doubleExclCells.Add(cellToTest);
						    doubleExclFound = true;
                        }
                    }

                    //exclusion found
                    if (doubleExclFound)
					    AdjustDoubleExclusionChain(firstCell, lastCell);
                }
            }
            else
            {
                firstCell = chain[1];
                //first cell not hyp
                if (!firstCell.HypState && lastCell.HypState)
                {
				    //for every cells in the same group
				    List<DataCell> unitList = dataGrid.GetUnitDataCandCells(firstCell);
				    foreach (DataCell cellToTest in unitList)
                    {
					    //if not in chain, in the same group as last cell and candidant in chain
					    if (!chain.Contains(cellToTest) && cellToTest.isInSameUnitAs(lastCell) && cellToTest.Candidates.Contains(candInChain))
                        {
						    doubleExclCells.Add(cellToTest);
						    doubleExclFound = true;
                        }
                    }

				    //exclusion found
				    if (doubleExclFound)
					    AdjustDoubleExclusionChain(firstCell, lastCell);
                }
            }
        } //"Find a double exclusion situation (hyp/unhyp/../../unhyp/hyp)"


	    /// <summary>
	    /// Weak mode only. The chain closes into a loop when its last cell is false and shares a
	    /// unit with the first cell in which no third cell holds the candidate. The loop is
	    /// reported only if some pair of opposite-marked chain cells sees an outside cell holding
	    /// the candidate; those cells go into loopExclCells.
	    /// </summary>
	    private void FindLoop(ENUM_Link linkType)
        {
            //loop impossible with strong link
		    if (linkType == ENUM_Link.STRONG) return;
            //chain size = 4 minimum
		    if (chain.Count < 4) return;

            DataCell firstCell = chain[0];
            DataCell lastCell = chain[chain.Count-1];
            //last cell not hyp
            if (!lastCell.HypState)
            {
                //firt and last cells have some other simmilar candidates in the group
                List<DataCell> groupCells = null;
                // Row, column and block are checked in turn, and a later check runs only if an
                // earlier one did not close the loop.
                if (firstCell.Row == lastCell.Row) 
                {
					groupCells = dataGrid.GetRowDataCandCells(firstCell.Row);
					bool otherCand = false;
					foreach (DataCell cellToTest in groupCells)
                    {
						if (cellToTest != firstCell && cellToTest != lastCell && cellToTest.Candidates.Contains(candInChain))
                        {
							otherCand = true;
							break;
                        }
                    }
					loopFound = !otherCand;
                }

                if (firstCell.Col == lastCell.Col && !loopFound) 
                {
					groupCells = dataGrid.GetColDataCandCells(firstCell.Col);
					bool otherCand = false;
					foreach (DataCell cellToTest in groupCells)
                    {
						if (cellToTest != firstCell && cellToTest != lastCell && cellToTest.Candidates.Contains(candInChain))
                        {
							otherCand = true;
							break;
                        }
                    }
					loopFound = !otherCand;
                }

                if (firstCell.Block == lastCell.Block && !loopFound) 
                {
					groupCells = dataGrid.GetBlockDataCandCells(firstCell.Block);
					bool otherCand = false;
					foreach (DataCell cellToTest in groupCells)
                    {
						if (cellToTest != firstCell && cellToTest != lastCell && cellToTest.Candidates.Contains(candInChain))
                        {
							otherCand = true;
							break;
                        }
                    }
					loopFound = !otherCand;
                }

                if (loopFound)
                {
                    // Reset so that loopFound ends true only when there are cells to clean. A
                    // closed loop with no eliminations lets the search continue.
                    loopFound = false;
                    DataCell[] chainCopy = chain.ToArray();
                    //for each member in the "internal" chain
                    for (int i = 0; i < chainCopy.Length; i++)
                    {
                        //comparing two cells: cell1!=cell2, unment vs mark, cel1 in the group affected by the other message
                        for (int j = 0; j < chainCopy.Length; j++)
                        {
                            // j > i visits each unordered pair once; for example, a 5-cell chain
                            // gives 10 pairs.
                            if (j > i)
                            {
                                DataCell cell1 = chainCopy[i];
                                DataCell cell2 = chainCopy[j];
                                if (cell1.HypState != cell2.HypState)
                                {
							        //for every cells in the same group
							        List<DataCell> unitList = dataGrid.GetUnitDataCandCells(cell1);
							        foreach (DataCell cellToTest in unitList)
                                    {
								        //if not in chain, in the same group of cell 2 and candidant in chain
								        if (!chain.Contains(cellToTest) && cellToTest.isInSameUnitAs(cell2) && cellToTest.Candidates.Contains(candInChain))
                                        {
									        loopExclCells.Add(cellToTest);
									        loopFound = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        } //"Find a loop situation (like a diamond)"


	    /// <summary>
	    /// Grows the chain from cell by one conjugate-pair link in groupCells. The new cell gets
	    /// the opposite mark and is placed at the front (INSERT) or back (APPEND), then growth
	    /// continues from it through its row, column and block. Returns true only if this call
	    /// added a node. The recursion stops at the first cell whose units offer no partner outside
	    /// the chain.
	    /// </summary>
	    private bool AddChainNode(DataCell cell, List<DataCell> groupCells, ENUM_AddType addType)
        {
		    int nb = 0;
		    bool nodeAdded = false;

		    DataCell resCell = null;
		    foreach (DataCell cellToTest in groupCells)
            {
                if (cellToTest.Candidates.Contains(candInChain))
                {
                    nb++;
                    if (!chain.Contains(cellToTest)) resCell = cellToTest;
                }
            }

		    if (nb == 2 && resCell != null)
		    {
			    resCell.HypValue = candInChain;
			    // The opposite mark keeps the alternating colouring along strong links.
			    resCell.HypState = !cell.HypState;
			    if (addType == ENUM_AddType.INSERT)
				    chain.Insert(0, resCell); //adding first
			    else if (addType == ENUM_AddType.APPEND)
				    chain.Add(resCell); //adding last
			    nodeAdded = true;

			    //recursion
			    bool returnVal = AddChainNode(resCell, dataGrid.GetRowDataCandCells(resCell.Row), addType);
			    if (!returnVal) returnVal = AddChainNode(resCell, dataGrid.GetColDataCandCells(resCell.Col), addType);
			    if (!returnVal) returnVal = AddChainNode(resCell, dataGrid.GetBlockDataCandCells(resCell.Block), addType);
		    }

		    return nodeAdded;
	    } //"Adding a cell to an existing chain"


	    /// <summary>
	    /// Removes chain cells before chainCell_1 and after chainCell_2. For example, chain
	    /// A,B,C,D,E,F with cells B and E becomes B,C,D,E.
	    /// </summary>
	    private void AdjustDoubleExclusionChain(DataCell chainCell_1, DataCell chainCell_2)
        {
		    //removing useless cells
		    List<DataCell> chainCopy = new List<DataCell>(chain);
		    foreach (DataCell cellToDel1 in chainCopy)
            {
			    if (cellToDel1 == chainCell_1) break;
			    chain.Remove(cellToDel1);
            }

		    chainCopy = new List<DataCell>(chain);
		    // Reversed so the second pass walks inward from the end of the chain.
		    chainCopy.Reverse();
            foreach (DataCell cellToDel2 in chainCopy)
            {
			    if (cellToDel2 == chainCell_2) break;
			    chain.Remove(cellToDel2);
            }
        } //"Adjusting the chain in double exclusion situation"


        /// <summary>
        /// Places a value in the first cell, in row-major order, that has the fewest candidates,
        /// counting up from 2. FAST mode tries each candidate of that cell with a recursive solve,
        /// restoring a saved copy of the grid after each trial, until solver.NbSolToCompute
        /// solutions are found. Other modes read the value from the solver's stored full solution,
        /// place it, record a step and solve on.
        /// </summary>
        public void TrialAndError(ref int nbRemainingCand, ref int passNumber)
        {
            DataGrid2D gridCopy = new DataGrid2D();
            // Set before the TEST_TAE check, so even that mode reports that trial and error was
            // reached.
            trialAndErrorNeeded = true;

            // forbiden TAE if "no solving" option
            if (solver.SolvingMode == Resolution.Solver2D.ENUM_SolvingMode.TEST_TAE) return;

            //TAE fast
            if (solver.SolvingMode == Resolution.Solver2D.ENUM_SolvingMode.FAST)
            {
                //trying the candidates from 2 to 9
                for (int candNb = 2; candNb <= N2; candNb++)
                {
                    //cells parsing
                    for (int row = 0; row < N2; row++)
                        for (int col = 0; col < N2; col++)
                        {
                            DataCell cell = dataGrid.GetDataCell(row, col);
                            // The loop iterates over a copy, so changes to the cell's candidates
                            // during a trial cannot affect it.
                            List<byte> candList = new List<byte>(cell.Candidates);
                            //only candidates cells having [candNb] candidates
                            if (candList.Count == candNb)
                            {
                                //trying each candidate of the candidate cell
                                foreach (byte cand in candList)
                                {
                                    // Snapshot taken before the guess; every outcome branch except
                                    // an early break copies it back.
                                    gridCopy.DeepCopy(dataGrid);
                                    dataGrid.SetCellValue(cell, cand, DataCell.ENUM_State.USER);
                                    solver.Solve(dataGrid, solution);//recursive call

                                    // The flags are checked first. If neither is set, IsValid
                                    // decides which flag to set.
                                    if (gridSolved)
                                    {
                                        // Stop once the requested number of solutions is reached,
                                        // leaving the solved grid in place without restoring the
                                        // copy.
                                        if (solutionsNb == solver.NbSolToCompute)
                                            break;
                                        dataGrid.DeepCopy(gridCopy);
                                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                                    }
                                    else if (gridFailed)
                                    {
                                        dataGrid.DeepCopy(gridCopy);
                                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                                    }
                                    else if (dataGrid.IsValid())
                                    {
                                        gridSolved = true;
                                        solutionsNb++;
                                        //storing the first solution
                                        if (solutionsNb == 1)
                                            solver.StoreFullSolution(dataGrid);
                                        if (solutionsNb == solver.NbSolToCompute)
                                            break;
                                        dataGrid.DeepCopy(gridCopy);
                                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                                    }
                                    else
                                    {
                                        gridFailed = true;
                                        dataGrid.DeepCopy(gridCopy);
                                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                                    }
                                }
                                // Returns after handling the first matching cell, whatever the
                                // outcome of its trials.
                                return;
                            }
                        }
                }
            }
            else
            {//best
                //trying the candidates from 2 to 9
                for (int candNb = 2; candNb <= N2; candNb++)
                {
                    //cells parsing
                    for (int row = 0; row < N2; row++)
                        for (int col = 0; col < N2; col++)
                        {
                            DataCell cell = dataGrid.GetDataCell(row, col);
                            int candSize = cell.Candidates.Count;
                            //only candidates cells having [candNb] candidates
                            if (candSize == candNb)
                            {
                                //adding the soltuion candidate in  the cell
                                byte cand = solver.GetFullSolution().GetDataCell(cell.RealRow, cell.RealCol).Value;

                                dataGrid.SetCellValue(cell, cand, DataCell.ENUM_State.USER);

                                //adding the step
                                StringBuilder comment = new StringBuilder(String.Format("Force brute : on teste [{0}] dans la case L{1}C{2}",
                                    cand,
                                    cell.RealRow + 1,
                                    cell.RealCol + 1));
                                List<Resolution.SolutionCell> cellList = new List<Resolution.SolutionCell>();
                                Resolution.SolutionCell solCell = new Resolution.SolutionCell(cell, cand, DataCell.ENUM_Marker.ENUM_FONT_BLUE);
                                cellList.Add(solCell);
                                solution.AddStep(comment.ToString(), cellList, Algorithm.ENUM_Algos.TRIAL_AND_ERROR);

                                // SolvingMode is tested as a bit flag: with the ENUM_NO_SOLVING
                                // bit set, the guess and its step are recorded but no further
                                // solving starts here.
                                if ((solver.SolvingMode & Resolution.Solver2D.ENUM_SolvingMode.ENUM_NO_SOLVING) == 0)
                                {
                                    // passNumber counts the recursive solves started from here.
                                    passNumber++;
                                    solver.Solve(dataGrid, solution);//recursive call
                                }

                                return;
                            }
                        }
                }
            }
        }//"Trial and error algorithm" 


}//class
}
