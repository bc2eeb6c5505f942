/*
 * Holds an N2-by-N2 grid of DataCell objects, with N-by-N blocks, and answers queries about its
 * rows, columns, blocks and the unit around a cell. Candidate handling runs through
 * ComputeCandidates and the candidatesComputed flag. The erase and reset methods clear that flag,
 * so the next ComputeCandidates call recomputes instead of returning at once. SetCellValue and
 * UpdateCandidates keep candidates current after a value is placed, while IsValid and
 * IsCreatedValid check finished and newly created grids. Transpose and the two mirror methods
 * rearrange cell objects in place, and copying, equality and serialization cover the cell array
 * plus the shared flags.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Data
{
    /// <summary>
    /// Cells live in a jagged array indexed [row][col], and each DataCell is built knowing its own
    /// row and column. Transpose and the mirror methods move these objects rather than copying
    /// their values.
    /// </summary>
    [Serializable]
    public class DataGrid2D : AbstractDataGrid
    {
        // 2D array
        private DataCell[][] dataCells;

        public DataGrid2D()
            : base()
        {
            // Every position gets its own DataCell built with its coordinates, so no cell object
            // is shared between positions.
            dataCells = new DataCell[N2][];
            for (int irow = 0; irow < N2; ++irow)
            {
                dataCells[irow] = new DataCell[N2];
                for (int icol = 0; icol < N2; ++icol)
                    dataCells[irow][icol] = new DataCell(irow, icol);
            }
        }

        public DataGrid2D(DataGrid2D dataGrid)
        {
            // Copies the five shared flags, then builds fresh DataCell objects that take DeepCopy
            // of the source cells, so the copy owns separate cell objects from the source.
            autoFillCand = dataGrid.autoFillCand;
            forbidBadChoice = dataGrid.forbidBadChoice;
            firstInit = dataGrid.firstInit;
            candidatesComputed = dataGrid.candidatesComputed;
            state = dataGrid.state;

            dataCells = new DataCell[N2][];
            for (int irow = 0; irow < N2; ++irow)
            {
                dataCells[irow] = new DataCell[N2];
                for (int icol = 0; icol < N2; ++icol)
                {
                    dataCells[irow][icol] = new DataCell(irow, icol);
                    dataCells[irow][icol].DeepCopy(dataGrid.dataCells[irow][icol]);
                }
            }
        }

        /**** test *****/
        public bool Equals(DataGrid2D dataGrid)
        {
            // Compares the five flags first, then each cell pair with DataCell.Equals in row-major
            // order; the loop conditions stop at the first mismatch.
            bool res = true;

            res = res && this.autoFillCand == dataGrid.autoFillCand;
            res = res && this.forbidBadChoice == dataGrid.forbidBadChoice;
            res = res && this.firstInit == dataGrid.firstInit;
            res = res && this.candidatesComputed == dataGrid.candidatesComputed;
            res = res && this.state == dataGrid.state;

            for (int irow = 0; irow < N2 && res != false; ++irow)
                for (int icol = 0; icol < N2 && res != false; ++icol)
                    res = res && this.dataCells[irow][icol].Equals(dataGrid.dataCells[irow][icol]);

            return res;
        }

        /**** Methodes specifiques a la serialization ****/
        protected DataGrid2D(SerializationInfo info, StreamingContext context)
        {
            // Reads back what GetObjectData writes: each cell under a key that is its row-major
            // index as decimal text, and then the autoFillCand flag. For N2 = 9, row 2, column 5
            // is stored under "23". The other flags are not read here.
            Type dataCellType = typeof(DataCell);

            dataCells = new DataCell[N2][];

            for (int i = 0; i < N2; i++)
            {
                dataCells[i] = new DataCell[N2];
                for (int j = 0; j < N2; j++)
                    dataCells[i][j] = info.GetValue(string.Format("{0}", N2 * i + j), dataCellType) as DataCell;
            }

            autoFillCand = info.GetBoolean("autoFillCand");
        }

        // called when serializing
        // GetObjectData is actually part of System.Runtime.Serialization.ISerializable                
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes each cell under its row-major index key and then autoFillCand, the same keys
            // the serialization constructor reads, so the two must change together.
            for (int i = 0; i < N2; ++i)
                for (int j = 0; j < N2; ++j)
                    info.AddValue(string.Format("{0}", N2 * i + j), dataCells[i][j]);

            info.AddValue("autoFillCand", autoFillCand);
        }

        /**** Methodes ****/
        public void Initialize()
        {
            // firstInit is raised first so that the ForbidBadChoice setter, handed its current
            // value back, still takes its change branch, clears firstInit and calls SetChanged.
            firstInit = true;
            AutoFill = autoFillCand;
            ForbidBadChoice = forbidBadChoice;
        }

        public void Reset()
        {
            // Only the flag is cleared and cell contents stay as they are; the next
            // ComputeCandidates call rebuilds candidates.
            this.candidatesComputed = false;
        }

        public void EraseGrid()
        {
            // Clears every cell whatever its state and marks candidates as not computed.
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < N2; ++icol)
                    dataCells[irow][icol].Clear();
            this.candidatesComputed = false;
        }

        public void EraseCandidates()
        {
            // Only cells in CANDIDATE state are cleared; placed values stay.
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < N2; ++icol)
                    if (dataCells[irow][icol].State == DataCell.ENUM_State.CANDIDATE)
                        dataCells[irow][icol].Clear();

            this.candidatesComputed = false;
        }

        public void EraseUserEntries()
        {
            // Candidates are cleared first, then USER and TRIAL cells, while GIVEN and SINGLE
            // cells are kept. candidatesComputed stays false from EraseCandidates, so candidates
            // are rebuilt on the next ComputeCandidates.
            EraseCandidates();
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < N2; ++icol)
                    if (dataCells[irow][icol].State == DataCell.ENUM_State.USER
                        || dataCells[irow][icol].State == DataCell.ENUM_State.TRIAL)
                        dataCells[irow][icol].Clear();
        }
        
        public void ResetHyp()
        {
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < N2; ++icol)
                    dataCells[irow][icol].ResetHyp();
        }
        
        public override void ClearMarkers()
        {
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < N2; ++icol)
                    dataCells[irow][icol].ClearMarker();
        }

        // Accesseurs
        public bool ForbidBadChoice
        {
            get
            {
                return forbidBadChoice;
            }
            set
            {
                // The change notification fires only when the value differs or firstInit is set,
                // and the first such call clears firstInit.
                if (forbidBadChoice != value || firstInit)
                {
                    forbidBadChoice = value;
                    firstInit = false;
                    SetChanged();
                }
            }
        }

        public DataCell GetDataCell(int row, int col)
        {
            // There is no bounds check: indexes outside 0..N2-1 throw IndexOutOfRangeException
            // from the array.
            return dataCells[row][col];
        }

        public DataCell[][] GetDataCells()
        {
            // Returns the live array, so callers can replace cells or change them in place.
            return dataCells;
        }

        public void SetDataCell(int row, int col, DataCell cell)
        {
            // Replaces the cell object itself without touching its Row and Col, which are the
            // values unit lookups such as GetUnitDataCells go by.
            dataCells[row][col] = cell;
        }

        public void SetDataCell(int row, int col, byte value, DataCell.ENUM_State state)
        {
            dataCells[row][col].Set(value, state);
        }

        public override void SetDataCell(int icell, byte value, DataCell.ENUM_State state)
        {
            // icell is a row-major index: for N2 = 9, icell 23 gives row 23 / 9 = 2 and column 23
            // % 9 = 5.
            int row = icell / N2;
            int col = icell % N2;
            SetDataCell(row, col, value, state);
        }

        public override void FillForTest()
        {
            // Puts a fixed mix of GIVEN, SINGLE, TRIAL and USER values into the grid; cell (2, 8)
            // receives TRIAL values 1 through 9 in turn.
            SetDataCell(0, 0, 7, DataCell.ENUM_State.GIVEN);
            SetDataCell(2, 5, 3, DataCell.ENUM_State.SINGLE);
            SetDataCell(2, 8, 1, DataCell.ENUM_State.TRIAL);
            SetDataCell(2, 8, 2, DataCell.ENUM_State.TRIAL);
            SetDataCell(2, 8, 3, DataCell.ENUM_State.TRIAL);
            SetDataCell(2, 8, 4, DataCell.ENUM_State.TRIAL);
            SetDataCell(2, 8, 5, DataCell.ENUM_State.TRIAL);
            SetDataCell(2, 8, 6, DataCell.ENUM_State.TRIAL);
            SetDataCell(2, 8, 7, DataCell.ENUM_State.TRIAL);
            SetDataCell(2, 8, 8, DataCell.ENUM_State.TRIAL);
            SetDataCell(2, 8, 9, DataCell.ENUM_State.TRIAL);
            SetDataCell(6, 3, 8, DataCell.ENUM_State.TRIAL);
            SetDataCell(6, 7, 2, DataCell.ENUM_State.USER);
            SetDataCell(8, 8, 4, DataCell.ENUM_State.GIVEN);
        }
        
        public override void DeepCopy(AbstractDataGrid source)
        {
            // The cast throws InvalidCastException if the source is not a DataGrid2D. Cells are
            // copied into this grid's existing DataCell objects, so references obtained earlier
            // from GetDataCell still point into this grid.
            base.DeepCopy(source);
            DataGrid2D srcGrid = (DataGrid2D)source;
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < N2; ++icol)
                    dataCells[irow][icol].DeepCopy(srcGrid.dataCells[irow][icol]);
        }
        
        public override int GetNbRows()
        {
            return N2;
        }

        public override int GetNbCols()
        {
            return N2;
        }
        
        public override int GetNbCells()
        {
            return N2 * N2;
        }

        public DataCell[] GetRowDataCells(int row)
        {
            // Returns the grid's own row array, not a copy, so writing to it changes the grid.
            return dataCells[row];
        }

        public List<DataCell> GetRowDataCandCells(int row)
        {
            // Collects the row's CANDIDATE cells in column order and returns an empty list when
            // there are none.
            List<DataCell> res = new List<DataCell>();
            for (int icol = 0; icol < N2; ++icol)
                if (dataCells[row][icol].State == DataCell.ENUM_State.CANDIDATE)
                    res.Add(dataCells[row][icol]);
            return res;
        }

        public DataCell[] GetColDataCells(int col)
        {
            // Unlike GetRowDataCells this builds a new array, but it holds the grid's own cell
            // objects, so changing a cell still changes the grid.
            DataCell[] res = new DataCell[N2];
            for (int irow = 0; irow < N2; ++irow)
                res[irow] = dataCells[irow][col];
            return res;
        }

        public List<DataCell> GetColDataCandCells(int col)
        {
            // Collects the column's CANDIDATE cells in row order and returns an empty list when
            // there are none.
            List<DataCell> res = new List<DataCell>();
            for (int irow = 0; irow < N2; ++irow)
                if (dataCells[irow][col].State == DataCell.ENUM_State.CANDIDATE)
                    res.Add(dataCells[irow][col]);
            return res;
        }

        public DataCell[] GetBlockDataCells(int row, int col)
        {
            DataCell[] res = new DataCell[N2];
            // Rounds the position down to the top-left corner of its block: for N = 3, row 5 and
            // column 7 start at row 3, column 6. Cells are returned row by row within the block.
            int istartRow = row - row % N;
            int istartCol = col - col % N;
            int ucell = 0;
            for (int i = 0; i < N; ++i)
                for (int j = 0; j < N; ++j)
                    res[ucell++] = dataCells[istartRow + i][istartCol + j];
            return res;
        }

        public DataCell[] GetBlockDataCells(int block)
        {
            DataCell[] res = new DataCell[N2];
            // Blocks are numbered row-major: for N = 3, block 5 starts at row 3 * (5 / 3) = 3 and
            // column 3 * (5 % 3) = 6.
            int istartRow = N * (block / N);
            int istartCol = N * (block % N);
            int ucell = 0;
            for (int i = 0; i < N; ++i)
                for (int j = 0; j < N; ++j)
                    res[ucell++] = dataCells[istartRow + i][istartCol + j];
            return res;
        }

        public List<DataCell> GetBlockDataCandCells(int row, int col)
        {
            int istartRow = row - row % N;
            int istartCol = col - col % N;
            return FindBlockDataCandCells(istartRow, istartCol);
        }

        public List<DataCell> GetBlockDataCandCells(int block)
        {
            int istartRow = N * (block / N);
            int istartCol = N * (block % N);
            return FindBlockDataCandCells(istartRow, istartCol);
        }

        private List<DataCell> FindBlockDataCandCells(int istartRow, int istartCol)
        {
            // Both GetBlockDataCandCells overloads compute the block's top-left corner and share
            // this scan of its N by N cells for CANDIDATE state.
            List<DataCell> res = new List<DataCell>();
            for (int i = 0; i < N; ++i)
                for (int j = 0; j < N; ++j)
                    if (dataCells[istartRow + i][istartCol + j].State == DataCell.ENUM_State.CANDIDATE)
                        res.Add(dataCells[istartRow + i][istartCol + j]);

            return res;
        }

        public List<DataCell> GetOnlyBlockDataCandCells(int row, int col)
        {
            // Keeps only block candidates that share neither the row nor the column of the given
            // position, which for N = 3 leaves at most 4 of the 9 block cells.
            List<DataCell> res = new List<DataCell>();
            int istartRow = row - row % N;
            int istartCol = col - col % N;
            for (int i = 0; i < N; ++i)
                for (int j = 0; j < N; ++j)
                    if (dataCells[istartRow + i][istartCol + j].State == DataCell.ENUM_State.CANDIDATE
                        && istartRow + i != row && istartCol + j != col)
                        res.Add(dataCells[istartRow + i][istartCol + j]);

            return res;
        }
                
        public List<DataCell> GetUnitDataCells(DataCell cell)
        {
            // Merges the row, column and block. The given cell appears in both the row and the
            // column arrays, and List.Remove drops only its first copy, so the result still holds
            // the cell once. For N = 3 that makes 8 + 9 + 4 = 21 entries, the 4 being block cells
            // outside its row and column. Callers skip the cell itself with cell != currentCell.
            List<DataCell> res = new List<DataCell>();
            int row = cell.Row;
            int col = cell.Col;
            DataCell[] rowCells = GetRowDataCells(row);
            DataCell[] colCells = GetColDataCells(col);
            DataCell[] blockCells = GetBlockDataCells(row, col);
            res.AddRange(rowCells);
            res.AddRange(colCells);
            res.Remove(dataCells[row][col]);
            foreach (var c in blockCells)
                if (!res.Contains(c))
                    res.Add(c);

            return res;
        }

        public List<DataCell> GetUnitDataCandCells(DataCell cell)
        {
            // Uses the same merge for CANDIDATE cells only. If the given cell is itself a
            // candidate, it stays in the result once; otherwise Remove finds nothing to drop.
            List<DataCell> res = new List<DataCell>();
            int row = cell.Row;
            int col = cell.Col;
            List<DataCell> rowCells = GetRowDataCandCells(row);
            List<DataCell> colCells = GetColDataCandCells(col);
            List<DataCell> blockCells = GetBlockDataCandCells(row, col);
            res.AddRange(rowCells);
            res.AddRange(colCells);
            res.Remove(dataCells[row][col]);
            foreach (var c in blockCells)
                if (!res.Contains(c))
                    res.Add(c);

            return res;
        }

        public override int GetCandidatesTotalNb()
        {
            int res = 0;
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < N2; ++icol)
                    res += dataCells[irow][icol].GetCandidatesNb();

            return res;
        }

        public int GetFreeCellsNb()
        {
            int res = 0;
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < N2; ++icol)
                    if (dataCells[irow][icol].State == DataCell.ENUM_State.FREE)
                        res++;

            return res;
        }

        public override int GetFilledCellsNb()
        {
            // For N2 = 9 this is 81 minus the FREE cells, so CANDIDATE cells count as filled.
            return N2 * N2 - GetFreeCellsNb();
        }

        public void SetCellValue(DataCell cell, byte val, DataCell.ENUM_State state)
        {
            // The value is set before the unit is gathered, and cell.Value is read after Set, so
            // candidate peers lose whatever value the cell holds once set.
            cell.Set(val, state);
            List<DataCell> unit = GetUnitDataCandCells(cell);
            foreach (var c in unit)
                c.RemoveCandidate(cell.Value);
        }

        public void Transpose()
        {
            // Only the part below the diagonal is walked, so each pair is swapped once; walking
            // both halves would swap every pair back. Both cells of a pair get Transpose, while
            // diagonal cells are neither moved nor given Transpose.
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < irow; ++icol)
                {
                    DataCell tmp = dataCells[irow][icol];
                    dataCells[irow][icol] = dataCells[icol][irow];
                    dataCells[irow][icol].Transpose();
                    dataCells[icol][irow] = tmp;
                    dataCells[icol][irow].Transpose();
                }
        }

        public void InvertRowCells()
        {
            // Mirrors each row left to right with fixed bounds: columns 0..3 swap with 8..5, and
            // column 4 stays in place without InvertCol. Each moved cell gets InvertCol.
            for (int irow = 0; irow < N2; ++irow)
                for (int icol = 0; icol < 4; ++icol)
                {
                    DataCell tmp = dataCells[irow][icol];
                    dataCells[irow][icol] = dataCells[irow][8 - icol];
                    dataCells[irow][icol].InvertCol();
                    dataCells[irow][8 - icol] = tmp;
                    dataCells[irow][8 - icol].InvertCol();
                }
        }

        public void InvertColCells()
        {
            // Mirrors each column top to bottom with fixed bounds: rows 0..3 swap with 8..5, and
            // row 4 stays in place without InvertRow. Each moved cell gets InvertRow.
            for (int icol = 0; icol < N2; ++icol)
                for (int irow = 0; irow < 4; ++irow)
                {
                    DataCell tmp = dataCells[irow][icol];
                    dataCells[irow][icol] = dataCells[8 - irow][icol];
                    dataCells[irow][icol].InvertRow();
                    dataCells[8 - irow][icol] = tmp;
                    dataCells[8 - irow][icol].InvertRow();
                }
        }

        public bool IsValid()
        {
            // Returns false as soon as any cell is FREE. Otherwise a cell fails when it and a peer
            // both have states with no bits outside DIGITS_MASK and hold equal values. The breaks
            // leave only the inner loops, and the res != false conditions end the outer ones.
            bool res = true;
            for (int irow = 0; irow < N2 && res != false; ++irow)
            {
                for (int icol = 0; icol < N2 && res != false; ++icol)
                {
                    DataCell currentCell = dataCells[irow][icol];
                    if (currentCell.State == DataCell.ENUM_State.FREE)
                    {
                        res = false;
                        break;
                    }
                    List<DataCell> list = GetUnitDataCells(currentCell);

                    foreach (var cell in list)
                    {
                        if (cell != currentCell
                            && (cell.State & DataCell.ENUM_State.DIGITS_MASK) == cell.State
                            && (currentCell.State & DataCell.ENUM_State.DIGITS_MASK) == currentCell.State
                            && currentCell.Value == cell.Value)
                        {
                            res = false;
                            break;
                        }
                    }
                }
            }

            return res;
        }

        public bool IsCreatedValid()
        {
            // Works in two phases. First, no two SINGLE cells in one unit may share a value. Then,
            // with candidates computed, every digit 1..N2 must still be possible in each row,
            // column and block, either as a SINGLE value or as a candidate.
            bool res = true;
            for (int irow = 0; irow < N2 && res != false; ++irow)
            {
                for (int icol = 0; icol < N2 && res != false; ++icol)
                {
                    DataCell currentCell = dataCells[irow][icol];
                    List<DataCell> list = GetUnitDataCells(currentCell);

                    foreach (var cell in list)
                    {
                        if (cell != currentCell
                            && cell.State == DataCell.ENUM_State.SINGLE
                            && currentCell.State == DataCell.ENUM_State.SINGLE
                            && currentCell.Value == cell.Value)
                        {
                            res = false;
                            break;
                        }
                    }
                }
            }

            if (res)
            {
                // ComputeCandidates does nothing if candidatesComputed is already set. The closing
                // EraseCandidates clears candidate cells and the flag, so the grid is left without
                // candidates.
                ComputeCandidates();
                for (int irow = 0; irow < N2 && res != false; ++irow)
                {
                    for (byte digit = 1; digit <= N2 && res != false; ++digit)
                    {
                        // irow serves as row, column and block number here, since all three run
                        // over 0..N2-1.
                        DataCell[] testRow = GetRowDataCells(irow);
                        res = IsValInRegion(digit, testRow);
                        if (res)
                        {
                            DataCell[] testCol = GetColDataCells(irow);
                            res = IsValInRegion(digit, testCol);
                        }
                        if (res)
                        {
                            DataCell[] testBlock = GetBlockDataCells(irow);
                            res = IsValInRegion(digit, testBlock);
                        }
                    }
                }
                EraseCandidates();
            }
            
            return res;
        }

        public bool IsEmpty()
        {
            // Returns true only when every cell is FREE. The break leaves only the inner loop, so
            // later rows are still scanned, but nothing sets res back to true.
            bool res = true;
            for (int irow = 0; irow < N2; ++irow)
            {
                for (int icol = 0; icol < N2; ++icol)
                {
                    DataCell currentCell = dataCells[irow][icol];
                    if (currentCell.State != DataCell.ENUM_State.FREE)
                    {
                        res = false;
                        break;
                    }
                }
            }

            return res;
        }

        public void UpdateCandidates(DataCell cell)
        {
            // Only USER and TRIAL cells strike their value from candidate peers here; cells in
            // other states leave candidates untouched.
            if (cell.State == DataCell.ENUM_State.USER || cell.State == DataCell.ENUM_State.TRIAL)
            {
                List<DataCell> candCells = GetUnitDataCandCells(cell);
                foreach (var c in candCells)
                    c.RemoveCandidate(cell.Value);
            }
        }

        public void ComputeCandidates()
        {
            // Runs once until Reset, EraseGrid or EraseCandidates clears candidatesComputed. Cells
            // are visited row-major. A FREE cell is given every digit as a candidate and then
            // loses each value held by a peer whose state has no bits outside DIGITS_MASK. A
            // non-FREE cell is passed to UpdateCandidates.
            if (!candidatesComputed)
            {
                for (int irow = 0; irow < N2; ++irow)
                {
                    for (int icol = 0; icol < N2; ++icol)
                    {
                        DataCell currentCell = GetDataCell(irow, icol);
                        if (currentCell.State == DataCell.ENUM_State.FREE)
                        {
                            byte ival;
                            // on peuple tous les candidats
                            for (ival = 1; ival <= N2; ival++)
                                currentCell.Set(ival, DataCell.ENUM_State.CANDIDATE);

                            List<DataCell> list = GetUnitDataCells(currentCell);

                            foreach (var cell in list)
                                // filtrage des valeurs des cases interdites pour les cases libres
                                // en effectuant une soustraction d'ensemble avec la liste des cases interdites.
                                if (cell != currentCell &&
                                    (cell.State & DataCell.ENUM_State.DIGITS_MASK) == cell.State)
                                currentCell.RemoveCandidate(cell.Value);
                        }
                        else
                            UpdateCandidates(currentCell);
                    }
                }

                candidatesComputed = true;
            }
        }

        private bool IsValInRegion(byte val, DataCell[] region)
        {
            // Returns true when some SINGLE cell holds val or some CANDIDATE cell lists it. Cells
            // in other states do not count, so a GIVEN cell holding val does not make this true.
            bool res = false;
            // on filtre en une passe les cellules simples et candidates
            foreach (var cell in region)
            {
                if (cell.State == DataCell.ENUM_State.SINGLE)
                {
                    if (cell.Value == val)
                    {
                        res = true;
                        break;
                    }
                }
                else if (cell.State == DataCell.ENUM_State.CANDIDATE)
                    if (cell.Candidates.Contains(val))
                    {
                        res = true;
                        break;
                    }
            }

            return res;
        }

    }
}
