using System.Runtime.Serialization;
using System.Windows.Forms;
using Utils;

namespace Data
{
    /// <summary>
    /// Base class for all grids (size 9*9 or parts of 16*16) of data cells.
    /// </summary>
    public abstract class AbstractDataGrid : Observable, ISerializable
    {
        #region constants
        /// <summary>
        /// Dimension of a box in terms of cells.
        /// </summary>
        public const int N = 3;
        /// <summary>
        /// Dimension of a slice in terms of cells.
        /// </summary>
        public const int N2 = 9;
        #endregion constants

        #region types
        /// <summary>
        /// The mode (2D or 3D).
        /// </summary>
        public enum ENUM_Mode
        {
            DIM_2,
            DIM_3
        }

        /// <summary>
        /// The different state in which this grid can be.
        /// </summary>
        public enum ENUM_State
        {
            /// <summary>
            /// Empty: Unknown cells (usefull for loading a grid to be solved).
            /// </summary>
            EMPTY,
            /// <summary>
            /// Creation of a grid by the user.
            /// </summary>
            CREATION,
            /// <summary>
            /// Solving phase of a grid, either by the user or an algorithm.
            /// </summary>
            SOLVING,
            /// <summary>
            /// End of solving of a grid (all cells are known).
            /// </summary>
            FINISHED,
            /// <summary>
            /// Entry of a grid in the 3D view.
            /// </summary>
            ENTER
        }
        #endregion types

        #region fields
        /// <summary>
        /// Flag to know if candidates buttons are automatically filled when the solving of a grid is started or went on.
        /// </summary>
        protected bool autoFillCand;

        /// <summary>
        /// Flag to control the initialization of the auto-fill of candidates (not forcing setting it to its default value when the solving is started or went on the first time)
        /// </summary>
        protected bool firstInit;

        /// <summary>
        /// Current state of this grid.
        /// </summary>
        protected ENUM_State state;

        /// <summary>
        /// Flag to know if the user can make a bad choice (not conform to the grid solution).
        /// </summary>
        protected bool forbidBadChoice;

        /// <summary>
        /// Flag to know if all cells candidates are already computed or not.
        /// </summary>
        protected bool candidatesComputed;
        #endregion fields

        #region abstract methods
        /// <summary>
        /// Sets a data cell of this grid for a given cell to a given value and state.
        /// </summary>
        /// <param name="icell">index of the wanted cell.</param>
        /// <param name="value">value.</param>
        /// <param name="state">state.</param>
        public abstract void SetDataCell(int icell, byte value, DataCell.ENUM_State state);

        /// <summary>
        /// Fills the cells of this grid with values for a test.
        /// </summary>
        public abstract void FillForTest();

        /// <summary>
        /// Clears the conatins of the cell markers potentially used in the solving process.
        /// </summary>
        public abstract void ClearMarkers();

        /// <summary>
        /// Gets the number of rows of this grid.
        /// </summary>
        /// <returns>the number of rows.</returns>
        public abstract int GetNbRows();

        /// <summary>
        /// Gets the number of columns of this grid.
        /// </summary>
        /// <returns>the number of columns.</returns>
        public abstract int GetNbCols();

        /// <summary>
        /// Gets the number of cells of this grid.
        /// </summary>
        /// <returns>the number of cells.</returns>
        public abstract int GetNbCells();

        /// <summary>
        /// Gets the serialized data of this grid.
        /// </summary>
        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

        /// <summary>
        /// Gets the number of filled cells (by known values) of this grid.
        /// </summary>
        /// <returns>the number of filled cells.</returns>
        public abstract int GetFilledCellsNb();

        /// <summary>
        /// Gets the total number of candidates of this grid.
        /// </summary>
        /// <returns>the total number of candidates.</returns>
        public abstract int GetCandidatesTotalNb();
        #endregion abstract methods

        #region constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public AbstractDataGrid()
        {
            // A new grid starts EMPTY with every flag off. firstInit is true, so the first
            // AutoFill assignment always takes effect.
            autoFillCand = false;
            forbidBadChoice = false;
            firstInit = true;
            candidatesComputed = false;
            state = ENUM_State.EMPTY;
        }

        /// <summary>
        /// Deep copy from a source grid.
        /// </summary>
        /// <param name="source">the source grid.</param>
        public virtual void DeepCopy(AbstractDataGrid source)
        {
            // Copies only the flags kept at this level. Cell contents are left to derived classes
            // that override this method.
            autoFillCand = source.autoFillCand;
            forbidBadChoice = source.forbidBadChoice;
            firstInit = source.firstInit;
            candidatesComputed = source.candidatesComputed;
            state = source.state;
        }
        #endregion constructors

        #region properties
        /// <summary>
        /// Gets or sets the current state of this grid.
        /// </summary>
        public ENUM_State State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
                // Every assignment notifies observers, even when the state is unchanged.
                SetChanged(this);
            }
        }

        /// <summary>
        /// Gets or sets the flag to know if candidates buttons are automatically filled when the solving of a grid is started or went on.
        /// </summary>
        public bool AutoFill
        {
            get { return autoFillCand; }
            set
            {
                // The first assignment always applies and notifies, even if it equals the current
                // value. After that, only real changes do. For example, setting false twice
                // notifies only once.
                if (autoFillCand != value || firstInit)
                {
                    autoFillCand = value;
                    firstInit = false;
                    // Observers are notified only when the test above passes.
                    SetChanged();
                }
            }
        }
        #endregion properties

    }
}
