/*
 * Holds the settings and running statistics of a grid generation run: target level, symmetry and
 * diagonal options, minimum rate, a rating helper, a working grid, speed and count figures, and an
 * abort flag. The parameterless constructor selects beginner level, symmetry on, diagonal off and
 * a minimum rate of zero.
 */
using Data;
using Resolution;

namespace Generation
{
    public class GenParams
    {
        // "Fields"
        Rating.ENUM_Level level;
        bool symmetry;
        bool diagonal;
        int minRate;
        Rating rating;
        DataGrid2D dataGrid;
        int gridMeanNbPerSec;
        int gridInstantNbPerSec;
        int gridTotalNb;
        bool genAborted;

        // "Constructors"
        public GenParams()
            : this(Rating.ENUM_Level.BEGINNER, true, false, 0)
        {}

        public GenParams(Rating.ENUM_Level level, bool symmetry, bool diagonal, int minRate)
        {
            this.level = level;
            this.symmetry = symmetry;
            this.diagonal = diagonal;
            this.minRate = minRate;
            this.rating = new Rating();
            this.dataGrid = new DataGrid2D();
            gridMeanNbPerSec = 0;
            gridInstantNbPerSec = 0;
            gridTotalNb = 0;
            genAborted = false;
        }

        // "Properties"
        public DataGrid2D Grid { get { return dataGrid; } set { dataGrid.DeepCopy(value); } }
        public Rating.ENUM_Level Level { get { return level; } set { level = value; } }
        public bool Symmetry { get { return symmetry; } set { symmetry = value; } }
        public bool Diagonal { get { return diagonal; } set { diagonal = value; } }
        public int MinRate { get { return minRate; } set { minRate = value; } }
        /// <summary>
        /// Speed and count figures are only stored here; callers update them.
        /// </summary>
        public int GridMeanNbPerSec { get { return gridMeanNbPerSec; } set { gridMeanNbPerSec = value; } }
        public int GridInstantNbPerSec { get { return gridInstantNbPerSec; } set { gridInstantNbPerSec = value; } }
        public int GridTotalNb { get { return gridTotalNb; } set { gridTotalNb = value; } }
        public bool Aborted { get { return genAborted; } set { genAborted = value; } }
    }
}
