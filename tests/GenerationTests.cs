/*
 * Runs the generator and checks each puzzle with Solver2D: it must have one solution, the chosen
 * level and the chosen symmetry and diagonal options. The other two tests stop a HARDEST search,
 * first by setting Params.Aborted directly and then by closing GenerationDialog. The dialog's
 * private handlers and its generatorThread field are reached through reflection. Both stopping
 * tests wait until the generator has set MinRate before they stop it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using Data;
using Generation;
using Resolution;
using Xunit;

namespace Sudoku3D.Tests
{
    public class GenerationTests
    {
        [Theory]
        [InlineData(Rating.ENUM_Level.BEGINNER, true, false)]
        [InlineData(Rating.ENUM_Level.MILD, false, true)]
        public void GeneratedPuzzleHasOneSolutionAtTheChosenLevelWithTheChosenOptions(Rating.ENUM_Level level, bool symmetry, bool diagonal)
        {
            Generator generator = new Generator();
            generator.Params.Level = level;
            generator.Params.Symmetry = symmetry;
            generator.Params.Diagonal = diagonal;

            generator.Generate();

            DataGrid2D puzzle = new DataGrid2D(generator.GeneratedGrid);
            Solver2D solver = new Solver2D(puzzle);
            // GetSolutionsNb(2) stops counting at its limit, which is enough to tell a unique
            // puzzle from one with several solutions.
            Assert.Equal(1, solver.GetSolutionsNb(2));
            solver.RateGrid();
            Assert.Equal(level, solver.GetGridLevel());
            HashSet<byte> diagonal1 = new HashSet<byte>(), diagonal2 = new HashSet<byte>();
            for (int i = 0; i < 81; ++i)
            {
                // Each generated cell must be a given (SINGLE) or empty (FREE). With symmetry,
                // cell i must match its 180-degree mirror: i = 10 (row 1, col 1) pairs with row 7,
                // col 7.
                DataCell.ENUM_State state = puzzle.GetDataCell(i / 9, i % 9).State;
                Assert.True(state == DataCell.ENUM_State.SINGLE || state == DataCell.ENUM_State.FREE);
                if (symmetry)
                    Assert.Equal(state, puzzle.GetDataCell(8 - i / 9, 8 - i % 9).State);
            }
            for (int i = 0; i < 9; ++i)
            {
                diagonal1.Add(solver.GetFullSolution().GetDataCell(i, i).Value);
                diagonal2.Add(solver.GetFullSolution().GetDataCell(i, 8 - i).Value);
            }
            // nine different digits on each diagonal; only by a rare chance without Sudoku X
            Assert.Equal(diagonal, diagonal1.Count == 9 && diagonal2.Count == 9);
        }

        [Fact]
        public void AbortStopsTheHardestSearchAndKeepsTheBestPuzzle()
        {
            Generator generator = new Generator();
            generator.Params.Level = Rating.ENUM_Level.HARDEST;
            // Generate runs on its own thread so the test can set Aborted while the search is
            // still going.
            Thread thread = new Thread(generator.Generate);
            thread.Start();
            // Polls until the generator has set MinRate, so that a rated puzzle exists to keep, as
            // the asserts below expect.
            while (generator.Params.MinRate == 0)
                Thread.Sleep(50);

            generator.Params.Aborted = true;

            // The 30-second limit on Join turns a generator that ignores Aborted into a failure
            // instead of a hang.
            Assert.True(thread.Join(30000));
            Assert.True(generator.Params.GridTotalNb > 0);
            Solver2D solver = new Solver2D(new DataGrid2D(generator.GeneratedGrid));
            Assert.Equal(1, solver.GetSolutionsNb(2));
            // The kept grid, rated again, must give exactly the MinRate the generator reported.
            Assert.Equal(generator.Params.MinRate, solver.RateGrid());
        }

        [Fact]
        public void ClosingTheDialogWhileGeneratingInterruptsTheGenerator()
        {
            Generator generator = new Generator();
            GenerationDialog dialog = new GenerationDialog(generator.Params);
            // The dialog raises Generate from its button handler, so the generator is subscribed
            // here before the button handler runs.
            dialog.Generate += generator.Generate;
            generator.Params.Level = Rating.ENUM_Level.HARDEST;
            Invoke(dialog, "GenerateButtonCB", dialog, EventArgs.Empty);
            while (generator.Params.MinRate == 0)
                Thread.Sleep(50);

            CancelEventArgs closing = new CancelEventArgs();
            // Closing while the thread runs must set Cancel on the event and stop the thread. The
            // private thread field is read so the test can join it.
            Invoke(dialog, "BDDClosingCB", dialog, closing);
            Thread thread = (Thread)typeof(GenerationDialog).GetField("generatorThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            bool stopped = thread.Join(30000);
            // Aborted is set after the join, so a thread still running after the timeout stops
            // instead of outliving the test.
            generator.Params.Aborted = true;

            Assert.True(stopped);
            Assert.True(closing.Cancel);
        }

        private static void Invoke(GenerationDialog dialog, string method, params object[] args)
        {
            // GetMethod gives null for a wrong name, so a renamed handler makes this call throw
            // rather than silently do nothing.
            typeof(GenerationDialog).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, args);
        }
    }
}
