using UnityEngine;

public class TallyController : MonoBehaviour {

	public static TallyController instance = null;

	public GameObject m_tallyPanel;

	void Awake()
	{
		instance = this;
	}

	public void endTally()
	{
		m_tallyPanel.SetActive(false);
	}
}
