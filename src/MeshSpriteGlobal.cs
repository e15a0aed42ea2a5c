/*
 * Holds the shader and the caches for MeshSprite: one mesh per sprite and colour pair and one
 * material per texture, so objects that share these also share one asset. The last instance to run
 * Awake becomes Current. Destroying an instance clears Current only if no other instance has taken
 * over.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshSpriteGlobal : MonoBehaviour {

	[SerializeField]
	private Shader shader;

	private static MeshSpriteGlobal current = null;
	public static MeshSpriteGlobal Current { get { return current; } }

	private Dictionary<MeshParameter, Mesh> meshes = new Dictionary<MeshParameter, Mesh>();
	private Dictionary<Texture2D, Material> materials = new Dictionary<Texture2D, Material>();

	public void Awake() {
		current = this;
	}

	public void OnDestroy() {
		if(current == this) {
			current = null;
		}
	}
	
	public Material GetMaterial(Texture2D texture2D) {

		// A texture seen before returns the same Material instance.
		if(materials.ContainsKey(texture2D)) {
			return materials[texture2D];
		}

		Material material = CreateMaterial(texture2D);
		materials.Add(texture2D, material);
		return material;
	}

	private Material CreateMaterial(Texture2D texture) {

		// Each material uses the serialized shader, with the texture set as _MainTex.
		Material material = new Material(shader);
		material.SetTexture("_MainTex", texture);

		return material;

	}

	public Mesh GetMesh(Sprite sprite, Color color) {

		// Finds a cached mesh by comparing each key's sprite and colour, so the lookup cost grows
		// with the cache.
		foreach(MeshParameter mp in meshes.Keys) {
			if (mp.sprite == sprite &&
			    mp.color == color) {
				return meshes[mp];
			}
		}

		var key = new MeshParameter();
		key.sprite = sprite;
		key.color = color;

		var mesh = CreateMesh(sprite, color);
		meshes.Add(key, mesh);
		return mesh;
	}

	private Mesh CreateMesh(Sprite sprite, Color color) {

		var mesh = new Mesh();
		
		var vertices = new List<Vector3>();
		for (var i=0; i<sprite.vertices.Length; i++) {
			vertices.Add(sprite.vertices[i]);
		}
		mesh.vertices = vertices.ToArray();
		
		var triangles = new List<int>();
		for (var i=0; i<sprite.triangles.Length; i++) {
			triangles.Add(sprite.triangles[i]);
		}
		mesh.triangles = triangles.ToArray();
		mesh.uv = sprite.uv;

		var colors = new List<Color>();
		// Every vertex gets the same colour, one entry per vertex, as Mesh.colors needs.
		for (var i=0; i<sprite.vertices.Length; i++) {
			colors.Add(color);
		}
		mesh.colors = colors.ToArray();

		return mesh;
	}
		
	private struct MeshParameter {
		public Sprite sprite;
		public Color color;
	}

}
