/*
 * Registers as Manager.settings on Awake; setting controllerEnabled to a new value raises
 * eInputChange, while setting the same value raises nothing.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
	public delegate void InputChangeHandler (Settings settings);

	public event InputChangeHandler eInputChange = delegate {};

	public bool hotspotsEnabled = true;
	private bool _controllerEnabled = false;

	public bool controllerEnabled {
		get { return _controllerEnabled; }
		set {
			if (_controllerEnabled != value) {
				_controllerEnabled = value;
				eInputChange (this);
			}
		}
	}

	public void Awake ()
	{
		Manager.settings = this;
	}
}
