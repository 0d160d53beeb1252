/*
 * Settings tab for key bindings. The constructor registers default config entries on the launcher,
 * and init restores saved bindings into cInput along with the gamepad flag. drawContent lists each
 * action with its primary and secondary key for rebinding, and exit writes both back. The flag is
 * held locally between init and exit, so changes reach the launcher only when exit runs.
 */
using UnityEngine;

public class TabInput:ITab
{
	//Tab name
	private string name = "Input";
	//scroll-panel
	private Vector2 _scrollPosition = new Vector2();

	//save data container
	private ALauncher myLauncher;
	private bool autodetection;


	public TabInput (ALauncher inLauncher)
	{
		myLauncher = inLauncher;

		//add config parameters
		myLauncher.addConfigValue<string>("inputConfig", string.Empty);
		// Stored as an int, with 1 meaning enabled.
		myLauncher.addConfigValue<int>("obdalor_autodetection", 1);
	}

	public void init ()
	{
		//load saved inputs
		string inputConfig = myLauncher.getConfigValue<string>("inputConfig");
		// An empty string is the default registered in the constructor and means nothing was
		// saved, so cInput keeps its current bindings.
		if (inputConfig != string.Empty) {
			cInput.LoadExternal(inputConfig);
		}

		//saved autodetection
		autodetection = myLauncher.getConfigValue<int>("obdalor_autodetection") == 1? true:false;
	}

	public void drawContent (Rect inPos)
	{
		//Draw graphics for content
		GUILayout.BeginArea (inPos);
		GUILayout.BeginVertical ();
		
		
		GUILayout.Space (50);
		GUILayout.BeginHorizontal ();
		GUILayout.Space (50);

		// The header row sits outside the scroll view, so it stays visible while the bindings
		// scroll.
		GUILayout.Label ("Action", "label_big", GUILayout.Width (200));
		GUILayout.Label ("Primary", "label_big", GUILayout.Width (200));
		GUILayout.Label ("Secondary", "label_big", GUILayout.Width (200));
		GUILayout.Space (50);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal ();
		_scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
		GUILayout.Space (10);

		// Column 0 of cInput.GetText is the action name, column 1 the primary key and column 2 the
		// secondary key.
		for (int i = 0; i < cInput.length; i++) {
			GUILayout.BeginHorizontal ();
			GUILayout.Space (50);
			GUILayout.Label (cInput.GetText (i, 0), GUILayout.Width (200));


			// Slots bound to Escape are shown as inactive labels and cannot be rebound here.
			if (cInput.GetText (i, 1) == "Escape") {
				GUILayout.Label (cInput.GetText (i, 1), "button_inactive", GUILayout.Width (200));
			} else if (GUILayout.Button (cInput.GetText (i, 1), GUILayout.Width (200)) && Input.GetMouseButtonUp (0)) {
				cInput.ChangeKey (i, 1);
			}

			if (cInput.GetText (i, 2) == "Escape") {
				GUILayout.Label (cInput.GetText (i, 2), "button_inactive", GUILayout.Width (200));
			} else if (GUILayout.Button (cInput.GetText (i, 2), GUILayout.Width (200)) && Input.GetMouseButtonUp (0)) {
				cInput.ChangeKey (i, 2);
			}
			GUILayout.Space (50);
			GUILayout.EndHorizontal ();
		}

		GUILayout.BeginHorizontal ();
		GUILayout.Space (50);
		GUILayout.Label ("Gamepad auto detection enabled:", GUILayout.Width (200));
		autodetection = GUILayout.Toggle(autodetection, string.Empty, GUILayout.Width (20), GUILayout.Height (20));
		GUILayout.Space (10);
		GUILayout.EndHorizontal ();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal ();
		GUILayout.Space (50);
		GUILayout.Label (string.Empty, GUILayout.Width (200));
		GUILayout.Label (string.Empty, GUILayout.Width (200));
		if (GUILayout.Button ("Reset to Defaults", GUILayout.Width (200)) && Input.GetMouseButtonUp (0)) {
			// Also turns gamepad auto detection back on, matching the default of 1 registered in
			// the constructor.
			cInput.ResetInputs ();
			autodetection = true;
		}
		GUILayout.Space (10);
		GUILayout.EndHorizontal ();
		GUILayout.Space (50);
		GUILayout.EndScrollView ();
		GUILayout.Space (50);
		GUILayout.EndHorizontal ();
		GUILayout.EndVertical ();
		GUILayout.EndArea ();
	}

	public void drawTitle (Rect inPos, bool inActive)
	{
		//draw tab-button, active if tab is active
		if (inActive) {
			if (GUI.Button (inPos, name, "tab_activ")) {
				myLauncher.setActiveTab (this);
			}
		} else {
			if (GUI.Button (inPos, name)) {
				myLauncher.setActiveTab (this);
			}
		}
	}

	public void exit ()
	{
		// Saved under the key that init reads and passes to LoadExternal.
		myLauncher.setConfigValue<string> ("inputConfig", cInput.externalInputs);
		myLauncher.setConfigValue<int>("obdalor_autodetection", autodetection ? 1 : 0);
	}
}
