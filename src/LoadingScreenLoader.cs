/*
 * Activates the Google Play Games platform, then instantiates the splash prefab for the current
 * quality suffix.
 */
using UnityEngine;

public class LoadingScreenLoader : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		GooglePlayGames.PlayGamesPlatform.Activate();

		string prefabName = "Scenes/Splash" + QualityManager.instance.getQualitySuffix();
		Instantiate(Resources.Load(prefabName, typeof(GameObject)));
	}
}
