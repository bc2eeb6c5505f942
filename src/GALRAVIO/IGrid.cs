namespace GALRAVIO
{
    /// <summary>
    /// Grille affichée, quelle que soit sa dimension.
    /// </summary>
    public interface IGrid
    {
        void RefreshGrid(bool forced);
        void ClearCells();
    }
}
