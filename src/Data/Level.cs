/*
 * Holds one immutable history entry for HistoLevels: a grid snapshot, an optional solution step
 * text with its index, and a display flag. HistoLevels creates each entry from its own deep copy
 * of the grid, so later edits to the live grid do not change stored entries.
 */
namespace Data
{
    public class Level<T> where T : AbstractDataGrid
    {
        private  T dataGrid = null;

        /// <summary>
        /// Null when the level came from the one-argument AddLevel, which also stores 0 as the
        /// index.
        /// </summary>
        private string solutionStep;

        private int iSolutionStep;

        private bool firstStepDisplay;

        public Level(T dataGrid, string solutionStep, int iSolutionStep, bool firstStepDisplay)
        {
            this.dataGrid = dataGrid;
            this.solutionStep = solutionStep;
            this.iSolutionStep = iSolutionStep;
            this.firstStepDisplay = firstStepDisplay;
        }

        public T DataGrid
        {
            get
            {
                return dataGrid;
            }
        }

        public string SolutionStep
        {
            get
            {
                return solutionStep;
            }
        }

        public int IndexSolutionStep
        {
            get
            {
                return iSolutionStep;
            }
        }

        public bool FirstStepDisplay
        {
            get
            {
                return firstStepDisplay;
            }
        }
    }
}
