using UnityEngine;

/// <summary>
/// Keeps this object 7 units above the target each frame.
/// </summary>
public class SnowFollow : MonoBehaviour 
{
	public Transform target;
		
	void Start() 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position = new Vector3(target.position.x,target.position.y+7,target.position.z);	
	}
}
