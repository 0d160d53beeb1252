using UnityEngine;

// A camera transition that the GUI camera plays between its states.
public class Cutscene : MonoBehaviour
{
}
