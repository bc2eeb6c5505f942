/*
 * Stores a fixed 9 by 9 grid of DataCell objects. The copy constructor builds a new DataCell from
 * each source cell. SetDataCell passes the incoming cell to ParseInput before storing it.
 * EraseGrid clears each cell in place instead of replacing it.
 */
namespace GALRAVIO.Data
{
    public class DataGrid2D : AbstractDataGrid
    {
        private DataCell[,] cell;

        public DataCell[,] Cell
        {
            get { return cell; }
            set { cell = value; }
        }

        protected DataGrid2D(DataGrid2D dataGrid)
                : base()
        {
            cell = new DataCell[9, 9];

            for (int i = 0; i < 9; i++)
                for (int j = 0; j < 9; j++)
                    cell[i, j] = new DataCell(dataGrid.cell[i, j]);

            // size receives the total element count, 9 × 9 = 81, not the side length.
            size = cell.Length;
        }

        public DataGrid2D()
                : base()
        {
            cell = new DataCell[9, 9];

            //Instanciate the cells
            for (int i = 0; i < 9; i++)
                for (int j = 0; j < 9; j++)
                    cell[i, j] = new DataCell();

            size = cell.Length;
        }

        public override DataCell GetDataCell(int row, int col)
        {
            return cell[row, col];
        }

        public override void SetDataCell(int row, int col, DataCell dataCell)
        {
            ParseInput(dataCell);
            cell[row, col] = dataCell;
        }

        public override void EraseGrid()
        {
            for (int i = 0; i < 9; i++)
                for (int j = 0; j < 9; j++)
                    cell[i, j].Clear();
        }
    }
}
