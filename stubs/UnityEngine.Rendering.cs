// Stand-in for Unity's cameras, 2D picking, layers, textures and renderers (UnityEngine). A plain
// stand-in: the screen maps to the world one unit a pixel from the camera's position, a collider
// is a box around its object, and a renderer prints what it draws with when that changes.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        RenderTexture _targetTexture;

        // The first active camera: the host makes the main one first.
        public static Camera main => (Camera)FindObjectOfType(typeof(Camera));

        public Ray ScreenPointToRay(Vector2 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0));

        public RenderTexture targetTexture
        {
            get => _targetTexture;
            set
            {
                _targetTexture = value;
                Console.WriteLine($"[render] {name} renders into a {value.width}x{value.height} texture");
            }
        }
    }

    public struct Ray
    {
        public readonly Vector3 origin;
        public Ray(Vector3 origin) => this.origin = origin;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size;

        internal bool Contains(Vector3 point) =>
            Math.Abs(point.x - transform.position.x) * 2 <= size.x && Math.Abs(point.y - transform.position.y) * 2 <= size.y;
    }

    public static class Physics2D
    {
        // The collider made last wins where boxes overlap.
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance) =>
            new RaycastHit2D { collider = Player.Live().OfType<Collider2D>().LastOrDefault(c => c.Contains(ray.origin)) };
    }

    public static class LayerMask
    {
        // Unity's built-in layers; the host names the project's own from 8 on.
        public static readonly string[] names = new[] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" }.Concat(new string[26]).ToArray();

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        internal readonly int width, height;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public void Release() => Console.WriteLine($"[render] a {width}x{height} texture is released");
    }

    public class Material : Object { }

    public class MeshRenderer : Component
    {
        Material[] _materials = new Material[0];

        // Get gives a copy of the array, as in Unity.
        public Material[] materials
        {
            get => (Material[])_materials.Clone();
            set
            {
                bool same = value.SequenceEqual(_materials);
                _materials = (Material[])value.Clone();
                if (!same)
                    Console.WriteLine($"[render] {name}: {string.Join(", ", value.Select(m => m.name))}");
            }
        }
    }
}
