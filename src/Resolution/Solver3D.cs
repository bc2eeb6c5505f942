/*
 * Implements ISolver for a DataGrid3D passed in at construction; each of the four methods only
 * writes one line to the console, and the two that return values give constant results.
 */
using System;

namespace Resolution
{
    public class Solver3D : ISolver
    {
        private Data.DataGrid3D data;

        public Solver3D(Data.DataGrid3D data)
        {
            this.data = data;
        }

        /// <summary>
        /// Returns 1 for any nbMaxSolutions, including zero or negative values.
        /// </summary>
        public int GetSolutionsNb(int nbMaxSolutions)
        {
            Console.WriteLine("Solver3D.GetSolutionsNb() non implementee");
            return 1;
        }
        
        public bool CheckGrid()
        {
            Console.WriteLine("Solver3D.CheckGrid() non implementee");
            return true;
        }

        public void CorrectGrid()
        {
            Console.WriteLine("Solver3D.CorrectGrid() non implementee");
        }

        public void Reset()
        {
            Console.WriteLine("Solver3D.Reset() non implementee");
        }
    }
}
