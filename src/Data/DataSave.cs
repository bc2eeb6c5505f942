/*
 * Writes grids to disk: 2D and 3D grids go out as text with one line per row, and any object goes
 * out as a binary file through BinaryFormatter. The open stream is kept in a field while writing,
 * so CloseStreams can close it if a save stops before reaching its own Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Data
{
	/// <summary>
	/// Description of DataSave.
	/// </summary>
	public class DataSave
	{

        private const int N = 3;
		private const int N2 = 9;
		
		/// <summary>
		/// Each save method opens its stream here and sets the field back to null after closing;
		/// CloseStreams closes only what is still set.
		/// </summary>
		private StreamWriter oGridStream = null;
        private FileStream oGameStream = null;

        public void SaveGrid2D(string filename, DataGrid2D dataGrid2D)
		{
            // Each row becomes one line of N2 characters: the digit of a SINGLE cell, or '.' for
            // every other state and for a value of 0. A row whose only SINGLE cell is a 7 in the
            // first column is written as 7 followed by eight dots.
            oGridStream = new StreamWriter(filename);
            StringBuilder sTowrite = new StringBuilder(N2);
            for (int irow = 0; irow < N2; irow++)
			{
                for (int icol = 0; icol < N2; icol++)
                {
                    DataCell oCell = dataGrid2D.GetDataCell(irow, icol);
                    byte val = 0;
                    if (oCell.State == DataCell.ENUM_State.SINGLE)
                        val = oCell.Value;
                    if (val == 0) 
                        sTowrite.Append('.');
                    else 
                        sTowrite.Append(val);
                }
                
                oGridStream.WriteLine(sTowrite);
                // The builder is emptied after each line so that rows don't accumulate.
                sTowrite.Remove(0, sTowrite.Length);
            }
            
            oGridStream.Close();
            oGridStream = null;
		}

        public void SaveGrid3D(string filename, DataGrid3D dataGrid3D)
        {
            oGridStream = new StreamWriter(filename);
            StringBuilder sTowrite = new StringBuilder(N2);
            for (int ilevel = 0; ilevel < N2; ilevel++)
            {
                // The header goes into the builder, so it is written together with the slice's
                // first row, on its own line before it.
                sTowrite.AppendLine(String.Format("*****SLICE {0}*****", ilevel + 1));
                DataGrid2D dataGrid2D = dataGrid3D.GetSlice(ilevel);

                for (int irow = 0; irow < N2; irow++)
                {
                    for (int icol = 0; icol < N2; icol++)
                    {
                        DataCell oCell = dataGrid2D.GetDataCell(irow, icol);
                        byte val = 0;
                        if (oCell.State == DataCell.ENUM_State.SINGLE)
                            val = oCell.Value;
                        if (val == 0)
                            sTowrite.Append('.');
                        else
                            sTowrite.Append(val);
                    }

                    oGridStream.WriteLine(sTowrite);
                    sTowrite.Remove(0, sTowrite.Length);
                }
            }

            oGridStream.Close();
            oGridStream = null;
        }
        
        public void SaveGame<T>(string filename, T data)
		{
			// File.Create overwrites an existing file, and BinaryFormatter needs every object
			// reachable from data to be serializable.
			BinaryFormatter ser = new BinaryFormatter();
			oGameStream = File.Create(filename);
			ser.Serialize(oGameStream, data);
            oGameStream.Close();
            oGameStream = null;
        }

        public void CloseStreams()
        {
            if (oGridStream != null)
                oGridStream.Close();
            if (oGameStream != null)
                oGameStream.Close();
        }
        
    }
}
