using UnityEngine;

public static class Util
{
	/// <summary>
	/// Depth-first search by name, the transform itself included; null when none matches.
	/// </summary>
	public static Transform findRecursive(Transform tm, string name)
	{
		if (tm.name == name)
			return tm;

		for (int i = 0; i < tm.childCount; i++)
		{
			Transform found = findRecursive(tm.GetChild(i), name);
			if (found != null)
				return found;
		}
		return null;
	}

	public static Transform findRecursiveTag(Transform tm, string tag)
	{
		if (tm.tag == tag)
			return tm;

		for (int i = 0; i < tm.childCount; i++)
		{
			Transform found = findRecursiveTag(tm.GetChild(i), tag);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Shuffles the slots start..end, both included.
	/// </summary>
	public static void suffle(int start, int end, int[] array)
	{
		for (int i = end; i > start; i--)
		{
			int j = Random.Range(start, i + 1);
			int tmp = array[i];
			array[i] = array[j];
			array[j] = tmp;
		}
	}

	/// <summary>
	/// The animation of the button bound under key, when the XML lists key under anl; else null.
	/// </summary>
	public static Animation FindAnimation(XmlWrapper node, string key, string anl)
	{
		XmlWrapper anlNode = node.Find(anl);
		if (anlNode == null || anlNode.Find(key) == null)
			return null;

		GameObject button = GameObject.Find(key);
		if (button == null)
			return null;

		Animation ani = button.GetComponent<Animation>();
		if (ani == null)
		{
			ani = button.AddComponent<Animation>();
			ani.clip = anl;
		}
		return ani;
	}
}
