/// <summary>
/// Callback signature with no arguments and no return value, like CallBackDelegate.
/// </summary>
public delegate void CutsceneCallback ();
