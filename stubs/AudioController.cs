// Stand-in for the audio toolkit's AudioController: a plain stand-in that plays nothing and prints
// the name of the sound that the game asks for.
using UnityEngine;

public static class AudioController
{
	public static void Play (string audioID)
	{
		Debug.Log ("AudioController.Play: " + audioID);
	}
}
