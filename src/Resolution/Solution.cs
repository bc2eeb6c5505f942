using System;
using System.Collections.Generic;
using Data;
using Algo;

namespace Resolution
{
    /// <summary>
    /// Classe encapsulant le savoir d'une grille pour pouvoir faciliter l'expression de
    /// la solution UD.
    /// </summary>
    public class Solution
    {
        //étapes de résolution
        private List<string> soluceStepList;            //description en texte de chaque étape
        /// <summary>
        /// The four step lists are parallel: index i describes the same step in each. AddStep and
        /// Clear keep their lengths equal.
        /// </summary>
        private List<List<SolutionCell>> cellsStepList; //liste de cellules pour chaque étape
        private List<Algorithm.ENUM_Algos> algoStepList;    //algo appliqué à chaque étape
        private List<bool> requiredCandStepList;    //savoir si l'état des candidats est obligatoire

        //pointeur pour rejouer la solution en graphique
        private int iStep;                          //étape de la solution en cours de visu


        public Solution()
        {
            //allocation des collections
            soluceStepList = new List<string>();
            cellsStepList = new List<List<SolutionCell>>();
            algoStepList = new List<Algorithm.ENUM_Algos>();
            requiredCandStepList = new List<bool>();

            //initialisation de l'étape courante des solutions une étape
            iStep = 0;
        }


        /// <summary>
        /// Enregistre une étape de résolution dans la solution.
        /// </summary>
        /// <param name="description">description texte de l'étape</param>
        /// <param name="cellsStep">ensemble de cellules marquées pendant cette étape</param>
        /// <param name="algo">algo de la lib appliqué lors de cette étape</param>
        public void AddStep(string description, List<SolutionCell> cellsStep, Algorithm.ENUM_Algos algo)
        {
            AddStep(description, cellsStep, algo, true);
        }


        /// <summary>
        /// Enregistre une étape de résolution dans la solution.
        /// </summary>
        /// <param name="description">description texte de l'étape</param>
        /// <param name="cellsStep">ensemble de cellules marquées pendant cette étape</param>
        /// <param name="algo">algo de la lib appliqué lors de cette étape</param>
        /// <param name="candRequired">savoir si l'état des candidats est obligatoire</param>
        public void AddStep(string description, List<SolutionCell> cellsStep, Algorithm.ENUM_Algos algo,
                            bool candRequired)
        {
            soluceStepList.Add(description);
            cellsStepList.Add(cellsStep);
            algoStepList.Add(algo);
            requiredCandStepList.Add(candRequired);
        }


        /// <summary>
        /// Supprime toutes les étapes de résolution de la solution.
        /// </summary>
        public void Clear()
        {
            soluceStepList.Clear();
            cellsStepList.Clear();
            algoStepList.Clear();
            requiredCandStepList.Clear();

            iStep = 0;
        }


        /// <summary>
        /// Initialise la propriété.
        /// </summary>
        public void ResetStep()
        {
            iStep = 0;
        }


        /// <summary>
        /// Propriété qui spécifie l'étape courante.
        /// </summary>
        /// <remarks>
        /// Quand la propriété est initialisée à une valeur trop grande ou trop petite, elle
        /// capptée à la valeur valide la plus proche.
        /// </remarks>
        public int Step
        {
            get
            {
                return iStep;
            }
            set
            {
                iStep = value;
                if (iStep >= soluceStepList.Count)
                {
                    iStep = soluceStepList.Count;
                }
                if (iStep < 0)
                {
                    iStep = 0;
                }
            }
        }


        public void PrintStepSolution()
        {
            if (iStep < soluceStepList.Count)
            {
                string soluceStep = soluceStepList[iStep];
                Console.WriteLine(soluceStep);
            }
        }


        public void PrintWholeSolution()
        {
            foreach (string soluceStep in soluceStepList)
            {
                Console.WriteLine(soluceStep);
            }
            
            Console.WriteLine("{0} étapes de résolution totales", GetTotalStepNb());
            Console.WriteLine("{0} étapes de résolution force brute", GetTrialAndErrorStepNb());
        }


        public int GetTotalStepNb()
        {
            return soluceStepList.Count;
        }


        public int GetTrialAndErrorStepNb()
        {
            int nb = 0;
            foreach (string soluceStep in soluceStepList)
            {
                if (soluceStep.StartsWith("Force"))
                {
                    ++nb;
                }
            }
            return nb;
        }


        public string GetStepSolution()
        {
            string soluceStep = null;
            if (iStep < soluceStepList.Count)
            {
                soluceStep = soluceStepList[iStep];
            }
            return soluceStep;
        }


        public Algorithm.ENUM_Algos GetStepAlgo()
        {
            Algorithm.ENUM_Algos stepAlgo = Algorithm.ENUM_Algos.NONE;
            if (iStep < algoStepList.Count)
            {
                stepAlgo = algoStepList[iStep];
            }
            return stepAlgo;
        }


        /// <summary>
        /// It returns true when there is no current step, the same default that AddStep uses.
        /// </summary>
        public bool GetStepRequiredCand()
        {
            bool required = true;
            if (iStep < requiredCandStepList.Count)
            {
                required = requiredCandStepList[iStep];
            }
            return required;
        }


        /// <summary>
        /// Enregistre l'état d'une étape donnée dans les cellules de la grille.
        /// </summary>
        public void RegisterStepSolutionInCells()
        {
            List<SolutionCell> stepCellList = GetStepCellsList(); 
            if (stepCellList != null)
            {
                foreach (SolutionCell stepCell in stepCellList)
                {
                    stepCell.RegisterStepSolutionInCells();
                }
            }
        }


        /// <summary>
        /// Enregistre une étape donnée sous forme de hint dans les cellules de la grille.
        /// </summary>
        /// <remarks>
        /// Spécifique des hints.
        /// </remarks>
        public void RegisterHintInCells()
        {
            List<SolutionCell> stepCellList = GetStepCellsList();
            if (stepCellList != null)
            {
                foreach (SolutionCell stepCell in stepCellList)
                {
                    stepCell.RegisterHintInCells();
                }
            }
        }


        public List<SolutionCell> GetStepCellsList()
        {
            List<SolutionCell> stepCellList = null;
            if (iStep < cellsStepList.Count)
            {
                stepCellList = cellsStepList[iStep];
            }
            return stepCellList;
        }

    }  //fin de la classe Solution




    /// <summary>
    /// Conteneur simple d'informations sur une cellule de la grille sur laquelle l'algo
    /// a travaillé (l'algo peut soit mettre une valeur dans la case, soit éliminer des
    /// candidats).
    /// </summary>
    public class SolutionCell
    {
        //cellule sur laquelle un algo a travaillé
        private DataCell cell;

        //nouvelle valeur posée par l'algo
        private byte userValue;

        //valeurs à éliminer sur cette cellule
        private List<byte> removeCandList;

        //valeurs des candidats intéressants l'algo dans cette cellule
        private List<byte> algoCandList;

        //marquage spécifique de la cellule pour l'application graphique
        private DataCell.ENUM_Marker marker;

        //état de la cellule
        private bool cellState;



        /// <summary>
        /// Constructeur pour action de l'algo sur une cellule.
        /// </summary>
        /// <remarks>
        /// Le marqueur par défaut est la couleur d'arrière-plan.
        /// </remarks>
        /// <param name="cell">la cellule sur laquelle l'algorithme a travaillé</param>
        /// <param name="val">valeur à placer dans la case ou candidat à éliminer</param>
        public SolutionCell(DataCell cell, byte val)
            : this(cell, val, DataCell.ENUM_Marker.NONE)
        { }


        /// <summary>
        /// Constructeur pour une action de l'algo sur une cellule associé à un marqueur particulier.
        /// </summary>
        /// <param name="cell">la cellule sur laquelle l'algorithme a travaillé</param>
        /// <param name="val">valeur à placer dans la case ou candidat à éliminer</param>
        /// <param name="marker">un marqueur pour que la couleur apparaisse dans la grille en mode debug</param>
        public SolutionCell(DataCell cell, byte val, DataCell.ENUM_Marker marker)
        {
            this.cell = cell;  //pointeur sur la cellule
            userValue = 0;  //pas de valeur forcée à poser par l'algo
            // The hypothesis state is captured now, so that replaying the step later restores the
            // state the cell had when the step was recorded.
            cellState = cell.HypState;

            switch (marker)
            {
                case DataCell.ENUM_Marker.SET:
                    userValue = val;  //valeur à placer dans cette cellule
                    break;
                case DataCell.ENUM_Marker.REMOVE:
                    removeCandList = new List<byte>();
                    removeCandList.Add(val);  //liste de candidats à éliminer dans cette cellule (et nulle part ailleurs)
                    break;
                case DataCell.ENUM_Marker.ALGO:
                    algoCandList = new List<byte>();
                    algoCandList.Add(val);   //liste de candidats intéressants pour cet algo
                    break;
            }

            this.marker = marker;
        }


        /// <summary>
        /// Constructeur pour une action de l'algo sur une cellule par une liste 
        /// de candidats associé à un marqueur particuliers.
        /// </summary>
        /// <remarks>
        /// Le paramètre DataCell.ENUM_Marker.SET/SET_AND_ALGO n'est pas pris en compte ici.
        /// </remarks>
        /// <param name="cell">la cellule sur laquelle l'algorithme a travaillé</param>
        /// <param name="candList">liste de valeurs
        /// <list type="bullet">
        /// <item>à placer dans la case ou candidat à éliminer</item>
        /// <item>intéressants pour la résolution d'un algo</item>
        /// </list>
        /// </param>
        /// <param name="marker">un marqueur pour que la couleur apparaisse dans la grille en mode debug</param>
        public SolutionCell(DataCell cell, List<byte> candList, DataCell.ENUM_Marker marker)
        {
            this.cell = cell;  //pointeur sur la cellule
            userValue = 0;  //pas de valeur forcée à poser par l'algo
            cellState = cell.HypState;

            //affectation de la liste de candidats à éliminer ou intéressants pour un algo
            if (marker == DataCell.ENUM_Marker.REMOVE)
            {
                removeCandList = candList;
            }
            else if (marker == DataCell.ENUM_Marker.ALGO)
            {
                algoCandList = candList;
            }
            this.marker = marker;
        }


        /// <summary>
        /// Constructeur pour une action de l'algo sur une cellule associé à un marqueur
        /// REMOVE_AND_ALGO.
        /// </summary>
        /// <param name="cell">la cellule sur laquelle l'algorithme a travaillé</param>
        /// <param name="removeCandList">liste de valeurs à éliminer dans la case</param>
        /// <param name="algoCandList">liste de candidats intéressants pour un algo</param>
        public SolutionCell(DataCell cell,
                            List<byte> removeCandList, List<byte> algoCandList)
        {
            this.cell = cell;  //pointeur sur la cellule
            userValue = 0;  //pas de valeur forcée à poser par l'algo
            cellState = cell.HypState;
            this.removeCandList = removeCandList;
            this.algoCandList = algoCandList;

            this.marker = DataCell.ENUM_Marker.REMOVE_AND_ALGO;
        }


        /// <summary>
        /// Constructeur pour une action de l'algo sur une cellule associé à un marqueur
        /// SET_AND_ALGO.
        /// </summary>
        /// <param name="cell">la cellule sur laquelle l'algorithme a travaillé</param>
        /// <param name="val">valeur pour la case</param>
        /// <param name="algoCandList">liste de candidats intéressants pour un algo</param>
        public SolutionCell(DataCell cell, byte val, List<byte> algoCandList)
        {
            this.cell = cell;  //pointeur sur la cellule
            userValue = val;
            this.algoCandList = algoCandList;

            marker = DataCell.ENUM_Marker.SET_AND_ALGO;
            cellState = cell.HypState;
        }


        /// <summary>
        /// Enregistre l'état d'une étape donnée pour une action de solution dans la grille.
        /// </summary>
        public void RegisterStepSolutionInCells()
        {
            //enregistrement de l'état de la cellule
            cell.HypState = cellState;

            //enregistrement des différentes valeurs dans les cellules
            switch (marker)
            {
                case DataCell.ENUM_Marker.SET:
                    cell.UserStepValue = userValue;
                    break;

                case DataCell.ENUM_Marker.REMOVE:
                    cell.AddRemoveStepValues(removeCandList);
                    break;

                case DataCell.ENUM_Marker.ALGO:
                    cell.AddAlgoStepValues(algoCandList);
                    break;

                case DataCell.ENUM_Marker.REMOVE_AND_ALGO:
                    cell.AddRemoveStepValues(removeCandList);
                    cell.AddAlgoStepValues(algoCandList);
                    break;

                case DataCell.ENUM_Marker.SET_AND_ALGO:
                    cell.UserStepValue = userValue;
                    cell.AddAlgoStepValues(algoCandList);
                    break;
            }

            //enregistrement d'un éventuel marqueur graphique d'actions sur les cellules
            if (cell.Marker == DataCell.ENUM_Marker.NONE)
            {
                cell.Marker = marker;
            }
            else if (cell.Marker == DataCell.ENUM_Marker.REMOVE && marker == DataCell.ENUM_Marker.ALGO
                     || cell.Marker == DataCell.ENUM_Marker.ALGO && marker == DataCell.ENUM_Marker.REMOVE)
            {
                cell.Marker = DataCell.ENUM_Marker.REMOVE_AND_ALGO;
            }
            else if (cell.Marker == DataCell.ENUM_Marker.SET && marker == DataCell.ENUM_Marker.ALGO
                     || cell.Marker == DataCell.ENUM_Marker.ALGO && marker == DataCell.ENUM_Marker.SET)
            {
                cell.Marker = DataCell.ENUM_Marker.SET_AND_ALGO;
            }
        }


        /// <summary>
        /// Enregistre une étape donnée sous forme de hint dans les cellules de la grille.
        /// </summary>
        /// <remarks>
        /// Spécifique des hints.
        /// </remarks>
        public void RegisterHintInCells()
        {
            //enregistrement de l'état de la cellule
            cell.HypState = cellState;

            //enregistrement des valeurs d'un marqueur graphique d'action sur les cellules
            if (marker == DataCell.ENUM_Marker.SET)
            {
                cell.UserStepValue = userValue;
                cell.Marker = DataCell.ENUM_Marker.SET;
            }
            else if (marker == DataCell.ENUM_Marker.ALGO || marker == DataCell.ENUM_Marker.REMOVE_AND_ALGO
                     || marker == DataCell.ENUM_Marker.SET_AND_ALGO)
            {
                cell.Marker = DataCell.ENUM_Marker.ALGO;
                cell.AddAlgoStepValues(algoCandList);
            }
            else
            {
                cell.Marker = DataCell.ENUM_Marker.NONE;
            }
        }

        /// <summary>
        /// Propriété fournissant la cellule sur laquelle a travaillé l'algo.
        /// </summary>
        public DataCell Cell
        {
            get
            {
                return cell;
            }
        }

        /// <summary>
        /// Propriété fournissant la valeur posée par l'algo dans la suite.
        /// </summary>
        public byte UserStepValue
        {
            get
            {
                return userValue;
            }
        }


        /// <summary>
        /// Propriété fournissant les valeurs à éliminer dans la cellule le long de la suite.
        /// </summary>
        public List<byte> RemoveStepValues
        {
            get
            {
                return removeCandList;
            }
        }


        /// <summary>
        /// Propriété fournissant le marqueur spécifique de cette cellule.
        /// </summary>
        public DataCell.ENUM_Marker Marker
        {
            get
            {
                return marker;
            }
        }

    }  //fin de la classe SolutionCell

}  //fin du namespace Resolution
