// Stand-in for the vehicle-physics and AI-driver packages (not the packages themselves): the
// fields that RacerPosition sets and the behaviours that it enables and disables; no physics.
using UnityEngine;

public class CarControl : MonoBehaviour
{
	public float motorPerformancePeak;
	public float maxSpeed;
	public float brakeInput;
	public float motorInput;
	// -1 reverse, 1 forward.
	public int gearInput;
	public bool readUserInput = true;
}

public class AIMotorMapping : MonoBehaviour
{
}

public class AIRespawnController : MonoBehaviour
{
}
