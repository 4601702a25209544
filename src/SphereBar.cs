/*
 * Keeps one red sphere visible: Awake hides them all and shows the first, and Activate does the
 * same for a given index.
 */
using UnityEngine;

public class SphereBar : MonoBehaviour
{
	public GameObject[] spheresRed;
	public GameObject[] spheresEmpty;
	public static SphereBar instance = null;

	// Use this for initialization
	void Start ()
	{
	
	}

	void Awake()
	{
		instance = this;
		foreach (GameObject go in spheresRed)
			go.SetActive(false);
		spheresRed[0].SetActive (true);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void Activate(int pos)
    {
        foreach (GameObject go in spheresRed)
			go.SetActive(false);
		// pos must be a valid index into spheresRed, or this line throws.
		spheresRed[pos].SetActive (true);
    }
}
