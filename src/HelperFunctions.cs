/*
 * Static helpers: one puts an object and, by recursion, every descendant on a layer; the other
 * formats a time with a 24-hour clock.
 */
using UnityEngine;
using System;

public static class HelperFunctions
{
	public static void setLayerRecursively (GameObject obj, int layer)
	{
		obj.layer = layer;
		for (int i = 0; i < obj.transform.childCount; i++) {
			setLayerRecursively (obj.transform.GetChild (i).gameObject, layer);
		}
	}

	public static string getTimeFormat (DateTime time)
	{
		return time.ToString ("dd.MM.yyyy HH:mm");
	}
}
