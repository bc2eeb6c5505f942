using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Data;
using Resolution;

namespace Algo
{
    // Cette classe regroupe l'ensemble des algorithmes de résolution avancés d'un point de vue logique.
    // Chaque algorithme est conçu pour rendre le déroulement de la résolution humainement accessible (compréhensible).
    public class Advanced
    {

        public const int N = 3;
        public const int N2 = N * N;  // 9

        // Référence vers le Solveur servant de contexte d'exécution pour les algorithmes
        private Resolution.Solver2D solver;


        // ----- Données et résultats utilisés par cette classe pour ses traitements -----

        // Grille principale
        private Data.DataGrid2D dataGrid;
        // Solution
        private Resolution.Solution solution;


        public Advanced(Resolution.Solver2D solver)
        {
            this.solver = solver;
        }


        // Recupère les valeurs des paramètres ci-dessous
        public void Initialize(Data.DataGrid2D dataGrid,
            Resolution.Solution solution) {
            // -- Entrées/Sorties -- 
            this.dataGrid = dataGrid;
            this.solution = solution;
        }






        // Algorithme de résolution X-Wing
        public bool X_Wing(ref int nbRemainingCand)
        {
            bool success = false;

            // Application sur chaque ligne une à une
            for (int nRow1 = 0; nRow1 < N2 && !success; nRow1++)
            {
                for (int nRow2 = 0; nRow2 < N2 && !success; nRow2++)
                {
                    if (nRow1 < nRow2)
                        success = ProcessXWing(dataGrid.GetRowDataCandCells(nRow1), dataGrid.GetRowDataCandCells(nRow2), ref nbRemainingCand);
                }
            }

            // Application sur chaque colonne une à une
            if (!success)
            {
                for (int nCol1 = 0; nCol1 < N2 && !success; nCol1++)
                {
                    for (int nCol2 = 0; nCol2 < N2 && !success; nCol2++)
                    {
                        if (nCol1 < nCol2)
                            success = ProcessXWing(dataGrid.GetColDataCandCells(nCol1), dataGrid.GetColDataCandCells(nCol2), ref nbRemainingCand);
                    }
                }
            }

            // Application sur chaque bloc une à un
            if (!success)
            {
                for (int nBlock1 = 0; nBlock1 < N2 && !success; nBlock1++)
                {
                    for (int nBlock2 = 0; nBlock2 < N2 && !success; nBlock2++)
                    {
                        if (nBlock1 < nBlock2)
                            success = ProcessXWing(dataGrid.GetBlockDataCandCells(nBlock1), dataGrid.GetBlockDataCandCells(nBlock2), ref nbRemainingCand);
                    }
                }
            }

            return success;
        }



        // Effectue le traitement de l'algorithme X-Wing
        private bool ProcessXWing(List<DataCell> groupCells_1, List<DataCell> groupCells_2, ref int nbRemainingCand)
        {
            bool success = false;

            // Valeur qui compose le X-Wing
            byte value = 0;
            // Cellules qui sont en X-Wing
            List<DataCell> XWingCandidates_1 = new List<DataCell>();
            List<DataCell> XWingCandidates_2 = new List<DataCell>();
            // Ensembles de ligne, colonne et block de chaque côté du X-Wing
            List<int> rows = new List<int>();
            List<int> cols = new List<int>();
            List<int> blocks = new List<int>();

            // Liste des cellules impactés par le traitement du X-Wing
            List<DataCell> removedCells = new List<DataCell>();

            // Teste chaque candidat valeur à valeur
            for (byte cand = 1; cand <= N2 && !success; cand++)
            {
                // The lists are reused for every value and must be emptied first, otherwise cells
                // found for an earlier value would join the pattern of the current one.
                XWingCandidates_1.Clear();
                XWingCandidates_2.Clear();
                rows.Clear();
                cols.Clear();
                blocks.Clear();

                // Recherche tous les première candidats
                foreach (DataCell cell in groupCells_1)
                {
                    if (cell.Candidates.Contains(cand))
                        XWingCandidates_1.Add(cell);
                }

                // S'il n'y en a que 2, on lance la recherche des second candidats
                if (XWingCandidates_1.Count == 2)
                {
                    // Recherche tous les second candidats
                    foreach (DataCell cell in groupCells_2)
                    {
                        if (cell.Candidates.Contains(cand))
                            XWingCandidates_2.Add(cell);
                    }

                    // S'il n'y en a que 2 aussi, on effectue la recherche des lignes, colonnes et blocks
                    if (XWingCandidates_2.Count == 2)
                    {
                        // The 2×2 pairing gives four comparisons; "Contains" keeps each shared
                        // index once. Example: cells in row 0 at columns 2 and 6 and cells in row
                        // 4 at columns 2 and 6 yield cols = {2, 6}, and the value can be removed
                        // elsewhere in columns 2 and 6.
                        foreach (DataCell cell1 in XWingCandidates_1)
                        {
                            foreach (DataCell cell2 in XWingCandidates_2)
                            {
                                if (cell1.Row == cell2.Row && !rows.Contains(cell1.Row))
                                    rows.Add(cell1.Row);
                                if (cell1.Col == cell2.Col && !cols.Contains(cell1.Col))
                                    cols.Add(cell1.Col);
                                if (cell1.Block == cell2.Block && !blocks.Contains(cell1.Block))
                                    blocks.Add(cell1.Block);
                            }
                        }
                    }
                }

                // Recherche les candidats "à jour"
                // La première ligne contient les deux premiers candidats
                if (rows.Count == 2)
                {
                    foreach (int r in rows)
                    {
                        List<DataCell> groupCells = dataGrid.GetRowDataCandCells(r);
                        foreach (DataCell c in groupCells)
                        {
                            // The four pattern cells keep the value; only the other cells of the
                            // two shared groups lose it.
                            if (!XWingCandidates_1.Contains(c) && !XWingCandidates_2.Contains(c))
                            {
                                if (c.RemoveCandidate(cand))
                                    removedCells.Add(c);
                            }
                        }
                    }

                    // Success is measured on the whole grid's candidate total rather than on
                    // removedCells, so it also reflects the ref count passed in by the caller; the
                    // ref parameter is updated even when nothing is removed.
                    int oldNbRemainingCand = nbRemainingCand;
                    nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                    success = (nbRemainingCand < oldNbRemainingCand);
                }
                // La première colonne contient les deux premiers candidats
                else if (cols.Count == 2)
                {
                    foreach (int c in cols)
                    {
                        List<DataCell> groupCells = dataGrid.GetColDataCandCells(c);
                        foreach (DataCell cl in groupCells)
                        {
                            if (!XWingCandidates_1.Contains(cl) && !XWingCandidates_2.Contains(cl))
                            {
                                if (cl.RemoveCandidate(cand))
                                    removedCells.Add(cl);
                            }
                        }
                    }

                    int oldNbRemainingCand = nbRemainingCand;
                    nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                    success = (nbRemainingCand < oldNbRemainingCand);
                }
                // Le premier block contient les deux premiers candidats
                else if (blocks.Count == 2)
                {
                    foreach (int b in blocks)
                    {
                        List<DataCell> groupCells = dataGrid.GetBlockDataCandCells(b);
                        foreach (DataCell cell in groupCells)
                        {
                            if (!XWingCandidates_1.Contains(cell) && !XWingCandidates_2.Contains(cell))
                            {
                                if (cell.RemoveCandidate(cand))
                                    removedCells.Add(cell);
                            }
                        }
                    }

                    int oldNbRemainingCand = nbRemainingCand;
                    nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                    success = (nbRemainingCand < oldNbRemainingCand);
                }

                // Assigned on every iteration, including unsuccessful ones; since the loop exits
                // right after a successful value, "value" holds the eliminated value whenever
                // success is true.
                value = cand;
            }


            // ----- Début : Historisation de la solution -----
            if (success && solver.SolvingMode != Resolution.Solver2D.ENUM_SolvingMode.TEST_TAE)
            {
                // Cells are shown as 1-based "L<row>C<col>" from RealRow/RealCol, joined by '-'.
                StringBuilder sbExpl = new StringBuilder(String.Format("X-Wing [{0}] trouvé dans les cellules : ", value));

                // Prise en compte des cellules principales du X-Wing
                foreach (DataCell c in XWingCandidates_1)
                    sbExpl.AppendFormat("L{0}C{1}-", c.RealRow + 1, c.RealCol + 1);
                foreach (DataCell c in XWingCandidates_2)
                    sbExpl.AppendFormat("L{0}C{1}-", c.RealRow + 1, c.RealCol + 1);
                // Drops the trailing '-' left by the last AppendFormat; there are always four
                // cells here, so the builder never ends on the prefix text.
                sbExpl.Remove(sbExpl.Length - 1, 1);

                // Prise en compte de toutes les cellules qui viennent d'être mises à jour
                List<SolutionCell> lstSolCell = new List<SolutionCell>();
                foreach (DataCell c in removedCells)
                {
                    SolutionCell sCell = new SolutionCell(c, value, DataCell.ENUM_Marker.SOLUTIONSTEP_ALGO3);
                    lstSolCell.Add(sCell);
                }
                // Prise en compte des cellules concernées
                List<DataCell> affectedCells = new List<DataCell>(XWingCandidates_1);
                affectedCells.AddRange(XWingCandidates_2);
                foreach (DataCell c in affectedCells)
                {
                    SolutionCell sCell = new SolutionCell(c, value, DataCell.ENUM_Marker.SOLUTIONSTEP_ALGO2);
                    lstSolCell.Add(sCell);
                }

                solution.AddStep(sbExpl.ToString(), lstSolCell, Algorithm.ENUM_Algos.X_WING);
            }
            // ----- Fin : Historisation de la solution -----


            return success;
        }










        // Algorithme de résolution XY-Wing
        public bool XY_Wing(ref int nbRemainingCand)
        {
            bool success = false;

            // 81 cells (N2 × N2); an index i maps to row i / 9 and column i % 9, e.g. 40 → (4, 4).
            int nbMinCell = N2 * N2;

            // 3 boucles imbriquées afin de rechercher un triplet de macro-cellules
            for (int nMacroCell1 = 0; nMacroCell1 < nbMinCell && !success; nMacroCell1++)
            {
                for (int nMacroCell2 = 0; nMacroCell2 < nbMinCell && !success; nMacroCell2++)
                {
                    for (int nMacroCell3 = 0; nMacroCell3 < nbMinCell && !success; nMacroCell3++)
                    {
                        // Strict ordering visits each unordered triple once (C(81,3) = 85 320
                        // triples) out of the 81³ iterations; the roles inside a triple are tried
                        // in ProcessXYWing.
                        if (nMacroCell1 < nMacroCell2 && nMacroCell2 < nMacroCell3)
                            success = ProcessXYWing(dataGrid.GetDataCell(nMacroCell1 / N2, nMacroCell1 % N2), dataGrid.GetDataCell(nMacroCell2 / N2, nMacroCell2 % N2), dataGrid.GetDataCell(nMacroCell3 / N2, nMacroCell3 % N2), ref nbRemainingCand);
                    }
                }
            }

            return success;
        }



        // Effectue le traitement de l'algorithme XY-Wing
        private bool ProcessXYWing(DataCell cell_1, DataCell cell_2, DataCell cell_3, ref int nbRemainingCand)
        {
            bool success = false;
            bool XYTrouve = false;

            // S'il y a 3 cellules à 2 candidats
            if (cell_1.GetCandidatesNb() == 2 && cell_2.GetCandidatesNb() == 2 && cell_3.GetCandidatesNb() == 2)
            {
                // On récupère l'ensemble DISTINCT de leurs 3 candidats (leur union en quelque sorte)
                List<byte> candidates = new List<byte>();
                // Builds the distinct union; a list with Contains keeps insertion order, and at
                // most three values matter here.
                candidates.AddRange(cell_1.Candidates);
                foreach (byte cand in cell_2.Candidates)
                {
                    // On vérifie bien que ce candidat n'est pas déjà présent dans la liste
                    if (!candidates.Contains(cand))
                        candidates.Add(cand);
                }
                foreach (byte cand in cell_3.Candidates)
                {
                    // On vérifie bien que ce candidat n'est pas déjà présent dans la liste
                    if (!candidates.Contains(cand))
                        candidates.Add(cand);
                }

                // S'il y a bien 3 candidats chacun appartenant à une cellule différente, cela signifie que l'XY-WIng est
                // composé des 3 cellules et qu'il n'apparaît pas deux fois avec les mêmes candidats (AB, AC, BC)
                if (candidates.Count == 3)
                {
                    // A union of three values over three bivalue cells still allows two identical
                    // cells (AB, AB, AC), which the check below does not reject because no value
                    // is in all three; only the "all three share one value" case is excluded.
                    XYTrouve = true;
                    // Cependant, il faut s'assurer qu'aucun candidat n'appartient aux trois cellules en même temps (on utilise la variable booléenne pour signaler que ce n'est plus le cas)
                    foreach (byte cand in candidates)
                    {
                        if (cell_1.Candidates.Contains(cand) && cell_2.Candidates.Contains(cand) && cell_3.Candidates.Contains(cand))
                            XYTrouve = false;
                    }
                }

                // S'il n'y a pas de candidat doublon et que chacun des candidats correspond à une cellule
                // on identifie tous les candidats "à jour" candidats à rentrer dans le Z
                if (XYTrouve)
                {
                    // On traite la première cellule (de la liste) comme zone d'intersection ("ZY" du XY-WING)
                    // on regarde si les 2 autres peuvent former un XZ et un YZ
                    success = RemoveZCandidates(cell_1, cell_2, cell_3, ref nbRemainingCand);

                    // On refait la même chose avec la deuxième
                    if (!success)
                        success = RemoveZCandidates(cell_2, cell_1, cell_3, ref nbRemainingCand);

                    // Puis la troisième
                    if (!success)
                        success = RemoveZCandidates(cell_3, cell_1, cell_2, ref nbRemainingCand);
                }
            }

            return success;
        }




        // Fonction utilisée pour savoir si un triplet est une solution to a XY-Wing (renvoie TRUE si c'est le cas)
        private bool RemoveZCandidates(DataCell XYCell, DataCell XZCell, DataCell YZCell, ref int nbRemainingCand)
        {
            bool success = false;

            // Stays 0 if XZ and YZ share no candidate or the pivot does not see both;
            // RemoveCandidate(0) is then called only in the second case.
            byte theCand = 0;
            List<DataCell> removedCells = new List<DataCell>();

            // Vérifie les 3 cellules sont bien diposées en XY-Wing
            // Si les cellules XY et XZ ne se "voient" pas (pas sur une ligne, dans une colonne ou dans un block)
            // alors il n'y a clairement pas de XY-Wing possiblement détectable
            if (XYCell.Row == XZCell.Row || XYCell.Col == XZCell.Col || XYCell.Block == XZCell.Block)
            {
                if (XYCell.Row == YZCell.Row || XYCell.Col == YZCell.Col || XYCell.Block == YZCell.Block)
                {
                    // Recherche et récupère le candidat commun des cellules XZ et YZ
                    foreach (byte cand1 in XZCell.Candidates)
                    {
                        if (YZCell.Candidates.Contains(cand1))
                        {
                            theCand = cand1;
                            // With the AB / AC / BC shape checked by the caller, XZ and YZ have
                            // exactly one common value, so the first match is the only one.
                            break;
                        }
                    }

                    // Met à jour toutes les cellules de façon à ce que :
                    // Soit sur une ligne avec la cellule XZ et YZ,
                    // Soit sur une colonne avec la cellule XZ et YZ,
                    // Soit sur un block avec la cellule XZ et YZ,
                    // On ne fait pas entrer le caandidat commun trouvé dans l'instruction précédente
                    // On suppose que l'algorithme XY-Wing ne marche correctement que si on imagine une logique similaire à une table des vérités (si tel est le cas, alors on peut en tirer des conclusions)
                    // Les cases XZ et YZ convergent encore et toujours jusqu'à la case XY, la zone d'intersection.
                    for (int nCell1 = 0; nCell1 < N2; nCell1++)
                    {
                        for (int nCell2 = 0; nCell2 < N2; nCell2++)
                        {
                            // La case courante est toujours différente de la case XZ et de la case YZ
                            DataCell cCell = dataGrid.GetDataCell(nCell1, nCell2);
                            // The pivot cell itself is not excluded here; it does not hold the
                            // common value in a valid AB / AC / BC triple, so removing it from
                            // there changes nothing.
                            if (cCell != XZCell && cCell != YZCell)
                            {
                                // La case courante est identique à la case XZ ou YZ lorsqu'on pointe sur la même ligne, ou la même colonne ou le même block que cette case
                                if (cCell.Row == XZCell.Row || cCell.Col == XZCell.Col || cCell.Block == XZCell.Block)
                                {
                                    // La même discussion est à suivre avec la case YZ
                                    if (cCell.Row == YZCell.Row || cCell.Col == YZCell.Col || cCell.Block == YZCell.Block)
                                    {
                                        if (cCell.RemoveCandidate(theCand))
                                            removedCells.Add(cCell);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // This runs even when the pivot does not see both wings, so the ref count is refreshed
            // in every call; success again depends on the grid total falling.
            int oldNbRemainingCand = nbRemainingCand;
            nbRemainingCand = dataGrid.GetCandidatesTotalNb();
            success = (nbRemainingCand < oldNbRemainingCand);



            // ----- Début : Historisation de la solution -----
            if (success && solver.SolvingMode != Resolution.Solver2D.ENUM_SolvingMode.TEST_TAE)
            {
                StringBuilder sbExpl = new StringBuilder(String.Format("XY-Wing [{0}] trouvé dans les cellules : ", theCand));

                // Prise en compte des cellules principales du XY-Wing
                sbExpl.AppendFormat("XY(L{0}C{1})-", XYCell.RealRow + 1, XYCell.RealCol + 1);
                sbExpl.AppendFormat("XZ(L{0}C{1})-", XZCell.RealRow + 1, XZCell.RealCol + 1);
                sbExpl.AppendFormat("YZ(L{0}C{1})-", YZCell.RealRow + 1, YZCell.RealCol + 1);
                sbExpl.Remove(sbExpl.Length - 1, 1);

                // Prise en compte de toutes les cellules qui viennent d'être mises à jour
                List<SolutionCell> lstSolCell = new List<SolutionCell>();
                foreach (DataCell c in removedCells)
                {
                    SolutionCell sCell = new SolutionCell(c, theCand, DataCell.ENUM_Marker.SOLUTIONSTEP_ALGO3);
                    lstSolCell.Add(sCell);
                }
                // Prise en compte des cellules concernées
                List<DataCell> affectedCells = new List<DataCell>();
                affectedCells.Add(XYCell);
                affectedCells.Add(XZCell);
                affectedCells.Add(YZCell);
                foreach (DataCell c in affectedCells)
                {
                    // Pivot and wings are recorded with a copy of their current candidate list,
                    // unlike X-Wing and Swordfish, which record only the eliminated value.
                    SolutionCell sCell = new SolutionCell(c, new List<byte>(c.Candidates), DataCell.ENUM_Marker.SOLUTIONSTEP_ALGO2);
                    lstSolCell.Add(sCell);
                }

                solution.AddStep(sbExpl.ToString(), lstSolCell, Algorithm.ENUM_Algos.XY_WING);
            }
            // ----- Fin : Historisation de la solution -----


            return success;
        }









        // Algorithme de résolution Swordfish
        public bool Swordfish(ref int nbRemainingCand)
        {
            bool success = false;

            // Application sur chaque ligne une à une
            for (int nRow1 = 0; nRow1 < N2 && !success; nRow1++)
            {
                for (int nRow2 = 0; nRow2 < N2 && !success; nRow2++)
                {
                    for (int nRow3 = 0; nRow3 < N2 && !success; nRow3++)
                    {
                        if (nRow1 < nRow2 && nRow2 < nRow3)
                            success = ProcessSwordfish(dataGrid.GetRowDataCandCells(nRow1), dataGrid.GetRowDataCandCells(nRow2), dataGrid.GetRowDataCandCells(nRow3), ref nbRemainingCand);
                    }
                }
            }

            // Application sur chaque colonne une à une
            if (!success)
            {
                for (int nCol1 = 0; nCol1 < N2 && !success; nCol1++)
                {
                    for (int nCol2 = 0; nCol2 < N2 && !success; nCol2++)
                    {
                        for (int nCol3 = 0; nCol3 < N2 && !success; nCol3++)
                        {
                            if (nCol1 < nCol2 && nCol2 < nCol3)
                                success = ProcessSwordfish(dataGrid.GetColDataCandCells(nCol1), dataGrid.GetColDataCandCells(nCol2), dataGrid.GetColDataCandCells(nCol3), ref nbRemainingCand);
                        }
                    }
                }
            }

            return success;
        }



        // Effectue le traitement de l'algorithme Swordfish
        private bool ProcessSwordfish(List<DataCell> groupCells_1, List<DataCell> groupCells_2, List<DataCell> groupCells_3, ref int nbRemainingCand)
        {
            bool success = false;

            // Valeur qui compose le Swordfish
            byte value = 0;
            // Cellules qui sont en Swordfish
            List<DataCell> swordfishCandidates_1 = new List<DataCell>();
            List<DataCell> swordfishCandidates_2 = new List<DataCell>();
            List<DataCell> swordfishCandidates_3 = new List<DataCell>();
            // Ensembles de ligne et colonne du Swordfish
            List<int> rows = new List<int>();
            List<int> cols = new List<int>();

            // Liste des cellules impactés par le traitement du Swordfish
            List<DataCell> removedCells = new List<DataCell>();

            // Teste chaque candidat valeur à valeur
            for (byte cand = 1; cand <= N2 && !success; cand++)
            {
                swordfishCandidates_1.Clear();
                swordfishCandidates_2.Clear();
                swordfishCandidates_3.Clear();
                rows.Clear();
                cols.Clear();

                // Recherche tous les première candidats
                foreach (DataCell cell in groupCells_1)
                {
                    if (cell.Candidates.Contains(cand))
                        swordfishCandidates_1.Add(cell);
                }

                // S'il y en a 2 ou 3, on lance la recherche des second candidats
                if (swordfishCandidates_1.Count >= 2 && swordfishCandidates_1.Count <= 3)
                {
                    // Recherche tous les second candidats
                    foreach (DataCell cell in groupCells_2)
                    {
                        if (cell.Candidates.Contains(cand))
                            swordfishCandidates_2.Add(cell);
                    }

                    // S'il y en a 2 ou 3 aussi, on lance la recherche des troisième candidats
                    if (swordfishCandidates_2.Count >= 2 && swordfishCandidates_2.Count <= 3)
                    {
                        foreach (DataCell cell in groupCells_3)
                        {
                            if (cell.Candidates.Contains(cand))
                                swordfishCandidates_3.Add(cell);
                        }

                        // S'il y en a 2 ou 3 aussi, on peut continuer le traitement
                        if (swordfishCandidates_3.Count >= 2 && swordfishCandidates_3.Count <= 3)
                        {
                            // Every triple (one cell per group) is compared pairwise; an index is
                            // recorded when any two of the three cells share it. Example: columns
                            // {1,5} in group 1, {5,8} in group 2 and {1,8} in group 3 give cols =
                            // {1, 5, 8}.
                            foreach (DataCell cell1 in swordfishCandidates_1)
                            {
                                foreach (DataCell cell2 in swordfishCandidates_2)
                                {
                                    foreach (DataCell cell3 in swordfishCandidates_3)
                                    {
                                        if (cell1.Row == cell2.Row && !rows.Contains(cell1.Row))
                                            rows.Add(cell1.Row);
                                        if (cell1.Row == cell3.Row && !rows.Contains(cell1.Row))
                                            rows.Add(cell1.Row);
                                        if (cell2.Row == cell3.Row && !rows.Contains(cell2.Row))
                                            rows.Add(cell2.Row);
                                        if (cell1.Col == cell2.Col && !cols.Contains(cell1.Col))
                                            cols.Add(cell1.Col);
                                        if (cell1.Col == cell3.Col && !cols.Contains(cell1.Col))
                                            cols.Add(cell1.Col);
                                        if (cell2.Col == cell3.Col && !cols.Contains(cell2.Col))
                                            cols.Add(cell2.Col);
                                    }
                                }
                            }
                        }
                    }
                }

                // Recherche les candidats "à jour"
                bool allcandsInSwordfishCandidates = true;
                List<DataCell> swordfishCandidates = new List<DataCell>();
                swordfishCandidates.AddRange(swordfishCandidates_1);
                swordfishCandidates.AddRange(swordfishCandidates_2);
                swordfishCandidates.AddRange(swordfishCandidates_3);


                // Teste si absolument TOUS les candidats du signal trouvé sont bien orientés sur quelque chose de semblable
                if (rows.Count == 3)
                {
                    foreach (DataCell c in swordfishCandidates)
                    {
                        if (!rows.Contains(c.Row))
                            allcandsInSwordfishCandidates = false;
                    }
                }
                else if (cols.Count == 3)
                {
                    foreach (DataCell c in swordfishCandidates)
                    {
                        if (!cols.Contains(c.Col))
                            allcandsInSwordfishCandidates = false;
                    }
                }
                else
                    allcandsInSwordfishCandidates = false;



                // Les candidats restants sur les lignes ou les colonnes sont :
                if (allcandsInSwordfishCandidates)
                {
                    // Ligne : Les trois premiers candidats
                    if (rows.Count == 3)
                    {
                        foreach (int r in rows)
                        {
                            List<DataCell> groupCells = dataGrid.GetRowDataCandCells(r);
                            foreach (DataCell c in groupCells)
                            {
                                // Cells of the pattern keep the value; every other cell of the
                                // three lines loses it.
                                if (!swordfishCandidates_1.Contains(c) && !swordfishCandidates_2.Contains(c) && !swordfishCandidates_3.Contains(c))
                                {
                                    if (c.RemoveCandidate(cand))
                                        removedCells.Add(c);
                                }
                            }
                        }

                        int oldNbRemainingCand = nbRemainingCand;
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        success = (nbRemainingCand < oldNbRemainingCand);
                    }
                    // Colonnes : Les trois premiers candidats
                    else if (cols.Count == 3)
                    {
                        foreach (int c in cols)
                        {
                            List<DataCell> groupCells = dataGrid.GetColDataCandCells(c);
                            foreach (DataCell cl in groupCells)
                            {
                                if (!swordfishCandidates_1.Contains(cl) && !swordfishCandidates_2.Contains(cl) && !swordfishCandidates_3.Contains(cl))
                                {
                                    if (cl.RemoveCandidate(cand))
                                        removedCells.Add(cl);
                                }
                            }
                        }

                        int oldNbRemainingCand = nbRemainingCand;
                        nbRemainingCand = dataGrid.GetCandidatesTotalNb();
                        success = (nbRemainingCand < oldNbRemainingCand);
                    }
                }

                // As in X-Wing, the loop ends right after the first successful value, so "value"
                // and the three lists describe the recorded step.
                value = cand;
            }


            // ----- Début : Historisation de la solution -----
            if (success && solver.SolvingMode != Resolution.Solver2D.ENUM_SolvingMode.TEST_TAE)
            {
                StringBuilder sbExpl = new StringBuilder(String.Format("Swordfish [{0}] trouvé dans les cellules : ", value));

                // Prise en compte des cellules principales du Swordfish
                foreach (DataCell c in swordfishCandidates_1)
                    sbExpl.AppendFormat("L{0}C{1}-", c.RealRow + 1, c.RealCol + 1);
                foreach (DataCell c in swordfishCandidates_2)
                    sbExpl.AppendFormat("L{0}C{1}-", c.RealRow + 1, c.RealCol + 1);
                foreach (DataCell c in swordfishCandidates_3)
                    sbExpl.AppendFormat("L{0}C{1}-", c.RealRow + 1, c.RealCol + 1);
                // Removes the final '-' separator; at least six cells are listed whenever success
                // is true.
                sbExpl.Remove(sbExpl.Length - 1, 1);

                // Prise en compte de toutes les cellules qui viennent d'être mises à jour
                List<SolutionCell> lstSolCell = new List<SolutionCell>();
                foreach (DataCell c in removedCells)
                {
                    SolutionCell sCell = new SolutionCell(c, value, DataCell.ENUM_Marker.SOLUTIONSTEP_ALGO3);
                    lstSolCell.Add(sCell);
                }
                // Prise en compte des cellules concernées
                List<DataCell> affectedCells = new List<DataCell>(swordfishCandidates_1);
                affectedCells.AddRange(swordfishCandidates_2);
                affectedCells.AddRange(swordfishCandidates_3);
                foreach (DataCell c in affectedCells)
                {
                    SolutionCell sCell = new SolutionCell(c, value, DataCell.ENUM_Marker.SOLUTIONSTEP_ALGO2);
                    lstSolCell.Add(sCell);
                }

                solution.AddStep(sbExpl.ToString(), lstSolCell, Algorithm.ENUM_Algos.SWORDFISH);
            }
            // ----- Fin : Historisation de la solution -----


            return success;
        }


    }
}
