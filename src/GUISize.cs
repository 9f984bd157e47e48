using UnityEngine;

/// <summary>
/// Fits the orthographic camera size to screen width relative to a 1024-pixel reference.
/// </summary>
public class GUISize : MonoBehaviour 
{
	//Variables
	private float ratio;
	
	private GUIStyle style = new GUIStyle();

	// Use this for initialization
	void Start () 
	{
	     // Example: 2048 pixels wide gives 0.5.
	     ratio = 1024f/Screen.width;
	     camera.orthographicSize = ratio;

	     style.normal.textColor = Color.black;
	} 

	// Update is called once per frame
	void Update () 
	{
		 ratio = 1024f/Screen.width;
	     camera.orthographicSize = ratio;
	}
	

	void OnGUI()
	{
		
	}
}
