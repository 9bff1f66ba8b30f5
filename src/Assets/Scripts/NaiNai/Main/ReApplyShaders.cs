/*
 * On Start, sets every shared material on child renderers to the shader that Shader.Find returns
 * for the same name. Because the materials are shared, the change affects every user of those
 * materials.
 */
using UnityEngine;

public class ReApplyShaders : MonoBehaviour {

	public Renderer[] renderers;
	public Material[] materials;
	public string[] shaders;

	void Awake () {
		renderers = GetComponentsInChildren<Renderer>();
	}
	
	void Start () {
		foreach(Renderer renderer in renderers) {

			// These fields are overwritten for each renderer, so after Start they hold only the
			// last renderer's data.
			materials = renderer.sharedMaterials;
			shaders = new string[materials.Length];

			for(int i = 0; i < materials.Length; i ++) {
				if(materials[i] != null && materials[i].shader != null) {
					shaders[i] = materials[i].shader.name;
				}
			}

			for(int i = 0; i < materials.Length; i ++) {
				if(materials[i] != null) {
					materials[i].shader = Shader.Find(shaders[i]);
				}
            }
        }
	}
}
