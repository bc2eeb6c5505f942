/*
 * Models a three-dimensional grid as N2 stacked DataGrid2D slices and routes cell writes through
 * GetSlice to the slice that holds them. DeepCopy and serialization work slice by slice, with each
 * slice copying or serializing its own cells. Several AbstractDataGrid members here only write a
 * console message and return without touching the slices.
 */
using System;
using System.Runtime.Serialization;

namespace Data
{
    [Serializable]
    public class DataGrid3D : AbstractDataGrid
    {
        /***** Specific to 3D *****/
        DataGrid2D[] dataGrid;

        public DataGrid3D()
            : base()
        {
            // Each slice is a separate DataGrid2D with its own cells.
            dataGrid = new DataGrid2D[N2];
            for (int i = 0; i < N2; ++i)
                dataGrid[i] = new DataGrid2D();
        }

        // attention renvoi directement la reference -> potentiellement dangereux
        public DataGrid2D GetSlice(int slice)
        {
            // Slice numbers outside 0..N2-1 raise Utils.CustomException rather than an array index
            // error.
            if (slice < 0 || slice >= N2) throw new Utils.CustomException("Indice de tranche hors limite");
            return dataGrid[slice];
        }

        public void EraseGrid()
        {
            System.Console.WriteLine("DataGrid3D.EraseGrid() : non implementee");
        }
        
        public override void DeepCopy(AbstractDataGrid source)
        {
            base.DeepCopy(source);
            // The cast throws InvalidCastException for a source that is not a DataGrid3D. Each
            // slice copies into the existing DataGrid2D, so slice references handed out earlier
            // stay valid.
            DataGrid3D srcGrid = (DataGrid3D)source;
            for (int ilevel = 0; ilevel < N2; ++ilevel)
            {
                DataGrid2D grid = srcGrid.GetSlice(ilevel);
                dataGrid[ilevel].DeepCopy(grid);
            }
        }
        
        public override int GetNbRows()
        { return N2; }
        public override int GetNbCols()
        { return N2; }
        public override int GetNbCells()
        { return 3 * 3 * 3 * 3 * 3 * 3; }

        public override void FillForTest()
        {
            // Fills slice 0 only, then signals the change once.
            SetDataCell(0, 0, 0, 7, DataCell.ENUM_State.GIVEN);
            SetDataCell(0, 2, 5, 3, DataCell.ENUM_State.SINGLE);
            SetDataCell(0, 6, 7, 2, DataCell.ENUM_State.USER);
            SetDataCell(0, 8, 8, 4, DataCell.ENUM_State.GIVEN);
            
            SetChanged();
        }
        
        #region SeriazationMethods
        public override void SetDataCell(int icell, byte value, DataCell.ENUM_State state)
        {
            // icell runs slice, then row, then column: for N2 = 9, icell 100 gives slice 100 / 81
            // = 1, row (100 - 81) / 9 = 2 and column 100 % 9 = 1.
            int slice = icell / (N2 * N2);
            int row = (icell - slice * N2 * N2) / N2; 
            int col = icell % N2 ;
            SetDataCell(slice, row, col, value, state);
        }

        public override void ClearMarkers()
        {
            System.Console.WriteLine("DataGrid3D.ClearMarkers() non implementee");;
        }
		
        

        public override int GetFilledCellsNb()
        {
            // Returns 0 for every grid after writing the console message.
            System.Console.WriteLine("DataGrid3D.GetFilledCellsNb() non implementee");
            return 0;
        }

        public override int GetCandidatesTotalNb()
        {
            System.Console.WriteLine("DataGrid3D.GetCandidatesTotalNb() non implementee");
            return 0;
        }
        
        
        protected DataGrid3D(SerializationInfo info, StreamingContext context)
        {
            // Reads each slice back from the keys "0" upward that GetObjectData writes, then
            // autoFillCand; each slice is restored through DataGrid2D's own serialization.
            System.Type t = typeof(DataGrid2D);
            dataGrid = new DataGrid2D[N2];

            for (int i = 0; i < N2; i++)
            {
                dataGrid[i] = info.GetValue(string.Format("{0}", i), t) as DataGrid2D;
            }
            autoFillCand = info.GetBoolean("autoFillCand");
        }
        
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            for (int i = 0; i < N2; ++i)
                    info.AddValue(string.Format("{0}", i), dataGrid[i]);

            info.AddValue("autoFillCand", autoFillCand);
        }
       
        #endregion

        public void SetDataCell(int slice, int row, int col, byte value, DataCell.ENUM_State state)
        {
            DataGrid2D grid = GetSlice(slice);
            grid.SetDataCell(row, col, value, state);
        }
    }
}
