using UnityEngine;

/// <summary>
/// Resets saved settings to defaults at launch, then loads the home scene.
/// </summary>
public class StartConfig : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{
		PlayerPrefs.SetInt(GameSettings.IS_FINAL,0);
		PlayerPrefs.SetInt(GameSettings.SOUND,1);
		
		PlayerPrefs.SetInt(GameSettings.SELECTED_VEHICLE,0);
		PlayerPrefs.SetInt(GameSettings.SELECTED_PERS,0);
		
		Application.LoadLevel("home");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
