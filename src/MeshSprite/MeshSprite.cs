/*
 * Draws a Sprite through a MeshFilter and MeshRenderer, taking a shared mesh and material from
 * MeshSpriteGlobal.Current in Awake, so a MeshSpriteGlobal must have run its Awake first.
 */
using UnityEngine;

namespace GALDETRO.MeshSprite {
	[RequireComponent(typeof(MeshFilter))]
	[RequireComponent(typeof(MeshRenderer))]
	public class MeshSprite : MonoBehaviour {

		[SerializeField]
		private Sprite sprite;

		[HideInInspector]
		[SerializeField]
		private MeshRenderer meshRenderer;
		[HideInInspector]
		[SerializeField]
		private MeshFilter meshFilter;

		[SerializeField]
		private Color color = Color.white;

		private void Awake() {
			UpdateRenderer();
		}

		private void UpdateRenderer() {
			meshFilter.sharedMesh = MeshSpriteGlobal.Current.GetMesh(sprite, color);
			meshRenderer.sharedMaterial = MeshSpriteGlobal.Current.GetMaterial(sprite.texture);
		}

		/// <summary>
		/// Reset, run in the editor, fills the hidden serialized references.
		/// </summary>
		private void Reset() {
			meshRenderer = GetComponent<MeshRenderer>();
			meshFilter = GetComponent<MeshFilter>();
		}

	}

}
