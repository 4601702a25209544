// Small working replacement for the NGUI calls that the game makes.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget { }

public class UIProgressBar : MonoBehaviour
{
	public float value;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public GameObject target;
	public string functionName;

	// Sent by a tap on the button's object.
	void OnClick()
	{
		if (isEnabled)
			target.SendMessage(functionName);
	}
}

// The game's texts, from its Resources/Localization.txt: "KEY = value" lines, \n for a line break.
public class Localization
{
	public static Localization instance = new Localization();
	Dictionary<string, string> m_values;

	public string Get(string key)
	{
		if (m_values == null)
		{
			m_values = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localization.txt")))
			{
				int sign = line.IndexOf('=');
				if (sign > 0)
					m_values[line.Substring(0, sign).Trim()] = line.Substring(sign + 1).Trim().Replace("\\n", "\n");
			}
		}
		string value;
		return m_values.TryGetValue(key, out value) ? value : key;
	}
}
