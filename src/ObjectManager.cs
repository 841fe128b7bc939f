using UnityEngine;

public static class ObjectManager
{
	/*
	 * function to enable, disable objects in level Game object array
	 */

	public static void EnableObjects(GameObject[] list, bool enable)
	{
		// An empty array returns early; a null array is not checked and throws on Length.
		if(list.Length<=0)
		{
			return;
		}
		foreach(GameObject obj in list)
		{
			obj.SetActive(enable);
		}
	}
}
