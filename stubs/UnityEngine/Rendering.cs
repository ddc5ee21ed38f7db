// Stand-ins for Unity's rendering types. Nothing is drawn here: a renderer, gizmos and static
// batching are plain; cameras, lights, materials and meshes hold the values the scripts set and
// read, written from the engine's documented behaviour.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum DepthTextureMode
    {
        None,
        Depth
    }

    public class Camera : Behaviour
    {
        [field: SerializeField]
        public Color backgroundColor { get; set; } = Color.black;

        [field: SerializeField]
        public float fieldOfView { get; set; } = 60;

        [field: SerializeField]
        public DepthTextureMode depthTextureMode { get; set; }
    }

    public class Light : Behaviour
    {
        [field: SerializeField]
        public Color color { get; set; } = Color.white;

        [field: SerializeField]
        public float intensity { get; set; } = 1;

        [field: SerializeField]
        public float shadowStrength { get; set; } = 1;
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color fogColor = Color.gray;
        public static float fogStartDistance = 0;
        public static float fogEndDistance = 300;

        internal static void Reset()
        {
            ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            fogColor = Color.gray;
            fogStartDistance = 0;
            fogEndDistance = 300;
        }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Any name gives a shader here, made on first request and reused after; Unity's
        /// Shader.Find returns null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                shaders[name] = shader;
            }
            return shader;
        }
    }

    /// <summary>
    /// Colour, float and int properties by name; a property never set reads as zero.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            this.shader = source.shader;
            this.name = source.name;
            this.colors = new Dictionary<string, Color>(source.colors);
            this.floats = new Dictionary<string, float>(source.floats);
            this.ints = new Dictionary<string, int>(source.ints);
        }

        internal override Object CloneObject()
        {
            return new Material(this);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Color GetColor(string name)
        {
            Color c;
            return this.colors.TryGetValue(name, out c) ? c : new Color(0, 0, 0, 0);
        }

        public void SetColor(string name, Color value)
        {
            this.colors[name] = value;
        }

        public float GetFloat(string name)
        {
            float f;
            return this.floats.TryGetValue(name, out f) ? f : 0;
        }

        public void SetFloat(string name, float value)
        {
            this.floats[name] = value;
        }

        public int GetInt(string name)
        {
            int i;
            return this.ints.TryGetValue(name, out i) ? i : 0;
        }

        public void SetInt(string name, int value)
        {
            this.ints[name] = value;
        }
    }

    public enum MeshTopology
    {
        Triangles
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public sealed class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        readonly List<int[]> subMeshIndices = new List<int[]>();

        internal override Object CloneObject()
        {
            Mesh copy = new Mesh();
            copy.name = this.name;
            copy.vertexArray = (Vector3[])this.vertexArray.Clone();
            for (int i = 0; i < this.subMeshIndices.Count; i++)
            {
                copy.subMeshIndices.Add((int[])this.subMeshIndices[i].Clone());
            }
            return copy;
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])this.vertexArray.Clone(); }
            set { this.vertexArray = (Vector3[])value.Clone(); }
        }

        public int subMeshCount
        {
            get { return this.subMeshIndices.Count; }
        }

        public int[] triangles
        {
            set { SetIndices(value, MeshTopology.Triangles, 0); }
        }

        // Triangles are the only topology here.
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            // Unity reports an error for a sub-mesh index at or past subMeshCount; this stub
            // instead appends empty sub-meshes until the index exists.
            while (this.subMeshIndices.Count <= submesh)
                this.subMeshIndices.Add(new int[0]);
            this.subMeshIndices[submesh] = (int[])indices.Clone();
        }

        public int[] GetIndices(int submesh)
        {
            return (int[])this.subMeshIndices[submesh].Clone();
        }

        public MeshTopology GetTopology(int submesh)
        {
            return MeshTopology.Triangles;
        }

        /// <summary>
        /// Merges each instance's first sub-mesh through its matrix into one sub-mesh; the project
        /// always merges and uses the matrices.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<int> merged = new List<int>();
            // mergeSubMeshes and useMatrices are ignored here: in Unity the first set to false
            // keeps one sub-mesh per instance, and the second set to false leaves vertices
            // untransformed.
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null)
                    continue;
                int offset = verts.Count;
                foreach (Vector3 v in ci.mesh.vertexArray)
                    verts.Add(ci.transform.MultiplyPoint3x4(v));
                if (ci.mesh.subMeshCount > 0)
                {
                    foreach (int index in ci.mesh.subMeshIndices[0])
                        merged.Add(index + offset);
                }
            }
            this.vertexArray = verts.ToArray();
            this.subMeshIndices.Clear();
            this.subMeshIndices.Add(merged.ToArray());
        }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField]
        Mesh shared;
        bool ownsMesh;

        public Mesh sharedMesh
        {
            get { return this.shared; }
            set { this.shared = value; this.ownsMesh = false; }
        }

        /// <summary>
        /// This filter's own copy of its mesh, made on first use; a new mesh where it has none.
        /// </summary>
        public Mesh mesh
        {
            get
            {
                if (!this.ownsMesh)
                {
                    this.shared = this.shared == null ? new Mesh() : Instantiate(this.shared);
                    this.ownsMesh = true;
                }
                return this.shared;
            }
        }
    }

    public class Renderer : Component
    {
        [field: SerializeField]
        public bool enabled { get; set; } = true;

        [SerializeField]
        Material[] materials = new Material[0];

        /// <summary>
        /// Nothing is drawn here: visible while enabled and on an active object.
        /// </summary>
        public bool isVisible
        {
            // Unity reports true only while some camera renders the object, so an enabled renderer
            // that is off screen counts as visible here but not there.
            get { return this.enabled && this.gameObject.activeInHierarchy; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])this.materials.Clone(); }
            set { this.materials = (Material[])value.Clone(); }
        }

        public Material sharedMaterial
        {
            get { return this.materials.Length > 0 ? this.materials[0] : null; }
            set
            {
                if (this.materials.Length == 0)
                    this.materials = new Material[1];
                this.materials[0] = value;
            }
        }

        public Material material
        {
            set { this.sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Plain: there is no renderer to batch for.
        /// </summary>
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
        {
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        float opacity = 1;

        public float alpha
        {
            get { return this.opacity; }
            set { this.opacity = Mathf.Clamp01(value); }
        }

        [field: SerializeField]
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>
    /// Plain: editor drawing, nothing to show here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
