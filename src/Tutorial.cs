/*
 * Marks a tutorial with the event that closes it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public enum CloseType
	{
		SwitchPressed
	}

	public CloseType m_closeType;
}
