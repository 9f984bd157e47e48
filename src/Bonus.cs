using UnityEngine;

/// <summary>
/// A bonus pickup; RacerPosition sends Hit when the player takes it.
/// </summary>
public class Bonus : MonoBehaviour 
{
	void Hit()
	{
		gameObject.SetActiveRecursively(false);
	}
}
