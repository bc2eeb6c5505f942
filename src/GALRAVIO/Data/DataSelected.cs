/*
 * Holds the pending input as four plain read/write properties: a number, a cell state, a user mode
 * and an active flag, which start at 0, SINGLE, PEN and false.
 */
namespace GALRAVIO.Data
{
    public class DataSelected : IData
    {
        private byte number = 0;

        public byte Number
        {
            get { return number; }
            set { number = value; }
        }

        private DataCell.ENUM_State state = DataCell.ENUM_State.SINGLE;

        public DataCell.ENUM_State State
        {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Each mode takes the integer value of its matching DataCell state, so casting PENCIL to
        /// DataCell.ENUM_State gives CANDIDATE.
        /// </summary>
        public enum ENUM_UserMode
        {
            PEN = (int)DataCell.ENUM_State.USER,
            PENCIL = (int)DataCell.ENUM_State.CANDIDATE,
            TRIAL = (int)DataCell.ENUM_State.TRIAL
        }

        private ENUM_UserMode mode = ENUM_UserMode.PEN;

        public ENUM_UserMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        private bool active = false;

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }
    }
}
