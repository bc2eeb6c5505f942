/*
 * Holds the user's current input choice (a digit, an input mode and an active flag) and turns it
 * into what the grid needs. It gives a button background colour for the mode and a cell state for
 * the digit and mode pair. It extends Observable, so code that changes it calls SetChanged to
 * notify observers.
 */
namespace Data
{
    using System.Drawing;
    using Utils;
    using Constants;

    /// <summary>
    /// Classe de la sélection de l'utilisateur (chiffre et mode de saisie)
    /// </summary>
    public class DataSelected : Observable
    {
        #region Constante du modèle
        private const int N = 3;
        private const int N2 = 9;
        #endregion

        /// <summary>
        /// ENTER is 0, so PEN, PENCIL and TRIAL take 1, 2 and 3 implicitly.
        /// </summary>
        public enum ENUM_UserMode { ENTER = 0, PEN, PENCIL, TRIAL };

        #region Attributs
        private byte number;
        private ENUM_UserMode mode;
        private bool active;
        #endregion

        #region Constructeur
        /// <summary>
        /// Starts on digit 1 in PEN mode, inactive, so the first placement writes a user value.
        /// </summary>
        public DataSelected()
        {
            number = 1;
            mode = ENUM_UserMode.PEN;
            active = false;
        }
        #endregion

        #region Méthodes
        public byte Number
        {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Maps the mode to a background colour. ENTER and any cast value outside the enum both
        /// fall back to the single colour.
        /// </summary>
        public Color Color
        {
            get
            {
                Color color = Constants.BUTTON_BACK_SINGLE_COLOR;
                switch (mode)
                {
                    case ENUM_UserMode.ENTER:
                        color = Constants.BUTTON_BACK_SINGLE_COLOR;
                        break;

                    case ENUM_UserMode.PEN:
                        color = Constants.BUTTON_BACK_USER_COLOR;
                        break;

                    case ENUM_UserMode.PENCIL:
                        color = Constants.BUTTON_BACK_CAND_COLOR;
                        break;

                    case ENUM_UserMode.TRIAL:
                        color = Constants.BUTTON_BACK_TRIAL_COLOR;
                        break;

                    default:
                        color = Constants.BUTTON_BACK_SINGLE_COLOR;
                        break;
                }
                return color;
            }
        }

        public ENUM_UserMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Derives the state to write into a cell. Digit 0 always means erase, and in ENTER mode
        /// the erase is OR-ed with SINGLE, so ENUM_State is used as a flag set. For example, digit
        /// 0 in PENCIL gives ERASE, digit 0 in ENTER gives SINGLE|ERASE, and digit 5 in PENCIL
        /// gives CANDIDATE.
        /// </summary>
        public DataCell.ENUM_State State
        {
            get
            {
                // USER is the result for a non-zero digit whose mode matches none of the branches
                // below.
                DataCell.ENUM_State state = DataCell.ENUM_State.USER;

                if (number == 0)
                {
                    if (mode == ENUM_UserMode.ENTER)
                        state = DataCell.ENUM_State.SINGLE | DataCell.ENUM_State.ERASE;
                    else
                        state = DataCell.ENUM_State.ERASE;
                }
                else if (mode == ENUM_UserMode.PEN)
                    state = DataCell.ENUM_State.USER;
                else if (mode == ENUM_UserMode.PENCIL)
                    state = DataCell.ENUM_State.CANDIDATE;
                else if (mode == ENUM_UserMode.TRIAL)
                    state = DataCell.ENUM_State.TRIAL;
                else if (mode == ENUM_UserMode.ENTER)
                    state = DataCell.ENUM_State.SINGLE;

                return state;
            }
        }
        #endregion
    }
}
