using UnityEngine;

public class ObjectRotator : MonoBehaviour {
		
	public float speed = 2f;

	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Speed is in degrees per second around the local Y axis.
		float newRotationY = transform.localEulerAngles.y + Time.deltaTime*speed;
		
		transform.localEulerAngles = new Vector3( 0, newRotationY , 0);
	
	}
	
	/// <summary>
	/// Used by MenuBtnPers so a deselected rider goes back to facing forward.
	/// </summary>
	public void reset()
	{
		transform.localEulerAngles = Vector3.zero;
	}
}
