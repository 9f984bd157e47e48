using UnityEngine;

/// <summary>
/// Scales the menu model by screen width over 1024.
/// </summary>
public class Menu3DSize : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{
		float ratio = Screen.width/1024f;
		
		transform.localScale = new Vector3(ratio,ratio,ratio);
		

	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
