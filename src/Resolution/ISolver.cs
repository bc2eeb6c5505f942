namespace Resolution
{
    /// <summary>
    /// Solveur d'une grille, quelle que soit sa dimension.
    /// </summary>
    public interface ISolver
    {
        int GetSolutionsNb(int nbMaxSolutions);
        bool CheckGrid();
        void CorrectGrid();
        void Reset();
    }
}
