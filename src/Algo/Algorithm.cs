using System;
using Data;
using Utils;
using Resolution;

namespace Algo
{
    /// <summary>
    /// Classe centrale de l'algorithme qui résout l'essentiel des grilles.
    /// </summary>
    /// <remarks>
    /// Actuellement implémenté : quelques algos de résolution pour niveau débutant, intermédiaire et expert.
    /// <p>
    /// 
    /// <list type="bullet">
    /// <item>NakedSingle</item>
    /// <item>HiddenSingle</item>
    /// <item>Exclusions 1</item>
    /// <item>Exclusions 2 ou Hidden Pair</item>
    /// <item>Naked subset : triple hidden triple</item>
    /// <item>Hidden subset : quad naked quad</item>
    /// <item>X_Wing</item>
    /// <item>XY_Wing</item>
    /// <item>SwordFish</item>
    /// <item>Simple Coloring</item>
    /// <item>Force brute</item>
    /// </list>
    /// 
    /// </p>
    /// </remarks>
    public class Algorithm
    {
        /// <summary>
        /// Flags enum backed by long, so each technique can be combined with others in one mask.
        /// The composite members are unions of the single bits below them.
        /// </summary>
        [Flags]
        public enum ENUM_Algos : long
        {
            NONE = 0,
            NAKED_SINGLE_IN_GROUP = 0x0000000000000001,
            SINGLE_IN_BOX_LINE_1 = 0x0000000000000002,
            SINGLE_IN_BOX_LINE_2 = 0x0000000000000004,
            /// <summary>
            /// 0x2 | 0x4 = 0x6, the two box/line variants together.
            /// </summary>
            SINGLE_IN_BOX_LINE = 0x0000000000000006,
            SINGLE_IN_BOX_CROSS_2 = 0x0000000000000008,
            SINGLE_IN_BOX_CROSS_3 = 0x0000000000000010,
            SINGLE_IN_BOX_CROSS_4 = 0x0000000000000020,
            /// <summary>
            /// 0x8 | 0x10 | 0x20 = 0x38, the three cross variants.
            /// </summary>
            SINGLE_IN_BOX_CROSS = 0x0000000000000038,
            /// <summary>
            /// 0x6 | 0x38 = 0x3e, every box variant.
            /// </summary>
            SINGLE_IN_BOX = 0x000000000000003e,
            SINGLE_IN_ROWCOL_1 = 0x0000000000000040,
            SINGLE_IN_ROWCOL_2 = 0x0000000000000080,
            SINGLE_IN_ROWCOL_3 = 0x0000000000000100,
            SINGLE_IN_ROWCOL_4 = 0x0000000000000200,
            /// <summary>
            /// 0x40 | 0x80 | 0x100 | 0x200 = 0x3c0, the four row/column variants.
            /// </summary>
            SINGLE_IN_ROWCOL = 0x00000000000003c0,
            NAKED_SINGLE_IN_UNIT = 0x0000000000000400,

            NAKED_SINGLE = 0x0000000000000800,
            HIDDEN_SINGLE = 0x0000000000001000,
            NAKED_PAIR = 0x0000000000002000,
            ROW_COL_BLOCK_EXCL = 0x0000000000004000,
            BLOCK_BLOCK_EXCL = 0x0000000000008000,
            NAKED_TRIPLE = 0x0000000000010000,
            NAKED_QUAD = 0x0000000000020000,
            HIDDEN_PAIR = 0x0000000000040000,
            HIDDEN_TRIPLE = 0x0000000000080000,
            HIDDEN_QUAD = 0x0000000000100000,
            X_WING = 0x0000000000200000,
            XY_WING = 0x0000000000400000,
            SWORDFISH = 0x0000000000800000,
            SIMPLE_COLORING = 0x0000000001000000,
            TRIAL_AND_ERROR = 0x0000000002000000,

            /// <summary>
            /// BASIC includes the composite masks, so all of their variant bits are set as well.
            /// </summary>
            BASIC = NAKED_SINGLE_IN_GROUP | SINGLE_IN_BOX | SINGLE_IN_ROWCOL | NAKED_SINGLE_IN_UNIT
                    | NAKED_SINGLE | HIDDEN_SINGLE | NAKED_PAIR | ROW_COL_BLOCK_EXCL | BLOCK_BLOCK_EXCL
                    | NAKED_TRIPLE | NAKED_QUAD | HIDDEN_PAIR | HIDDEN_TRIPLE | HIDDEN_QUAD,

            ADVANCED = X_WING | XY_WING | SWORDFISH,

            HIGHLEVEL = SIMPLE_COLORING | TRIAL_AND_ERROR,

            /// <summary>
            /// ALL is the union of the three levels, bits 0x1 through 0x2000000.
            /// </summary>
            ALL = BASIC | ADVANCED | HIGHLEVEL
        }



        private Beginner beginner;       //algos de résolution de niveau débutant
        private Basic basic;             //  "     "    "       "       "  intermédiaire
        private Advanced advanced;       //  "     "    "       "       "  expert
        private HighLevel highLevel;     //  "     "    "       "       "  super expert

        private DataGrid2D dataGrid;     //grille sur laquelle l'algo s'exécute (passage par référence)
        private Solver2D solver;         //solver à qui a été délégué l'algo pour le tour de jeu courant



        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="solver"> solver à qui a été délégué l'algo pour le tour de jeu courant</param>
        public Algorithm(Solver2D solver)
        {
            this.solver = solver;
            beginner = new Beginner(solver);
            basic = new Basic(solver);
            advanced = new Advanced(solver);
            highLevel = new HighLevel(solver);
        }


        /// <summary>
        /// Initialise ou réinitialise l'algorithme.
        /// </summary>
        /// <remarks>
        /// Utilisé dans un premier temps lors de la récupération du délégué.
        /// </remarks>
        public void Initialize()
        {
            highLevel.Initialize();
        }


        /// <summary>
        /// Initialise ou réinitialise l'algorithme.
        /// </summary>
        /// <remarks>
        /// Initialise les variables nécessaires au démarrage de l'algo.
        /// </remarks>
        /// <param name="dataGrid">grille sur laquelle l'algorithme va travailler</param>
        /// <param name="solution">instance de solution dans laquelle va être écrite la solution</param>
        public void Initialize(DataGrid2D dataGrid, Solution solution)
        {
            beginner.Initialize(dataGrid, solution);
            basic.Initialize(dataGrid, solution);
            advanced.Initialize(dataGrid, solution);
            highLevel.Initialize(dataGrid, solution);

            this.dataGrid = dataGrid;
        }


        /// <summary>
        /// Réinitialise l'algorithme apres arret force.
        /// </summary>
        /// <remarks>
        /// Réinitialise les variables de résolution recuperées de la grille pour
        /// un nouveau demarrage de l'algo.
        /// </remarks>
        public void Reset()
        {
            highLevel.Reset();
        }


        /// <summary>
        /// Propriété fournissant le nb de solutions au pb.
        /// </summary>
        /// <remarks>
        /// Pour rappel, le nb de solutions doit systématiquement valoir 1 en fin 
        /// de résolution par l'algo, sinon il y a un pb et on ne caractérise pas 
        /// la grille en "Multiple".
        /// </remarks>
        public int SolutionsNb
        {
            get
            {
                int nb = 0;
                if (TrialAndErrorNeeded)
                {
                    nb = highLevel.SolutionsNb;
                }
                else if (dataGrid.IsValid())
                {
                    nb = 1;
                }
                return nb;
            }
        }


        /// <summary>
        /// Propriété fournissant l'état de la grille.
        /// </summary>
        /// <remarks>
        /// Vrai si la grille a nécessité un essai par récursion au cours de sa résolution.
        /// </remarks>
        public bool TrialAndErrorNeeded
        {
            get
            {
                return highLevel.TrialAndErrorNeeded;
            }
        }


        /// <summary>
        /// Propriété fournissant ou recevant la durée de résolution.
        /// </summary>
        public float Time
        {
            get
            {
                return highLevel.Time;
            }
            set
            {
                highLevel.Time = value;
            }
        }


        /// <summary>
        /// Algo "Naked Single"
        /// </summary>
        /// <param name="type"> là où on peut vérifier la case, unit, ou stack ou du tout ...</param>
        /// <returns>vrai si ce naked single est castable, faux sinon</returns>
        public bool NakedSingle(Beginner.ENUM_NakedSingleType type)
        {
            return beginner.NakedSingle(type);
        }


        /// <summary>
        /// Algo "Hidden Single"
        /// </summary>
        /// <param name="type"> là où on doit néces vérifier</param>
        /// <returns>vrai si ce hidden single est castable, faux sinon </returns>
        public bool HiddenSingle(Beginner.ENUM_HiddenSingleType type)
        {
            return beginner.HiddenSingle(type);
        }


        /// <summary>
        /// Algo elim ligne/col par bloc
        /// </summary>
        /// <returns>vrai si cette exclusion est castable, faux sinon</returns>
        public bool RowColBlockExcl()
        {
            return basic.RowColBlockExcl();
        }


        /// <summary>
        /// Algo elim bloc par ligne/col
        /// </summary>
        /// <returns>vrai si cette exclusion est castable, faux sinon</returns>
        public bool BlockBlockExcl()
        {
            return basic.BlockBlockExcl();
        }


        /// <summary>
        /// Algo "Naked Subset" : naked pair, triple, ...
        /// </summary>
        /// <param name="nbRemainingCand">nb candidats encore possibles pour la grille</param>
        /// <param name="type">type de subset naked à rechercher : pair, triple, ...</param>
        /// <returns>vrai si ce naked subset est castable, faux sinon</returns>
        public bool NakedSubset(ref int nbRemainingCand, Basic.ENUM_NakedSubsetType type)
        {
            return basic.NakedSubset(ref nbRemainingCand, type);
        }


        /// <summary>
        /// Algo "Hidden Subset" : hidden pair, triple, ...
        /// </summary>
        /// <param name="nbRemainingCand">nb candidats encore possibles pour la grille</param>
        /// <param name="type">type de subset hidden à rechercher : pair, triple, ...</param>
        /// <returns>vrai si cet hidden subset est castable, faux sinon</returns>
        public bool HiddenSubset(ref int nbRemainingCand, Basic.ENUM_HiddenSubsetType type)
        {
            return basic.HiddenSubset(ref nbRemainingCand, type);
        }


        /// <summary>
        /// Algo X_Wing
        /// </summary>
        /// <param name="nbRemainingCand">nb candidats encore possibles pour la grille</param>
        /// <returns>vrai si ce X_Wing est castable, faux sinon</returns>
        public bool X_Wing(ref int nbRemainingCand)
        {
            return advanced.X_Wing(ref nbRemainingCand);
        }


        /// <summary>
        /// Algo XY_Wing
        /// </summary>
        /// <param name="nbRemainingCand">nb candidats encore possibles pour la grille</param>
        /// <returns>vrai si ce XY_Wing est castable, faux sinon</returns>
        public bool XY_Wing(ref int nbRemainingCand)
        {
            return advanced.XY_Wing(ref nbRemainingCand);
        }


        /// <summary>
        /// Algo SwordFish
        /// </summary>
        /// <param name="nbRemainingCand">nb candidats encore possibles pour la grille</param>
        /// <returns>vrai si ce swordfish est castable, faux sinon</returns>
        public bool Swordfish(ref int nbRemainingCand)
        {
            return advanced.Swordfish(ref nbRemainingCand);
        }


        /// <summary>
        /// Algo Simple Coloring
        /// </summary>
        /// <param name="nbRemainingCand">nb candidats encore possibles pour la grille</param>
        /// <returns>vrai si ce simple coloring est castable, faux sinon</returns>
        public bool SimpleColoring(ref int nbRemainingCand)
        {
            return highLevel.SimpleColoring(ref nbRemainingCand);
        }


        /// <summary>
        /// Algo récursif : force brute
        /// </summary>
        /// <param name="nbRemainingCand">nb candidats encore possibles pour la grille</param>
        /// <param name="totalPassNumber">nb à passes totales actuelles</param>
        public void TrialAndError(ref int nbRemainingCand, ref int totalPassNumber)
        {            
            highLevel.TrialAndError(ref nbRemainingCand, ref totalPassNumber);
        }
    }  //fin de la classe Algorithm
} //fin du namespace Algo
