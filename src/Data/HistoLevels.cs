using System.Collections.Generic;
using Utils;

namespace Data 
{
    public class HistoLevels<T>: List<Level<T>> where T : AbstractDataGrid, new()
    {
        /// <summary>
        /// One shared history per grid type, created eagerly; the private constructor prevents
        /// other instances.
        /// </summary>
        private static HistoLevels<T> histoLevels = new HistoLevels<T>(); 
        private int iLevel;
        private Observable observable;

        private HistoLevels()
        {
            iLevel = -1;
            observable = new Observable();
        }

        public static HistoLevels<T> GetInstance()
        {
            return histoLevels;
        }

        // Normal situation
        public void AddLevel(T dataGrid)
        {
            AddLevel(dataGrid, null, 0);
        }

        // Normal situation
        public void AddLevel(T dataGrid, string solutionStep, int iSolutionStep)
        {
            AddLevel(dataGrid, solutionStep, iSolutionStep, true);
        }

        /* Introduced just for one situation, there is a solver at the beginning to
        *  check for potential solutions, but we don't want that display in the histo 
        */
        public void AddLevel(T dataGrid, string solutionStep, int iSolutionStep, bool firstStepDisplay)
        {
            // The copy keeps the stored step unchanged when the caller goes on editing its grid.
            T dataGridCopy = new T();   // To avoid using the same reference
            dataGridCopy.DeepCopy(dataGrid);
            // Drops every step after the current one, so adding from the middle of the history
            // discards the redo branch. With iLevel -1 on an empty list this removes nothing.
            this.RemoveRange(iLevel + 1, Count - iLevel - 1);
            this.Add(new Level<T>(dataGridCopy, solutionStep, iSolutionStep, firstStepDisplay));
            iLevel++;
            observable.SetChanged(this);
        }

        public void NextLevel()
        {
            iLevel++;
            // Stepping past the end clamps to the last step; on an empty list this gives -1.
            if (iLevel >= Count)
            {
                iLevel = Count - 1;
            }
        }

        public void PrevLevel()
        {
            iLevel--;
            // Clamps to the first step; on an empty list this gives -1, as NextLevel does, so the
            // next AddLevel lands on index 0.
            if (iLevel < 0)
            {
                iLevel = System.Math.Min(0, Count - 1);
            }
        }

        public Level<T> GetLevel()
        {
            Level<T> level = null;
            if(iLevel >= 0 && iLevel <= Count - 1)
            {
                level = this[iLevel];
            }
            return level;
        }

        public bool IsFirst()
        {
            return iLevel <= 0;
        }

        /// <summary>
        /// An empty history counts as both first and last.
        /// </summary>
        public bool IsLast()
        {
            bool res = false;
            if(Count == 0)
            {
                res = true;
            }
            else
            {
                res = iLevel == Count - 1;
            }
            return res;
        }

        public void Clear()
        {
            base.Clear();
            // Resets to -1 so the next AddLevel lands on index 0. No observer notification is
            // raised here.
            iLevel = - 1;
        }

        public Observable Observable
        {
            get
            {
                return observable;
            }
        }
    }
}
