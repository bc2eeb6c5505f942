using System;
using System.Collections.Generic;
using System.Linq;

namespace Data
{
    /// <summary>
    /// One cell of a grid: its digit or its pencil candidates, its position (current, and as the
    /// player sees it), and the marks left on it by the solving steps and the check.
    /// </summary>
    [Serializable]
    public class DataCell
    {
        /// <summary>
        /// Flags: a placed digit is one of GIVEN, SINGLE, USER or TRIAL; ERASE is a bit of its own.
        /// </summary>
        [Flags]
        public enum ENUM_State : byte
        {
            FREE = 0x00,
            GIVEN = 0x01,
            SINGLE = 0x02,
            USER = 0x04,
            TRIAL = 0x08,
            CANDIDATE = 0x10,
            ERASE = 0x80,
            USER_AND_SINGLE = SINGLE | USER,
            FIXED = GIVEN | SINGLE,
            DIGITS_MASK = GIVEN | SINGLE | USER | TRIAL
        }

        /// <summary>
        /// What a solving step or the check did on the cell. The colour names the algorithms pass
        /// stand for the same three actions.
        /// </summary>
        [Flags]
        public enum ENUM_Marker
        {
            NONE = 0,
            SET = 1,
            REMOVE = 2,
            ALGO = 4,
            SET_AND_ALGO = SET | ALGO,
            REMOVE_AND_ALGO = REMOVE | ALGO,
            SET_AND_REMOVE_AND_ALGO = SET | REMOVE | ALGO,
            CHECKED = 8,
            BLUE = SET,
            ENUM_FONT_BLUE = SET,
            DISABLE = REMOVE,
            ENUM_FONT_RED = REMOVE,
            SOLUTIONSTEP_ALGO3 = REMOVE,
            GREEN = ALGO,
            FOCUS = ALGO,
            ENUM_FONT_GREY = ALGO,
            SOLUTIONSTEP_ALGO2 = ALGO
        }

        // contents: a digit state, or FREE; a FREE cell holding candidates is a CANDIDATE cell
        private ENUM_State state;
        private byte value;
        private List<byte> candidates = new List<byte>();

        // position in the grid, and in the player's orientation
        private int row;
        private int col;
        private int realRow;
        private int realCol;

        // solving steps and check
        private ENUM_Marker marker;
        private byte userStepValue;
        private List<byte> algoStepValues = new List<byte>();
        private List<byte> removeStepValues = new List<byte>();
        private byte userCheckValue;
        private byte addCheckValue;
        private List<byte> removeCheckValues = new List<byte>();
        private bool hypState;
        private byte hypValue;
        private int algoCellsNb;

        public DataCell()
            : this(0, 0)
        {
        }

        public DataCell(int row, int col)
        {
            this.row = realRow = row;
            this.col = realCol = col;
        }

        public ENUM_State State
        {
            get { return (state == ENUM_State.FREE && candidates.Count > 0) ? ENUM_State.CANDIDATE : state; }
        }

        /// <summary>
        /// The digit; for a candidate cell its only candidate, or 0 while it has several.
        /// </summary>
        public byte Value
        {
            get
            {
                if (State == ENUM_State.CANDIDATE)
                    return candidates.Count == 1 ? candidates[0] : (byte)0;
                return value;
            }
        }

        public List<byte> Candidates { get { return candidates; } }
        public int Row { get { return row; } }
        public int Col { get { return col; } }
        public int Block { get { return 3 * (row / 3) + col / 3; } }
        public int RealRow { get { return realRow; } }
        public int RealCol { get { return realCol; } }
        public int RealBlock { get { return 3 * (realRow / 3) + realCol / 3; } }
        public ENUM_Marker Marker { get { return marker; } set { marker = value; } }
        public byte UserStepValue { get { return userStepValue; } set { userStepValue = value; } }
        public List<byte> AlgoStepValues { get { return algoStepValues; } }
        public List<byte> RemoveStepValues { get { return removeStepValues; } }
        public byte UserCheckValue { get { return userCheckValue; } set { userCheckValue = value; } }
        public byte AddCheckValue { get { return addCheckValue; } set { addCheckValue = value; } }
        public List<byte> RemoveCheckValues { get { return removeCheckValues; } }
        public bool HypState { get { return hypState; } set { hypState = value; } }
        public byte HypValue { set { hypValue = value; } }
        public int AlgoCellsNb { get { return algoCellsNb; } set { algoCellsNb = value; } }

        /// <summary>
        /// CANDIDATE adds the value to the candidates (once); a digit state places the value and
        /// drops the candidates; ERASE, FREE or a digit 0 clears the cell.
        /// </summary>
        public void Set(byte value, ENUM_State state)
        {
            if ((state & ENUM_State.ERASE) != 0 || state == ENUM_State.FREE
                || (value == 0 && state != ENUM_State.CANDIDATE))
            {
                Clear();
            }
            else if (state == ENUM_State.CANDIDATE)
            {
                if (this.state != ENUM_State.FREE)
                    Clear();
                if (value != 0 && !candidates.Contains(value))
                    candidates.Add(value);
            }
            else
            {
                this.state = state;
                this.value = value;
                candidates.Clear();
            }
        }

        public void Clear()
        {
            state = ENUM_State.FREE;
            value = 0;
            candidates.Clear();
        }

        /// <summary>
        /// A candidate cell that loses its last candidate becomes FREE.
        /// </summary>
        public bool RemoveCandidate(byte candidate)
        {
            return candidate != 0 && candidates.Remove(candidate);
        }

        public bool RemoveCandidates(List<byte> candidatesToRemove)
        {
            bool removed = false;
            foreach (byte candidate in candidatesToRemove)
                removed |= RemoveCandidate(candidate);
            return removed;
        }

        public int GetCandidatesNb()
        {
            return candidates.Count;
        }

        public void ClearMarker()
        {
            marker = ENUM_Marker.NONE;
            userStepValue = 0;
            algoStepValues.Clear();
            removeStepValues.Clear();
            userCheckValue = 0;
            addCheckValue = 0;
            removeCheckValues.Clear();
        }

        public void ResetHyp()
        {
            hypState = false;
            hypValue = 0;
        }

        public void AddAlgoStepValues(List<byte> values)
        {
            if (values != null)
                algoStepValues.AddRange(values);
        }

        public void AddRemoveStepValues(List<byte> values)
        {
            if (values != null)
                removeStepValues.AddRange(values);
        }

        public bool isInSameUnitAs(DataCell cell)
        {
            return row == cell.row || col == cell.col || Block == cell.Block;
        }

        public void Transpose()
        {
            int tmp = row;
            row = col;
            col = tmp;
        }

        public void InvertCol()
        {
            col = 8 - col;
        }

        public void InvertRow()
        {
            row = 8 - row;
        }

        /// <summary>
        /// Copies every field, the position included; the lists are copied, never shared.
        /// </summary>
        public void DeepCopy(DataCell source)
        {
            state = source.state;
            value = source.value;
            candidates = new List<byte>(source.candidates);
            row = source.row;
            col = source.col;
            realRow = source.realRow;
            realCol = source.realCol;
            marker = source.marker;
            userStepValue = source.userStepValue;
            algoStepValues = new List<byte>(source.algoStepValues);
            removeStepValues = new List<byte>(source.removeStepValues);
            userCheckValue = source.userCheckValue;
            addCheckValue = source.addCheckValue;
            removeCheckValues = new List<byte>(source.removeCheckValues);
            hypState = source.hypState;
            hypValue = source.hypValue;
            algoCellsNb = source.algoCellsNb;
        }

        /// <summary>
        /// Compares the values of every field but AlgoCellsNb, a working counter of the algorithms.
        /// </summary>
        public bool Equals(DataCell cell)
        {
            return state == cell.state && value == cell.value
                && row == cell.row && col == cell.col && realRow == cell.realRow && realCol == cell.realCol
                && marker == cell.marker && userStepValue == cell.userStepValue
                && userCheckValue == cell.userCheckValue && addCheckValue == cell.addCheckValue
                && hypState == cell.hypState && hypValue == cell.hypValue
                && candidates.SequenceEqual(cell.candidates)
                && algoStepValues.SequenceEqual(cell.algoStepValues)
                && removeStepValues.SequenceEqual(cell.removeStepValues)
                && removeCheckValues.SequenceEqual(cell.removeCheckValues);
        }
    }
}
