using UnityEngine;

/// <summary>
/// A badge label: a number (hidden when not above 0) or a short text such as "!".
/// </summary>
public class KHintNumberLabel : UILabel
{
	public void SetNumber(int num)
	{
		gameObject.SetActive(num > 0);
		text = string.Empty + num;
	}

	public void SetString(string str)
	{
		gameObject.SetActive(true);
		text = str;
	}
}
