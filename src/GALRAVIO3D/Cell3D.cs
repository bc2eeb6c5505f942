using Mogre;
using Data;

namespace GALRAVIO3D
{
    /// <summary>
    /// One cell of the 3D cube: an entity of the scene whose material shows the digit and the
    /// state of its data cell.
    /// </summary>
    public class Cell3D
    {
        private Entity entity;
        private DataCell data;
        private SceneManager sceneManager;
        /// <summary>
        /// Wanted visibility; Cube3D passes it on to the cell's scene node.
        /// </summary>
        private bool visible;

        public Cell3D(string name, DataCell data, SceneManager sceneManager, Vector3 position)
        {
            this.data = data;
            this.sceneManager = sceneManager;
            this.visible = true;
            entity = sceneManager.CreateEntity(name, "Cell.mesh");
            UpdateTexture();
        }

        public Entity Entity { get { return entity; } }
        public string Name { get { return entity.Name; } }
        public DataCell Data { get { return data; } }
        public bool Visible { get { return visible; } set { visible = value; } }

        /// <summary>
        /// Material named after the cell's state and value, e.g. "Cell/SINGLE/5".
        /// </summary>
        public void UpdateTexture()
        {
            entity.SetMaterialName("Cell/" + data.State + "/" + data.Value);
        }

        public void Dispose()
        {
            sceneManager.DestroyEntity(entity);
        }
    }
}
