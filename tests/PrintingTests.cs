/*
 * Draws a loaded grid with PrintGrid onto a white 450-pixel bitmap, then checks pixel brightness:
 * a cell holding a given must show ink and an empty cell must stay blank.
 */
using System.Drawing;
using Data;
using Printing;
using Xunit;

namespace Sudoku3D.Tests
{
    public class PrintingTests
    {
        /// <summary>
        /// Returns true at the first pixel darker than half brightness in the square of the given
        /// side at (left, top).
        /// </summary>
        private static bool HasInk(Bitmap page, int left, int top, int side)
        {
            for (int x = left; x < left + side; ++x)
                for (int y = top; y < top + side; ++y)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                        return true;
            return false;
        }

        [Fact]
        public void PrintedGridShowsTheDigitsAndLeavesEmptyCellsBlank()
        {
            DataGrid2D grid = SolvingTests.Load("grilles/facile.sud");
            PrintGrid printGrid = new PrintGrid(grid, new Point(0, 0), new Size(450, 450));
            printGrid.SetSize(new Size(450, 450));
            Bitmap page = new Bitmap(450, 450);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                printGrid.Draw(g);
            }

            // each cell is 50 pixels wide; its middle 30 pixels stay clear of the lines
            Assert.True(HasInk(page, 10, 10, 30));      // L1C1 holds 5
            // x = 110 is 10 pixels into the third cell (100 to 150), the same inset as the first
            // check.
            Assert.False(HasInk(page, 110, 10, 30));    // L1C3 is empty
        }
    }
}
