// Stand-ins for Unity's rendering types. Nothing is drawn here: a renderer, gizmos and static
// batching are plain; cameras, lights, materials and meshes hold the values the scripts set and
// read, written from the engine's documented behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2,
        MotionVectors = 4
    }

    public class Camera : Behaviour
    {
        [SerializeField]
        Color m_BackGroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        [SerializeField]
        float m_FieldOfView = 60;
        [SerializeField]
        DepthTextureMode m_DepthTextureMode;

        public Color backgroundColor
        {
            get { return this.m_BackGroundColor; }
            set { this.m_BackGroundColor = value; }
        }

        public float fieldOfView
        {
            get { return this.m_FieldOfView; }
            set { this.m_FieldOfView = value; }
        }

        public DepthTextureMode depthTextureMode
        {
            get { return this.m_DepthTextureMode; }
            set { this.m_DepthTextureMode = value; }
        }
    }

    public class Light : Behaviour
    {
        [SerializeField]
        Color m_Color = Color.white;
        [SerializeField]
        float m_Intensity = 1;
        [SerializeField]
        float m_ShadowStrength = 1;

        public Color color
        {
            get { return this.m_Color; }
            set { this.m_Color = value; }
        }

        public float intensity
        {
            get { return this.m_Intensity; }
            set { this.m_Intensity = value; }
        }

        public float shadowStrength
        {
            get { return this.m_ShadowStrength; }
            set { this.m_ShadowStrength = value; }
        }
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
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    public sealed class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        readonly List<int[]> subMeshIndices = new List<int[]>();
        readonly List<MeshTopology> subMeshTopologies = new List<MeshTopology>();

        internal override Object CloneObject()
        {
            Mesh copy = new Mesh();
            copy.name = this.name;
            copy.vertexArray = (Vector3[])this.vertexArray.Clone();
            for (int i = 0; i < this.subMeshIndices.Count; i++)
            {
                copy.subMeshIndices.Add((int[])this.subMeshIndices[i].Clone());
                copy.subMeshTopologies.Add(this.subMeshTopologies[i]);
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
            get { return this.subMeshIndices.Count > 0 ? GetIndices(0) : new int[0]; }
            set { SetIndices(value, MeshTopology.Triangles, 0); }
        }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            while (this.subMeshIndices.Count <= submesh)
            {
                this.subMeshIndices.Add(new int[0]);
                this.subMeshTopologies.Add(MeshTopology.Triangles);
            }
            this.subMeshIndices[submesh] = (int[])indices.Clone();
            this.subMeshTopologies[submesh] = topology;
        }

        public int[] GetIndices(int submesh)
        {
            return (int[])this.subMeshIndices[submesh].Clone();
        }

        public MeshTopology GetTopology(int submesh)
        {
            return this.subMeshTopologies[submesh];
        }

        /// <summary>
        /// Merges each instance's sub-mesh through its matrix: into one sub-mesh when
        /// mergeSubMeshes is set, else one sub-mesh per instance.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            List<Vector3> verts = new List<Vector3>();
            List<int[]> parts = new List<int[]>();
            List<MeshTopology> topologies = new List<MeshTopology>();
            List<int> merged = new List<int>();
            foreach (CombineInstance ci in combine)
            {
                if (ci.mesh == null)
                    continue;
                int offset = verts.Count;
                foreach (Vector3 v in ci.mesh.vertexArray)
                    verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
                int[] source = ci.subMeshIndex < ci.mesh.subMeshCount ? ci.mesh.subMeshIndices[ci.subMeshIndex] : new int[0];
                int[] shifted = new int[source.Length];
                for (int i = 0; i < source.Length; i++)
                    shifted[i] = source[i] + offset;
                if (mergeSubMeshes)
                    merged.AddRange(shifted);
                else
                {
                    parts.Add(shifted);
                    topologies.Add(ci.subMeshIndex < ci.mesh.subMeshCount ? ci.mesh.subMeshTopologies[ci.subMeshIndex] : MeshTopology.Triangles);
                }
            }
            this.vertexArray = verts.ToArray();
            this.subMeshIndices.Clear();
            this.subMeshTopologies.Clear();
            if (mergeSubMeshes)
            {
                this.subMeshIndices.Add(merged.ToArray());
                this.subMeshTopologies.Add(MeshTopology.Triangles);
            }
            else
            {
                this.subMeshIndices.AddRange(parts);
                this.subMeshTopologies.AddRange(topologies);
            }
        }
    }

    public sealed class MeshFilter : Component
    {
        [SerializeField]
        Mesh m_Mesh;
        bool ownsMesh;

        public Mesh sharedMesh
        {
            get { return this.m_Mesh; }
            set { this.m_Mesh = value; this.ownsMesh = false; }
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
                    this.m_Mesh = this.m_Mesh == null ? new Mesh() : Instantiate(this.m_Mesh);
                    this.ownsMesh = true;
                }
                return this.m_Mesh;
            }
            set { this.m_Mesh = value; this.ownsMesh = true; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        bool m_Enabled = true;
        [SerializeField]
        Material[] m_Materials = new Material[0];

        public bool enabled
        {
            get { return this.m_Enabled; }
            set { this.m_Enabled = value; }
        }

        /// <summary>
        /// Nothing is drawn here: visible while enabled and on an active object.
        /// </summary>
        public bool isVisible
        {
            get { return this.m_Enabled && this.gameObject.activeInHierarchy; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])this.m_Materials.Clone(); }
            set { this.m_Materials = (Material[])value.Clone(); }
        }

        public Material sharedMaterial
        {
            get { return this.m_Materials.Length > 0 ? this.m_Materials[0] : null; }
            set
            {
                if (this.m_Materials.Length == 0)
                    this.m_Materials = new Material[1];
                this.m_Materials[0] = value;
            }
        }

        public Material material
        {
            get { return this.sharedMaterial; }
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
        float m_Alpha = 1;
        [SerializeField]
        bool m_BlocksRaycasts = true;

        public float alpha
        {
            get { return this.m_Alpha; }
            set { this.m_Alpha = Mathf.Clamp01(value); }
        }

        public bool blocksRaycasts
        {
            get { return this.m_BlocksRaycasts; }
            set { this.m_BlocksRaycasts = value; }
        }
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
