using System;
using Mogre;
using Data;

namespace GALRAVIO3D
{
    /// <summary>
    /// Object to load and represent a 3D cube built with 9 3D slices.
    /// </summary>
    public class Cube3D
    {
        //dimension of a box in cell
        private const int N = 3;
        //dimension of a slice in cells
        private const int N2 = 9;

        /// <summary>
        /// Source of the cell data. Slice x of this grid supplies the cells at cell3D[x, *, *].
        /// </summary>
        private DataGrid3D dataGrid;

        /// <summary>
        /// Indexed [x, y, z], each 0..8. Every entry pairs with the scene node at the same index in
        /// node.
        /// </summary>
        private Cell3D[,,] cell3D;

        /// <summary>
        /// One child node per cell, so each cell can be shown or hidden on its own.
        /// </summary>
        private SceneNode[,,] node;

        /// <summary>
        /// Scene manager that created the nodes, and destroys them on Dispose.
        /// </summary>
        private SceneManager sceneManager;

        /// <summary>
        /// Creates a Cube3D.
        /// </summary>
        /// <param name="name">name of this object.</param>
        /// <param name="dataGrid">data of this cube.</param>
        /// <param name="sceneManager">scene manager.</param>
        /// <param name="sceneNode">the scene node.</param>
        public Cube3D(string name, DataGrid3D dataGrid, SceneManager sceneManager, SceneNode sceneNode)
        {
            this.dataGrid = dataGrid;
            this.sceneManager = sceneManager;
            // Builds both the cell3D and node arrays. Every other method indexes them, so they
            // must exist before any call.
            BuildCube2(name, sceneManager, sceneNode);
        }

        /// <summary>
        /// Updates the visibility of cells.
        /// </summary>
        /// <param name="settings">the settings.</param>
        public void UpdateCellsVisibility(Settings3D settings)
        {
            // With null settings, the current cell visibility is pushed to the nodes unchanged.
            if (settings != null)
            {
                // All the cells are set to given visibility.
                for (int x = 0; x < N2; x++)
                {
                    for (int y = 0; y < N2; y++)
                    {
                        for (int z = 0; z < N2; z++)
                        {
                            // Base pass. The slice passes below can only turn cells on, never off,
                            // so a cell shown here stays shown.
                            cell3D[x, y, z].Visible = settings.AllSlicesDisplay;
                        }
                    }
                }
                /// X slice visibility set to wanted.
                for (int y = 0; y < N2; y++)
                {
                    for (int z = 0; z < N2; z++)
                    {
                        // XSliceIndex is 1-based: index 1 selects x = 0 and index 9 selects x = 8.
                        // Values outside 1..9 throw IndexOutOfRangeException.
                        bool v = settings.XSliceDisplay || cell3D[settings.XSliceIndex - 1, y, z].Visible;
                        cell3D[settings.XSliceIndex - 1, y, z].Visible = v;
                    }
                }
                /// Y slice visibility set to wanted.
                for (int x = 0; x < N2; x++)
                {
                    for (int z = 0; z < N2; z++)
                    {
                        // The Y slice is counted from the other end. YSliceIndex 1 selects the
                        // last index (8) and 9 selects 0. The loop variable z lands in the second
                        // index here.
                        bool v = settings.YSliceDisplay || cell3D[x, z, N2 - settings.YSliceIndex].Visible;
                        cell3D[x, z, N2 - settings.YSliceIndex].Visible = v;
                    }
                }
                /// Z slice visibility set to wanted.
                for (int x = 0; x < N2; x++)
                {
                    for (int y = 0; y < N2; y++)
                    {
                        // ZSliceIndex is 1-based and selects the second array index. The loop
                        // variable y lands in the third index.
                        bool v = settings.ZSliceDisplay || cell3D[x, settings.ZSliceIndex - 1, y].Visible;
                        cell3D[x, settings.ZSliceIndex - 1, y].Visible = v;
                    }
                }
            }
            // Cell's nodes are set to visibility defined by their cells.
            UpdateCellsVisibility();
        }

        /// <summary>
        /// Updates every cell.
        /// </summary>
        public void Update()
        {
            for (int x = 0; x < N2; x++)
            {
                for (int y = 0; y < N2; y++)
                {
                    for (int z = 0; z < N2; z++)
                        cell3D[x, y, z].UpdateTexture();
                }
            }
        }
        /// <summary>
        /// Disposes the cells of this cube and their nodes, which leave the parent node, so the
        /// names can be used again.
        /// </summary>
        public void Dispose()
        {
            for (int x = 0; x < N2; x++)
            {
                for (int y = 0; y < N2; y++)
                {
                    for (int z = 0; z < N2; z++)
                    {
                        cell3D[x, y, z].Dispose();
                        sceneManager.DestroySceneNode(node[x, y, z]);
                    }
                }
            }
        }

        /// <summary>
        /// Scans all 729 cells and returns the last one whose name matches, or null when no name
        /// matches.
        /// </summary>
        public Cell3D GetCell3D(string name)
        {
            Cell3D res = null;
            for (int x = 0; x < N2; x++)
            {
                for (int y = 0; y < N2; y++)
                {
                    for (int z = 0; z < N2; z++)
                        if (cell3D[x, y, z].Name == name)
                            res = cell3D[x, y, z];
                }
            }
            return res;
        }

        /// <summary>
        /// Updates visibility of all cells nodes.
        /// </summary>
        private void UpdateCellsVisibility()
        {
            for (int x = 0; x < N2; x++)
            {
                for (int y = 0; y < N2; y++)
                {
                    for (int z = 0; z < N2; z++)
                        node[x, y, z].SetVisible(cell3D[x, y, z].Visible);
                }
            }
        }

        /// <summary>
        /// Loads all cells.
        /// </summary>
        /// <param name="sceneManager">scene manager.</param>
        private void BuildCube(string name, SceneManager sceneManager, SceneNode sceneNode)
        {
            cell3D = new Cell3D[N2, N2, N2];
            for (int x = 0; x < N2; x++)
            {
                for (int y = 0; y < N2; y++)
                {
                    for (int z = 0; z < N2; z++)
                    {
                        DataCell dataCell = dataGrid.GetSlice(x).GetDataCell(y, z);
                        // Coordinates are joined digit by digit. For name "c" at x=1, y=2, z=3
                        // this gives "c_123", which is unique because each index is a single
                        // digit.
                        string subNodeName = name + "_" + x + y + z;
                        cell3D[x, y, z] = new Cell3D(subNodeName, dataCell, sceneManager, new Vector3(x, y, z));
                        sceneNode.AttachObject(cell3D[x, y, z].Entity);
                    }
                }
            }
        }

        private void BuildCube2(string name, SceneManager sceneManager, SceneNode sceneNode)
        {
            cell3D = new Cell3D[N2, N2, N2];
            node = new SceneNode[N2, N2, N2];
            for (int x = 0; x < N2; x++)
            {
                for (int y = 0; y < N2; y++)
                {
                    for (int z = 0; z < N2; z++)
                    {
                        DataCell dataCell = dataGrid.GetSlice(x).GetDataCell(y, z);
                        // The node name adds "_Node" to the cell name, so node and entity names
                        // stay distinct in the scene manager.
                        string subNodeName = name + "_" + x + y + z, subNodeNodeName = subNodeName + "_Node";
                        node[x, y, z] = sceneNode.CreateChildSceneNode(subNodeNodeName);
                        cell3D[x, y, z] = new Cell3D(subNodeName, dataCell, sceneManager, new Vector3(x, y, z));
                        // Each entity is attached to its own child node rather than to sceneNode,
                        // which lets UpdateCellsVisibility toggle cells one by one.
                        node[x, y, z].AttachObject(cell3D[x, y, z].Entity);
                    }
                }
            }
        }
    }
}
