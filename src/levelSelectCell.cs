/*
 * At Start, looks up its one-based world and level in ProfileData's zero-based table.
 */
using UnityEngine;

public class levelSelectCell : MonoBehaviour {

	public int level;

	[HideInInspector]
	public bool unlocked;

	void Start()
	{
		unlocked = ProfileData.instance.isLevelUnblocked(LevelSelectController.instance.m_selectedWorld - 1, level - 1);
	}
}
