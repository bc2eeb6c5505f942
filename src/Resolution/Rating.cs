/*
 * Rates how hard a grid solution is. Compute walks the steps of a Solution from the first one,
 * adds a fixed weight per step from algoRate, counts each algorithm in usedAlgos, and maps the
 * summed rate to an ENUM_Level through fixed thresholds. AdjustLevel then raises that level when a
 * step used an algorithm missing from the bit mask allowedAlgos holds for that level, moving to
 * the lowest level in levelList whose mask has it. The level words sit in one static table, built
 * lazily under a lock and shared by every instance and by the static GetLevelDescription.
 */
using System;
using System.Collections.Generic;
using Algo;
using Data;

namespace Resolution
{
    /// <summary>
    /// An object that evaluate the difficulty level of a solution to solve a grid and give it a rate.
    /// </summary>
	public class Rating
	{
        #region types
        /// <summary>
        /// A levels of the grid in function of the rate.
        /// </summary>
        public enum ENUM_Level
        {
            /// <summary>
            /// Values start at 1 so a level can index allowedAlgos and levelList directly; slot 0
            /// of those arrays is never a named level, and HARDEST (11) has no slot in either.
            /// </summary>
            BEGINNER = 1,
            VERY_EASY = 2,
            EASY = 3,
            MILD = 4,
            MODERATE = 5,
            HARD = 6,
            VERY_HARD = 7,
            FIENDISH = 8,
            DIABOLICAL = 9,
            MORTAL = 10,
            HARDEST = 11
        }
        #endregion types

        #region const/statics
        /// <summary>
        /// Description table of the levels.
        /// </summary>
        private static Dictionary<ENUM_Level, string> levelDescription = null;
        /// <summary>
        /// Lock object guarding the one-time build of levelDescription, so concurrent first calls
        /// build and assign the table only once.
        /// </summary>
        private static object staticSyncRoot = new Object();
        #endregion consts/statics

        #region fields
        /// <summary>
        /// The rate.
        /// </summary>
        private int rate;

        /// <summary>
        /// The level determine from rate.
        /// </summary>
        private ENUM_Level level;

        /// <summary>
        /// Level list to adjust level when a algorithm creates a higher rate than rate value.
        /// </summary>
        private ENUM_Level[] levelList;

        /// <summary>
        /// The rate to allocate in function of the algorithms used.
        /// </summary>
        private Dictionary<Algorithm.ENUM_Algos, int> algoRate;

        /// <summary>
        /// The used algorithms to solve the grid.
        /// </summary>
        private Dictionary<Algorithm.ENUM_Algos, int> usedAlgos;

        /// <summary>
        /// The algorithms allowed per level.
        /// </summary>
        private Algorithm.ENUM_Algos[] allowedAlgos;
        #endregion fields

        #region constructors
        /// <summary>
        /// Constructor. 
        /// </summary>
		public Rating()
		{
            // Values reported by Rate and Level until Compute has run.
            rate = 0;
            level = ENUM_Level.BEGINNER;

            // Ensures the shared table exists, since the LevelDescription property reads it with
            // no check of its own.
            InitLevelDescription();

            // Weight added to the rate for each step solved with the key algorithm; NONE weighs 0
            // so the closing step adds nothing. Every value GetStepAlgo can return must be a key
            // here and in usedAlgos, since the Dictionary indexer throws KeyNotFoundException on a
            // missing key.
            algoRate = new Dictionary<Algorithm.ENUM_Algos,int>();
            algoRate.Add(Algorithm.ENUM_Algos.NONE, 0);
            algoRate.Add(Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP, 1);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1, 2);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2, 3);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2, 4);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3, 5);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4, 6);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1, 6);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2, 7);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3, 8);
            algoRate.Add(Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4, 9);
            algoRate.Add(Algorithm.ENUM_Algos.NAKED_SINGLE_IN_UNIT, 10);
            algoRate.Add(Algorithm.ENUM_Algos.NAKED_SINGLE, 5);
            algoRate.Add(Algorithm.ENUM_Algos.HIDDEN_SINGLE, 20);
            algoRate.Add(Algorithm.ENUM_Algos.NAKED_PAIR, 30);
            algoRate.Add(Algorithm.ENUM_Algos.ROW_COL_BLOCK_EXCL, 50);
            algoRate.Add(Algorithm.ENUM_Algos.BLOCK_BLOCK_EXCL, 60);
            algoRate.Add(Algorithm.ENUM_Algos.NAKED_TRIPLE, 80);
            algoRate.Add(Algorithm.ENUM_Algos.NAKED_QUAD, 90);
            algoRate.Add(Algorithm.ENUM_Algos.HIDDEN_PAIR, 100);
            algoRate.Add(Algorithm.ENUM_Algos.HIDDEN_TRIPLE, 110);
            algoRate.Add(Algorithm.ENUM_Algos.HIDDEN_QUAD, 130);
            algoRate.Add(Algorithm.ENUM_Algos.X_WING, 150);
            algoRate.Add(Algorithm.ENUM_Algos.XY_WING, 160);
            algoRate.Add(Algorithm.ENUM_Algos.SWORDFISH, 180);
            algoRate.Add(Algorithm.ENUM_Algos.SIMPLE_COLORING, 200);
            algoRate.Add(Algorithm.ENUM_Algos.TRIAL_AND_ERROR, 250);

            // Per-algorithm step counters with the same keys as algoRate; Compute increments them
            // and AdjustLevel only looks at which ones are non-zero.
            usedAlgos = new Dictionary<Algorithm.ENUM_Algos,int>();
            usedAlgos.Add(Algorithm.ENUM_Algos.NONE, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.NAKED_SINGLE_IN_UNIT, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.NAKED_SINGLE, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.HIDDEN_SINGLE, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.NAKED_PAIR, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.ROW_COL_BLOCK_EXCL, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.BLOCK_BLOCK_EXCL, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.NAKED_TRIPLE, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.NAKED_QUAD, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.HIDDEN_PAIR, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.HIDDEN_TRIPLE, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.HIDDEN_QUAD, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.X_WING, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.XY_WING, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SWORDFISH, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.SIMPLE_COLORING, 0);
            usedAlgos.Add(Algorithm.ENUM_Algos.TRIAL_AND_ERROR, 0);

            // Indexed by (int)ENUM_Level, so size 11 covers slots 0 to MORTAL (10) and slot 0
            // keeps the default value 0. Each entry ORs ENUM_Algos values into one mask, so the
            // enum is used as bit flags and a test such as key & mask tells whether one algorithm
            // belongs to a level.
            allowedAlgos = new Algorithm.ENUM_Algos[11];
            // The explicit masks below add algorithms from one level to the next; AdjustLevel
            // takes the lowest level whose mask holds a used algorithm.
            allowedAlgos[(int)ENUM_Level.BEGINNER] =   Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2;

            allowedAlgos[(int)ENUM_Level.VERY_EASY] =  Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4;

            allowedAlgos[(int)ENUM_Level.EASY] =       Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4;

            allowedAlgos[(int)ENUM_Level.MILD] =       Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE_IN_UNIT;

            allowedAlgos[(int)ENUM_Level.MODERATE] =   Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE_IN_UNIT
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE
                                                     | Algorithm.ENUM_Algos.HIDDEN_SINGLE
                                                     | Algorithm.ENUM_Algos.NAKED_PAIR
                                                     | Algorithm.ENUM_Algos.ROW_COL_BLOCK_EXCL
                                                     | Algorithm.ENUM_Algos.BLOCK_BLOCK_EXCL;

            allowedAlgos[(int)ENUM_Level.HARD] =       Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE_IN_UNIT
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE
                                                     | Algorithm.ENUM_Algos.HIDDEN_SINGLE
                                                     | Algorithm.ENUM_Algos.NAKED_PAIR
                                                     | Algorithm.ENUM_Algos.ROW_COL_BLOCK_EXCL
                                                     | Algorithm.ENUM_Algos.BLOCK_BLOCK_EXCL
                                                     | Algorithm.ENUM_Algos.NAKED_TRIPLE
                                                     | Algorithm.ENUM_Algos.NAKED_QUAD;

            // VERY_HARD takes the BASIC mask instead of an explicit list, so which algorithms it
            // allows depends on what BASIC combines.
            allowedAlgos[(int)ENUM_Level.VERY_HARD] =  Algorithm.ENUM_Algos.BASIC;

            allowedAlgos[(int)ENUM_Level.FIENDISH] =   Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE_IN_UNIT
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE
                                                     | Algorithm.ENUM_Algos.HIDDEN_SINGLE
                                                     | Algorithm.ENUM_Algos.NAKED_PAIR
                                                     | Algorithm.ENUM_Algos.ROW_COL_BLOCK_EXCL
                                                     | Algorithm.ENUM_Algos.BLOCK_BLOCK_EXCL
                                                     | Algorithm.ENUM_Algos.NAKED_TRIPLE
                                                     | Algorithm.ENUM_Algos.NAKED_QUAD
                                                     | Algorithm.ENUM_Algos.HIDDEN_PAIR
                                                     | Algorithm.ENUM_Algos.HIDDEN_TRIPLE
                                                     | Algorithm.ENUM_Algos.HIDDEN_QUAD
                                                     | Algorithm.ENUM_Algos.X_WING
                                                     | Algorithm.ENUM_Algos.XY_WING
                                                     | Algorithm.ENUM_Algos.SWORDFISH;

            allowedAlgos[(int)ENUM_Level.DIABOLICAL] =  Algorithm.ENUM_Algos.NAKED_SINGLE_IN_GROUP 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_1 
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_LINE_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_BOX_CROSS_4
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_1
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_2
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_3
                                                     | Algorithm.ENUM_Algos.SINGLE_IN_ROWCOL_4
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE_IN_UNIT
                                                     | Algorithm.ENUM_Algos.NAKED_SINGLE
                                                     | Algorithm.ENUM_Algos.HIDDEN_SINGLE
                                                     | Algorithm.ENUM_Algos.NAKED_PAIR
                                                     | Algorithm.ENUM_Algos.ROW_COL_BLOCK_EXCL
                                                     | Algorithm.ENUM_Algos.BLOCK_BLOCK_EXCL
                                                     | Algorithm.ENUM_Algos.NAKED_TRIPLE
                                                     | Algorithm.ENUM_Algos.NAKED_QUAD
                                                     | Algorithm.ENUM_Algos.HIDDEN_PAIR
                                                     | Algorithm.ENUM_Algos.HIDDEN_TRIPLE
                                                     | Algorithm.ENUM_Algos.HIDDEN_QUAD
                                                     | Algorithm.ENUM_Algos.X_WING
                                                     | Algorithm.ENUM_Algos.XY_WING
                                                     | Algorithm.ENUM_Algos.SWORDFISH
                                                     | Algorithm.ENUM_Algos.SIMPLE_COLORING;

            // MORTAL allows ALL, so an algorithm found in none of the lower masks leads
            // AdjustLevel to MORTAL.
            allowedAlgos[(int)ENUM_Level.MORTAL] =     Algorithm.ENUM_Algos.ALL;

            // Levels in ascending order for the scan in AdjustLevel; slot 0 holds value 0, whose
            // mask in allowedAlgos is also 0, so it never matches any algorithm.
            levelList = new ENUM_Level[11];
            levelList[(int)ENUM_Level.BEGINNER] = ENUM_Level.BEGINNER;
            levelList[(int)ENUM_Level.VERY_EASY] = ENUM_Level.VERY_EASY;
            levelList[(int)ENUM_Level.EASY] = ENUM_Level.EASY;
            levelList[(int)ENUM_Level.MILD] = ENUM_Level.MILD;
            levelList[(int)ENUM_Level.MODERATE] = ENUM_Level.MODERATE;
            levelList[(int)ENUM_Level.HARD] = ENUM_Level.HARD;
            levelList[(int)ENUM_Level.VERY_HARD] = ENUM_Level.VERY_HARD;
            levelList[(int)ENUM_Level.FIENDISH] = ENUM_Level.FIENDISH;
            levelList[(int)ENUM_Level.DIABOLICAL] = ENUM_Level.DIABOLICAL;
            levelList[(int)ENUM_Level.MORTAL] = ENUM_Level.MORTAL;
		}
        #endregion constructors

        #region properties
        /// <summary>
        /// Gets the rate.
        /// </summary>
        public int Rate
        {
            get
            {
                return rate;
            }
        }

        /// <summary>
        /// Gets the level.
        /// </summary>
        public ENUM_Level Level
        {
            get
            {
                return level;
            }
        }

        /// <summary>
        /// Gets the level description (word).
        /// </summary>
        public string LevelDescription
        {
            get
            {
                // Reads the current level's word from the shared static table, which the
                // constructor has built.
                return levelDescription[level];
            }
        }
        #endregion properties

        #region methods
        /// <summary>
        /// Computes the rate, the level and the message depending on given solution.
        /// </summary>
        /// <param name="solution">the solution.</param>
        public void Compute(Solution solution)
        {
            // Rewinds the solution so stepping starts at its first step; clearing the counters and
            // the rate keeps a second call from adding to the first one.
            solution.ResetStep();
            ResetUsedAlgos();
            rate = 0;
            // The do-while reads at least one step and stops only after GetStepAlgo returns NONE;
            // that closing NONE adds 0 to the rate but is counted in usedAlgos, and Step is left
            // one past it.
            Algorithm.ENUM_Algos algo = Algorithm.ENUM_Algos.NONE;
            do
            {
                // Algorithm of the step at the solution's current Step index.
                algo = solution.GetStepAlgo();
                // E.g. steps HIDDEN_SINGLE, NAKED_PAIR, then NONE give 20 + 30 + 0 = 50.
                rate += algoRate[algo];
                ++usedAlgos[algo];
                ++solution.Step;
            } while (algo != Algorithm.ENUM_Algos.NONE);
            // Bounds are tested from the lowest up and each is exclusive: a rate of 90 gives
            // VERY_EASY, 150 gives MILD, 400 gives VERY_HARD, and 700 or more gives MORTAL.
            // HARDEST is never chosen, so indexing allowedAlgos with level stays in range.
            if (rate < 80)
                level = ENUM_Level.BEGINNER;
            else if (rate < 100)
                level = ENUM_Level.VERY_EASY;
            else if (rate < 150)
                level = ENUM_Level.EASY;
            else if (rate < 200)
                level = ENUM_Level.MILD;
            else if (rate < 300)
                level = ENUM_Level.MODERATE;
            else if (rate < 400)
                level = ENUM_Level.HARD;
            else if (rate < 500)
                level = ENUM_Level.VERY_HARD;
            else if (rate < 600)
                level = ENUM_Level.FIENDISH;
            else if (rate < 700)
                level = ENUM_Level.DIABOLICAL;
            else
                level = ENUM_Level.MORTAL;

            // The rate alone can understate difficulty: one NAKED_PAIR (30) plus 60
            // NAKED_SINGLE_IN_GROUP steps (60) sums to 90, VERY_EASY, and AdjustLevel then raises
            // it because that level's mask lacks NAKED_PAIR.
            AdjustLevel();
        }

        /// <summary>
        /// Gets the level description of a level.
        /// </summary>
        /// <param name="level">the level code.</param>
        /// <returns>the description of the level.</returns>
        static public string GetLevelDescription(ENUM_Level level)
        {
            // Builds the table if no Rating has been created yet, so this static call works on its
            // own.
            InitLevelDescription();
            return levelDescription[level].ToString();
        }

        /// <summary>
        /// Static initialization of level description table.
        /// </summary>
        public static void InitLevelDescription()
        {
            // Testing for null inside the lock means two threads arriving together cannot both
            // build the table.
            lock (staticSyncRoot)
            {
                if (levelDescription == null)
                {
                    levelDescription = new Dictionary<ENUM_Level, string>();
                    levelDescription.Add(ENUM_Level.BEGINNER, "débutant");
                    levelDescription.Add(ENUM_Level.VERY_EASY, "très facile");
                    levelDescription.Add(ENUM_Level.EASY, "facile");
                    levelDescription.Add(ENUM_Level.MILD, "moyen");
                    levelDescription.Add(ENUM_Level.MODERATE, "modéré");
                    levelDescription.Add(ENUM_Level.HARD, "difficile");
                    levelDescription.Add(ENUM_Level.VERY_HARD, "très difficile");
                    levelDescription.Add(ENUM_Level.FIENDISH, "extrême");
                    levelDescription.Add(ENUM_Level.DIABOLICAL, "diabolique");
                    levelDescription.Add(ENUM_Level.MORTAL, "mortel");
                    levelDescription.Add(ENUM_Level.HARDEST, "le plus dur possible");
                }
            }
        }

        /// <summary>
        /// Resets to 0 all dictionnary content of used algorithms.
        /// </summary>
        private void ResetUsedAlgos()
        {
            // Enumerates the keys of a copy while writing zeros into usedAlgos, so the writes
            // never touch the collection being enumerated; every key stays, only its count returns
            // to 0.
            Dictionary<Algorithm.ENUM_Algos, int> tmp = new Dictionary<Algorithm.ENUM_Algos, int>(usedAlgos);
            ICollection<Algorithm.ENUM_Algos> keys = tmp.Keys;
            foreach (Algorithm.ENUM_Algos key in keys)
            {
                usedAlgos[key] = 0;
            }
        }

        /// <summary>
        /// Raises level, never lowers it, so that every algorithm the solution used is allowed by
        /// the final level. For each algorithm used at least once whose bit is missing from the
        /// rate-based level's mask, it scans levelList upward to the first level whose mask has
        /// that bit and takes it if it is above the current level. Traced with one NAKED_PAIR at
        /// VERY_EASY: slot 0, BEGINNER, VERY_EASY, EASY and MILD lack it, MODERATE has it, so level
        /// becomes MODERATE.
        /// </summary>
        private void AdjustLevel()
        {
            // The mask is taken once, from the rate-based level; keys checked after a raise are
            // still tested against it, and the candLevel check further down keeps them from
            // lowering the result.
            Algorithm.ENUM_Algos allowed = allowedAlgos[(int)level];
            ICollection<Algorithm.ENUM_Algos> keys = usedAlgos.Keys;
            Algorithm.ENUM_Algos allowedAlgosOfCandLevel;
            foreach (Algorithm.ENUM_Algos key in keys)
            {
                // Only algorithms counted by Compute can raise the level; keys left at 0 are
                // skipped.
                if (usedAlgos[key] != 0)
                {
                    // A zero AND means the rate-based level does not allow this algorithm, so a
                    // higher level is looked for.
                    if ((key & allowed) == 0)
                    {
                        // Ascending order makes the first match the lowest level that allows the
                        // algorithm.
                        foreach (ENUM_Level candLevel in levelList)
                        {
                            allowedAlgosOfCandLevel = allowedAlgos[(int)candLevel];
                            if ((key & allowedAlgosOfCandLevel) != 0)
                            {
                                // If an earlier key already raised level, say to FIENDISH, a later
                                // NAKED_PAIR first found at MODERATE changes nothing; either way
                                // the scan stops at the first match.
                                if (candLevel <= level) break;

                                level = candLevel;
                                break;
                            }
                        }
                    }
                }
            }
        }
        #endregion methods
    }
}
