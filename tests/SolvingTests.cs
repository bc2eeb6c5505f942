/*
 * Tests loading, solving, rating, checking, correcting and saving 2D grids. Load fills a fresh
 * DataGrid2D from a .sud file, and WriteGrid writes a temporary file for grids built inside a
 * test. The sample grids are read from grilles/ relative to the working directory. Several tests
 * build a Solver2D on a grid and then change that same grid; the solver's checks see those later
 * SetDataCell calls.
 */
using System.Collections.Generic;
using System.IO;
using Data;
using Resolution;
using Utils;
using Xunit;

namespace Sudoku3D.Tests
{
    /// <summary>
    /// A grid goes through DataLoad, DataGrid2D and Solver2D, as the main window joins them.
    /// </summary>
    public class SolvingTests
    {
        /// <summary>
        /// Also used by PrintingTests. LoadGrid throws CustomException on a malformed file, as the
        /// last test shows.
        /// </summary>
        internal static DataGrid2D Load(string file)
        {
            DataGrid2D grid = new DataGrid2D();
            new DataLoad().LoadGrid(file, grid);
            return grid;
        }

        internal static string WriteGrid(params string[] lines)
        {
            // GetTempFileName creates an empty file, and WriteAllLines then replaces its content.
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void LoadedGridHasOneSolutionThatIsValidAndKeepsTheGivens()
        {
            DataGrid2D grid = Load("grilles/facile.sud");
            Solver2D solver = new Solver2D(grid);

            Assert.Equal(1, solver.GetSolutionsNb(2));
            DataGrid2D solution = solver.GetFullSolution();
            Assert.True(solution.IsValid());
            Assert.Equal(5, solution.GetDataCell(0, 0).Value);
            Assert.Equal(9, solution.GetDataCell(8, 8).Value);
            // The loaded grid still holds only its 30 givens after the solver has run.
            Assert.Equal(30, grid.GetFilledCellsNb());
        }

        [Fact]
        public void GridWithSeveralSolutionsIsReportedAsSuch()
        {
            // Only the first row is given, so many completions exist. The count stops at the
            // limit, 2.
            string file = WriteGrid("123456789", ".........", ".........", ".........", ".........",
                                    ".........", ".........", ".........", ".........");
            Assert.Equal(2, new Solver2D(Load(file)).GetSolutionsNb(2));
        }

        [Fact]
        public void RatingGivesAScoreAndALevelThatGrowWithDifficulty()
        {
            Solver2D easy = new Solver2D(Load("grilles/facile.sud"));
            Solver2D hard = new Solver2D(Load("grilles/difficile.sud"));

            int easyRate = easy.RateGrid();
            int hardRate = hard.RateGrid();

            Assert.True(easyRate > 0);
            Assert.True(hardRate > easyRate);
            Assert.True(hard.GetGridLevel() > easy.GetGridLevel());
            Assert.Equal(Rating.GetLevelDescription(easy.GetGridLevel()), easy.GetGridLevelDescription());
        }

        [Fact]
        public void CheckFindsAWrongEntryAndTheCorrectionRemovesIt()
        {
            DataGrid2D grid = Load("grilles/facile.sud");
            Solver2D solver = new Solver2D(grid);
            solver.GetSolutionsNb(2);
            byte right = solver.GetFullSolution().GetDataCell(0, 2).Value;
            // right % 9 + 1 always gives a different digit in 1..9: 9 becomes 1 and 4 becomes 5.
            grid.SetDataCell(0, 2, (byte)(right % 9 + 1), DataCell.ENUM_State.USER);
            // A correct user entry beside the wrong one must survive CorrectGrid untouched.
            grid.SetDataCell(0, 3, solver.GetFullSolution().GetDataCell(0, 3).Value, DataCell.ENUM_State.USER);

            // CheckGrid fails and marks only the wrong cell CHECKED; CorrectGrid then frees that
            // cell alone.
            Assert.False(solver.CheckGrid());
            Assert.Equal(DataCell.ENUM_Marker.CHECKED, grid.GetDataCell(0, 2).Marker);
            solver.CorrectGrid();

            Assert.Equal(DataCell.ENUM_State.FREE, grid.GetDataCell(0, 2).State);
            Assert.Equal(DataCell.ENUM_State.USER, grid.GetDataCell(0, 3).State);
            Assert.True(solver.CheckGrid());
        }

        [Fact]
        public void StepReplayedOnACellInAHypothesisKeepsIt()
        {
            DataCell cell = new DataCell(0, 0);
            cell.HypState = true;
            SolutionCell step = new SolutionCell(cell, new List<byte> { 2 }, new List<byte> { 5 });

            // Registering the step copies its second list into the cell's AlgoStepValues and must
            // leave the hypothesis flag set.
            step.RegisterStepSolutionInCells();

            Assert.True(cell.HypState);
            Assert.Equal(new byte[] { 5 }, cell.AlgoStepValues);
        }

        [Fact]
        public void SavedGameIsReadBackAsAnEqualGrid()
        {
            DataGrid2D grid = Load("grilles/facile.sud");
            // The grid gets a user value, a trial value and a cell with two candidates, so the
            // round trip covers each of these states.
            grid.SetDataCell(0, 2, 4, DataCell.ENUM_State.USER);
            grid.SetDataCell(0, 3, 6, DataCell.ENUM_State.TRIAL);
            grid.SetDataCell(0, 5, 2, DataCell.ENUM_State.CANDIDATE);
            grid.SetDataCell(0, 5, 8, DataCell.ENUM_State.CANDIDATE);
            string file = Path.GetTempFileName();

            new DataSave().SaveGame(file, grid);
            DataGrid2D loaded = new DataGrid2D();
            new DataLoad().LoadGame(file, loaded);

            Assert.True(loaded.Equals(grid));
            Assert.Equal(DataCell.ENUM_State.CANDIDATE, loaded.GetDataCell(0, 5).State);
        }

        [Fact]
        public void LoadedGameIsSolvedFastAndKeepsItsGivensAndItsState()
        {
            string file = Path.GetTempFileName();
            new DataSave().SaveGame(file, Load("grilles/facile.sud"));
            DataGrid2D loaded = new DataGrid2D();
            new DataLoad().LoadGame(file, loaded);
            Solver2D solver = new Solver2D(loaded);

            // As the window's LoadGame: checked while EMPTY, then played from one level.
            Assert.Equal(1, solver.GetSolutionsNb(2));
            loaded.State = AbstractDataGrid.ENUM_State.SOLVING;
            // HistoLevels is a shared singleton, so Clear drops levels left by other tests before
            // this grid becomes the only level.
            HistoLevels<DataGrid2D> history = HistoLevels<DataGrid2D>.GetInstance();
            history.Clear();
            history.AddLevel(loaded);
            // In FAST mode, showing the full solution must keep the grid SOLVING and valid, and
            // leave the givens as SINGLE.
            solver.SolvingMode = Solver2D.ENUM_SolvingMode.FAST;
            solver.DisplayFullSolution();

            Assert.Equal(AbstractDataGrid.ENUM_State.SOLVING, loaded.State);
            Assert.True(loaded.IsValid());
            Assert.Equal(DataCell.ENUM_State.SINGLE, loaded.GetDataCell(0, 0).State);
        }

        [Fact]
        public void SavedGridKeepsOnlyTheGivens()
        {
            DataGrid2D grid = Load("grilles/facile.sud");
            grid.SetDataCell(0, 2, 4, DataCell.ENUM_State.USER);
            string file = Path.GetTempFileName();

            // SaveGrid2D writes givens only, so the user's 4 is dropped and the file matches the
            // source line for line.
            new DataSave().SaveGrid2D(file, grid);

            Assert.Equal(File.ReadAllLines("grilles/facile.sud"), File.ReadAllLines(file));
        }

        [Fact]
        public void BadGridFileIsRefusedNamingItsLine()
        {
            // The fifth line has x as its fifth character. Lines and characters are counted from
            // 1, which gives "Ligne : 5" and "Caractère : 5".
            string badChar = WriteGrid("53..7....", "6..195...", ".98....6.", "8...6...3", "4..8x3..1");
            // Ten lines, one more than a grid holds.
            string tooLong = WriteGrid("53..7....", "6..195...", ".98....6.", "8...6...3", "4..8.3..1",
                                       "7...2...6", ".6....28.", "...419..5", "....8..79", ".........");

            CustomException e = Assert.Throws<CustomException>(() => Load(badChar));
            Assert.Contains("Ligne : 5", e.Message);
            Assert.Contains("Caractère : 5", e.Message);
            e = Assert.Throws<CustomException>(() => Load(tooLong));
            Assert.Contains("Nombre de lignes supérieur à 9", e.Message);
        }
    }
}
