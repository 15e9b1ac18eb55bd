// Stand-in for Unity's rendering and physics types, plain: nothing is drawn or simulated. A
// material keeps the colours and textures set on it, a renderer makes its own copy of its
// material on first read, colliders only hold their enabled flag.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public void SetColor(string name, Color value) { colors[name] = value; }

		public Color GetColor(string name) { Color value; colors.TryGetValue(name, out value); return value; }

		public void SetTexture(string name, Texture value) { textures[name] = value; }

		public Texture GetTexture(string name) { Texture value; textures.TryGetValue(name, out value); return value; }

		public override string ToString()
		{
			return name + " {" + string.Join(", ", colors.Select(c => c.Key + " " + c.Value).Concat(textures.Select(t => t.Key + " " + (t.Value != null ? t.Value.name : "null")))) + "}";
		}
	}

	public class Renderer : Component
	{
		private Material instance;

		public Material sharedMaterial { get; set; }

		/// <summary>
		/// This renderer's own copy of sharedMaterial, made on first read.
		/// </summary>
		public Material material
		{
			get { return instance ?? (instance = sharedMaterial != null ? new Material(sharedMaterial) : new Material()); }
			set { instance = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Light : Behaviour
	{
	}

	public class TerrainData : Object
	{
		public float wavingGrassSpeed { get; set; } = 0.5f;
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData { get; set; }
		public float heightmapPixelError { get; set; } = 5f;
		public float basemapDistance { get; set; } = 1000f;
		public float detailObjectDistance { get; set; } = 80f;
		public float detailObjectDensity { get; set; } = 1f;
		public float treeDistance { get; set; } = 5000f;
		public float treeBillboardDistance { get; set; } = 50f;
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SphereCollider : Collider
	{
	}
}
