// Stand-in for the Mogre renderer, which cannot be had here: only the types and members that
// GALRAVIO3D calls. Each call hands back a plain object so that the caller goes on; nothing is
// drawn and no file is read.
using System;
using System.Collections.Generic;

namespace Mogre
{
    public class Root : IDisposable
    {
        public RenderSystem RenderSystem { get; set; }

        public List<RenderSystem> GetAvailableRenderers()
        {
            // This list always holds one Direct3D9 render system, whatever is installed. Ogre
            // lists only the render systems whose plugins were loaded.
            return new List<RenderSystem> { new RenderSystem("Direct3D9 Rendering Subsystem") };
        }

        public void Initialise(bool autoCreateWindow, string windowTitle) { }

        public RenderWindow CreateRenderWindow(string name, uint width, uint height, bool fullScreen, NameValuePairList miscParams)
        {
            return new RenderWindow((int)width, (int)height);
        }

        public SceneManager CreateSceneManager(SceneType type, string name) { return new SceneManager(); }

        public void RenderOneFrame() { }

        public void Dispose() { }
    }

    public class RenderSystem
    {
        public RenderSystem(string name) { Name = name; }

        public string Name { get; private set; }

        public void SetConfigOption(string name, string value) { }
    }

    public class ConfigFile
    {
        /// <summary>
        /// Reads nothing, whereas Ogre parses the file into sections here.
        /// </summary>
        public void Load(string filename, string separators, bool trimWhitespace) { }

        public SectionIterator GetSectionIterator() { return new SectionIterator(); }

        public class SectionIterator
        {
            /// <summary>
            /// Always false, so a loop over sections runs zero times. Ogre steps through each
            /// section of the loaded file.
            /// </summary>
            public bool MoveNext() { return false; }
            public string CurrentKey { get { return null; } }
            public SettingsMultiMap Current { get { return null; } }
        }

        public class SettingsMultiMap : List<KeyValuePair<string, string>> { }
    }

    public class ResourceGroupManager
    {
        public static readonly ResourceGroupManager Singleton = new ResourceGroupManager();

        public void AddResourceLocation(string name, string locType, string resGroup) { }

        public void InitialiseAllResourceGroups() { }
    }

    public class NameValuePairList : Dictionary<string, string> { }

    public enum SceneType { ST_GENERIC }

    public struct ColourValue
    {
        public float r, g, b;

        public ColourValue(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Radian
    {
        public float ValueRadians;

        public Radian(float r) { ValueRadians = r; }
    }

    public struct Quaternion
    {
        public float w, x, y, z;

        public Quaternion(Radian angle, Vector3 axis)
        {
            float half = angle.ValueRadians / 2f;
            float sin = (float)System.Math.Sin(half);
            w = (float)System.Math.Cos(half);
            x = axis.x * sin;
            y = axis.y * sin;
            z = axis.z * sin;
        }
    }

    public static class Math
    {
        public const float PI = (float)System.Math.PI;
    }

    public class SceneManager
    {
        private readonly SceneNode rootSceneNode = new SceneNode();

        public ColourValue AmbientLight { get; set; }
        public SceneNode RootSceneNode { get { return rootSceneNode; } }

        public Camera CreateCamera(string name) { return new Camera(); }
        /// <summary>
        /// The mesh name is ignored and no mesh is loaded. Ogre loads the named mesh and throws if
        /// it cannot be found.
        /// </summary>
        public Entity CreateEntity(string entityName, string meshName) { return new Entity(entityName); }
        public void DestroyEntity(Entity entity) { }
        public void DestroySceneNode(SceneNode sceneNode) { }
        public RaySceneQuery CreateRayQuery(Ray ray) { return new RaySceneQuery(); }
        public void DestroyQuery(RaySceneQuery query) { }
    }

    public class Camera
    {
        public Vector3 Position { get; set; }
        public float NearClipDistance { get; set; }
        public float AspectRatio { get; set; }

        public void LookAt(Vector3 target) { }
        public Ray GetCameraToViewportRay(float screenX, float screenY) { return new Ray(); }
    }

    public class Ray { }

    public class RenderWindow
    {
        private int width, height;

        public RenderWindow(int width, int height) { this.width = width; this.height = height; }

        public Viewport AddViewport(Camera camera) { return new Viewport(this); }

        public void Resize(uint width, uint height) { this.width = (int)width; this.height = (int)height; }

        internal int Width { get { return width; } }
        internal int Height { get { return height; } }
    }

    public class Viewport
    {
        private readonly RenderWindow window;

        internal Viewport(RenderWindow window) { this.window = window; }

        public ColourValue BackgroundColour { get; set; }
        public int ActualWidth { get { return window.Width; } }
        public int ActualHeight { get { return window.Height; } }
    }

    public class Node
    {
        public enum TransformSpace { TS_WORLD }
    }

    public class SceneNode : Node
    {
        private readonly List<MovableObject> objects = new List<MovableObject>();

        /// <summary>
        /// The new node is not linked to this one, so SetVisible on the parent does not reach it.
        /// Ogre attaches the child and by default cascades visibility to it.
        /// </summary>
        public SceneNode CreateChildSceneNode(string name) { return new SceneNode(); }
        public void Translate(float x, float y, float z) { }
        public void ResetToInitialState() { }
        public void SetOrientation(float w, float x, float y, float z) { }
        public void Pitch(Radian angle, TransformSpace relativeTo) { }
        public void Yaw(Radian angle, TransformSpace relativeTo) { }
        public void AttachObject(MovableObject obj) { objects.Add(obj); }

        public void SetVisible(bool visible)
        {
            foreach (MovableObject obj in objects)
                obj.Visible = visible;
        }
    }

    public class MovableObject
    {
        public MovableObject(string name) { Name = name; Visible = true; }

        public string Name { get; private set; }
        public bool Visible { get; set; }
    }

    public class Entity : MovableObject
    {
        public Entity(string name) : base(name) { }

        public void SetMaterialName(string name) { }
    }

    public class RaySceneQuery
    {
        public void SetSortByDistance(bool sort) { }

        /// <summary>Nothing is drawn, so a ray hits nothing.</summary>
        public RaySceneQueryResult Execute() { return new RaySceneQueryResult(); }
    }

    public class RaySceneQueryResult : List<RaySceneQueryResultEntry> { }

    public class RaySceneQueryResultEntry
    {
        public MovableObject movable;
    }
}
