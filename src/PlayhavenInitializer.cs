/*
 * Activates the assigned Playhaven manager object when this component awakes.
 */
using UnityEngine;

public class PlayhavenInitializer : MonoBehaviour
{
	public GameObject m_playhavenManager;
	void Awake()
	{
		m_playhavenManager.SetActive(true);
	}
}
