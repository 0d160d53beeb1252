/*
 * Registers default cInput bindings for mouse, keyboard and gamepad at Awake, then applies any
 * configuration saved in PlayerPrefs over them. Each key gets one or two inputs. Each axis is
 * built from two keys defined earlier, the negative key first and the positive key second.
 */
using UnityEngine;

public class InputSetup : MonoBehaviour {

	private void Awake () {
		// Initialises cInput before any binding, so the defaults below are defined on it.
		cInput.Init();
		
		// Mouse
		cInput.SetKey("Mouse: Interact", "Mouse0");
		cInput.SetKey("Mouse: Toggle Inventory", "Mouse Wheel Up"   , "Mouse Wheel Down");
		
		// Keyboard
		cInput.SetKey("Keyboard: Back", "Escape");
		// Drop Item sits in the keyboard group but is bound to the right mouse button.
		cInput.SetKey("Keyboard: Drop Item", "Mouse1");
		
		cInput.SetKey("Keyboard: Toggle Menu", "P");
		cInput.SetKey("Keyboard: Toggle Inventory", "I", "E");
		cInput.SetKey("Keyboard: Toggle Diary", "M", "Q");
		
		cInput.SetKey("Keyboard: Show Hotspot", "Space");
		
		cInput.SetKey("Keyboard: Move Left", "LeftArrow", "A");
		cInput.SetKey("Keyboard: Move Right", "RightArrow", "D");
		cInput.SetKey("Keyboard: Move Up", "UpArrow", "W");
		cInput.SetKey("Keyboard: Move Down", "DownArrow", "S");
		
		// Axes refer to the key names defined above, so those SetKey calls must come first; Left
		// and Down give the negative direction.
		cInput.SetAxis("Keyboard: Move Horizontal", "Keyboard: Move Left", "Keyboard: Move Right");
		cInput.SetAxis("Keyboard: Move Vertical", "Keyboard: Move Down", "Keyboard: Move Up");
		
		
		// Gamepad
		cInput.SetKey("Gamepad: Interact", "JoystickButton0");
		cInput.SetKey("Gamepad: Back", "JoystickButton1");
		cInput.SetKey("Gamepad: Toggle Inventory", "JoystickButton3");
		cInput.SetKey("Gamepad: Toggle Menu", "JoystickButton7");
		cInput.SetKey("Gamepad: Toggle Diary", "JoystickButton5");
		
		cInput.SetKey("Gamepad: Show Hotspot", "JoystickButton4");
		
		// Each gamepad direction takes a primary stick axis and a second axis as its alternate
		// input.
		cInput.SetKey("Gamepad: Move Left", "Joy1 Axis 1-", "Joy1 Axis 6-");
		cInput.SetKey("Gamepad: Move Right", "Joy1 Axis 1+", "Joy1 Axis 6+");
		// Up pairs axis 2 negative with axis 7 positive, so the two vertical inputs use opposite
		// signs.
		cInput.SetKey("Gamepad: Move Up", "Joy1 Axis 2-", "Joy1 Axis 7+");
		cInput.SetKey("Gamepad: Move Down", "Joy1 Axis 2+", "Joy1 Axis 7-");
		cInput.SetKey("Gamepad: Select Left", "Joy1 Axis 4-");
		cInput.SetKey("Gamepad: Select Right", "Joy1 Axis 4+");
		cInput.SetKey("Gamepad: Select Up", "Joy1 Axis 5-");
		cInput.SetKey("Gamepad: Select Down", "Joy1 Axis 5+");
		
		cInput.SetAxis("Gamepad: Move Horizontal", "Gamepad: Move Left", "Gamepad: Move Right");
		cInput.SetAxis("Gamepad: Move Vertical", "Gamepad: Move Down", "Gamepad: Move Up");
		cInput.SetAxis("Gamepad: Select Horizontal", "Gamepad: Select Left", "Gamepad: Select Right");
		cInput.SetAxis("Gamepad: Select Vertical", "Gamepad: Select Down", "Gamepad: Select Up");
		
		// PlayerPrefs returns an empty string for a missing key, so only a saved configuration
		// replaces the defaults.
		string inputConfig = PlayerPrefs.GetString("inputConfig");
		if(inputConfig !=  string.Empty){
			cInput.LoadExternal(inputConfig);
		}
	}
}
