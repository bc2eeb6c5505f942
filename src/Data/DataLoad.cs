using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Utils;

namespace Data
{
    /// <summary>
    /// Classe chargée du chargement des données depuis un fichier.
    /// </summary>
    public class DataLoad
    {
        /// <summary>
        /// N and N2 are declared here but never read; the limits below come from the grid itself.
        /// </summary>
        private const int N = 3;
        private const int N2 = 9;

        /// <summary>
        /// Stream associé au fichier de la grille à charger, pour lecture.
        /// </summary>
        private StreamReader iGridStream;

        /// <summary>
        /// Stream associé au fichier de la partie à charger, pour lecture.
        /// </summary>
        private FileStream iGameStream;

        /// <summary>
        /// Charge les données d'une grille depuis un fichier texte.
        /// </summary>
        /// <param name="filename">nom complet du fichier contenant les données à charger</param>
        /// <param name="data">grille à remplir avec les données du fichier</param>
        public void LoadGrid(string filename, AbstractDataGrid data)
        {
            //ouverture du fichier en lecture
            iGridStream = new StreamReader(filename);

            string line = null;             // nouvelle ligne lue dans le fichier
            byte cellValue = 0;             // valeur de la case en cours de lecture
            // iCell keeps counting across lines, so it is the flat index of the cell in the whole
            // grid. For example, with 9 columns the first character of the third line is cell 18.
            int iCell = 0;                  // indice de la case en cours de lecture
            int iLine = 0;                  // indice de la ligne en cours de lecture
            do
            {
                line = iGridStream.ReadLine();
                int iChar = 0;              // indice du caractère de la ligne en cours de lecture

                // A null line means end of file. It still runs through the loop body once, and the
                // while condition then ends the loop.
                if (line != null && !line.Contains("SLICE"))
                {
                    string errorMsg;
                    // The stream is closed before each throw because the exception leaves this
                    // method without reaching the close at the end.
                    if (iLine >= data.GetNbRows())
                    {
                        errorMsg = "Fichier grille invalide."
                                    + "\nNombre de lignes supérieur à " + data.GetNbRows();
                        iGridStream.Close();
                        throw new CustomException(errorMsg);
                    }

                    foreach (char c in line)
                    {
                        if (iChar >= data.GetNbCols())
                        {
                            errorMsg = "Fichier grille invalide."
                                        + "\nNombre de cases supérieur à " + data.GetNbCols()
                                        + " sur la ligne " + (iLine + 1);
                            iGridStream.Close();
                            throw new CustomException(errorMsg);
                        }
                        // This check guards the flat index iCell, separately from the per-line
                        // column check above.
                        if (iCell >= data.GetNbCells())
                        {
                            errorMsg = "Fichier grille invalide."
                                        + "\nNombre de cases supérieur à " + data.GetNbCells();
                            iGridStream.Close();
                            throw new CustomException(errorMsg);
                        }

                        //lecture du caractère courant et affectation de ce caractère à une case
                        if (c != '.')  //cas d'une case où une valeur est imposée
                        {
                            try
                            {
                                // Convert.ToByte parses the one-character string, so only '0' to
                                // '9' are accepted here. Any other character raises
                                // FormatException and is reported with its 1-based line and
                                // column.
                                cellValue = Convert.ToByte(c.ToString());
                                data.SetDataCell(iCell, cellValue, DataCell.ENUM_State.SINGLE);
                            }
                            catch (FormatException)
                            {
                                errorMsg = "Fichier grille invalide."
                                            + "\nLigne : " + (iLine + 1)
                                            + "\nCaractère : " + (iChar + 1);
                                iGridStream.Close();
                                throw new CustomException(errorMsg);
                            }
                        }
                        else         //cas d'une case sans valeur imposée
                        {
                            // An empty cell is stored as value 0 in the FREE state.
                            cellValue = 0;  //par défaut
                            data.SetDataCell(iCell, cellValue, DataCell.ENUM_State.FREE);
                        }
                        ++iChar;
                        ++iCell;

                    }  //fin foreach de construction de ligne
                    ++iLine;

                }  //fin if de bonne construction de la ligne courante
                else if (line != null)
                    iLine = 0;  //une ligne "SLICE" commence une nouvelle tranche 3D

            } while (line != null);  //fin do{..}while de lecture ligne par ligne

            //fermeture du fichier
            iGridStream.Close();
            iGridStream = null;
        }


        /// <summary>
        /// Charge les données d'une partie depuis un fichier binaire.
        /// </summary>
        /// <param name="filename">nom complet du fichier contenant les données à charger</param>
        /// <param name="data">grille à remplir avec les données du fichier</param>
        public void LoadGame(string filename, AbstractDataGrid data)
        {
            //ouverture du fichier de données en lecture
            BinaryFormatter formatter = new BinaryFormatter();
            // Deserialization goes through GameBinder, so a type outside the allowed set raises
            // SerializationException before any object of that type is created.
            formatter.Binder = new GameBinder();
            iGameStream = File.OpenRead(filename);

            //désérialisation
            data.DeepCopy((AbstractDataGrid)formatter.Deserialize(iGameStream));

            //fermeture du fichier
            iGameStream.Close();
            iGameStream = null;
        }


        /// <summary>
        /// Détermine si le fichier contient une grille 3D.
        /// </summary>
        /// <param name="filename">nom complet du fichier contenant les données à charger</param>
        /// <returns>vrai si la grille est 3D, faux sinon</returns>
        public bool Is3DGrid(string filename)
        {
            bool is3D = false;

            return is3D;
        }


        /// <summary>
        /// Détermine si le fichier contient une partie 3D.
        /// </summary>
        /// <param name="filename">nom complet du fichier contenant les données à charger</param>
        /// <returns>vrai si la partie est 3D, faux sinon</returns>
        public bool Is3DGame(string filename)
        {
            bool is3D = false;

            return is3D;
        }


        /// <summary>
        /// Ferme les streams de lecture.
        /// </summary>
        public void CloseStreams()
        {
            if (iGridStream != null)
            {
                iGridStream.Close();
                iGridStream = null;
            }
            if (iGameStream != null)
            {
                iGameStream.Close();
                iGameStream = null;
            }
        }


        /// <summary>
        /// Charge en dur des données destinées aux tests de debug de l'application.
        /// </summary>
        /// <param name="data">grille à remplir avec les données de test</param>
        public void LoadTestData(AbstractDataGrid data)
        {
            //bonne grille pour test des différents algos de résolution
            data.FillForTest();
        }


        /// <summary>
        /// Restreint les types désérialisables aux types de l'application
        /// et aux types de base du framework.
        /// </summary>
        private sealed class GameBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // The lookup does not throw on failure (second argument false). An unknown type
                // gives null and is rejected by the check below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type non autorisé : " + typeName);
                }
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // An array is allowed when its element type is allowed. Nested arrays are handled
                // by the recursion.
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                // For a generic type, every type argument must pass first. The generic type itself
                // must then still pass the assembly checks below. For example, List<int> passes,
                // but a generic collection whose argument is a foreign type does not.
                if (type.IsGenericType)
                {
                    foreach (Type arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg))
                        {
                            return false;
                        }
                    }
                }
                if (type.Assembly == typeof(GameBinder).Assembly)
                {
                    return true;
                }
                return type.Assembly == typeof(object).Assembly
                       && (type.IsPrimitive || type.IsEnum || type == typeof(string)
                           || type == typeof(decimal) || type == typeof(DateTime)
                           || type.Namespace == "System.Collections.Generic");
            }
        }
    }
} //fin du namespace Data
