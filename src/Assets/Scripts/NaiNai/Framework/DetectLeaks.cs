/*
 * While LinesDefine.OpenDetectLeaks is set, draws a count of loaded Unity objects by type on each
 * GUI pass. Whenever the material count changes, it also logs each material name with how many
 * instances share it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetectLeaks : MonoBehaviour {

	[Header("UIImage's style")]
	public GUIStyleState styleState = null;

	private GUIStyle style = null;
	/// <summary>
	/// Holds the last material count seen; it starts at 0, so the first pass that finds any
	/// materials triggers a log.
	/// </summary>
	private int count = 0;

	void OnGUI () {
        if (!LinesDefine.OpenDetectLeaks)
            return;

		GUI.color = Color.red;
		GUI.backgroundColor = Color.green;
		GUILayout.Label("All " + Resources.FindObjectsOfTypeAll(typeof(Object)).Length);
		GUILayout.Label("Textures " + Resources.FindObjectsOfTypeAll(typeof(Texture)).Length);
		GUILayout.Label("AudioClips " + Resources.FindObjectsOfTypeAll(typeof(AudioClip)).Length);
		GUILayout.Label("Meshes " + Resources.FindObjectsOfTypeAll(typeof(Mesh)).Length);
		GUILayout.Label("Materials " + Resources.FindObjectsOfTypeAll(typeof(Material)).Length);
		GUILayout.Label("GameObjects " + Resources.FindObjectsOfTypeAll(typeof(GameObject)).Length);
		GUILayout.Label("Components " + Resources.FindObjectsOfTypeAll(typeof(Component)).Length);
        GUILayout.Label("Text " + Resources.FindObjectsOfTypeAll(typeof(TextAsset)).Length);

        // Instances are grouped by name, so three materials named Ground log as Ground=3 between
        // the separator lines.
        if (count != Resources.FindObjectsOfTypeAll(typeof(Material)).Length)
        {
            count = Resources.FindObjectsOfTypeAll(typeof(Material)).Length;

            Dictionary<string, int> nameDic = new Dictionary<string, int>();
            foreach (var item in Resources.FindObjectsOfTypeAll(typeof(Material)))
            {
                if(nameDic.ContainsKey(item.name))
                {
                    nameDic[item.name] ++;
                }
                else
                {
                    nameDic[item.name] = 1;
                }
            }

            Debuger.LogWarning("================");
            foreach (KeyValuePair<string, int> item in nameDic)
            {
				Debuger.LogWarning(item.Key + "=" + item.Value);
            }

            Debuger.LogWarning("================");
        }
	}
}
