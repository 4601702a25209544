/*
 * Gives the "_HD" suffix for screens at least 720 pixels high, else none.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour {

	public static QualityManager instance = null;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public string getQualitySuffix()
	{
		return Screen.height >= 720 ? "_HD" : "";
	}
}
