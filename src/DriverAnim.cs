using UnityEngine;

/// <summary>
/// The rider's animation on a racer.
/// </summary>
public class DriverAnim : MonoBehaviour 
{
	public void Finish()
	{
		animation.Play("finish");
	}
}
