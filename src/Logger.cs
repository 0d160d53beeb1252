using UnityEngine;

// Prints the game's log lines through Debug, naming where they come from.
public class Logger
{
	public void info (string message, object context = null)
	{
		Debug.Log (prefix (context) + message);
	}

	public void error (string message, object context = null)
	{
		Debug.LogError (prefix (context) + message);
	}

	private string prefix (object context)
	{
		if (context == null) {
			return string.Empty;
		}
		Object unityObject = context as Object;
		return "[" + (unityObject != null ? unityObject.name + " " : string.Empty) + context.GetType ().Name + "] ";
	}
}
