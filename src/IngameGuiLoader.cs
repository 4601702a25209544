/*
 * Instantiates the in-game GUI prefab from Resources, choosing the variant named with the current
 * quality suffix.
 */
using UnityEngine;

public class IngameGuiLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string prefabName = "Scenes/IngameGUI" + QualityManager.instance.getQualitySuffix();
		Instantiate(Resources.Load(prefabName, typeof(GameObject)));
	}
}
