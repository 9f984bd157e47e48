using UnityEngine;

/// <summary>
/// Forwards clicks to GameManager, using the object's name as the action key.
/// </summary>
public class GameBtn : MonoBehaviour 
{
	// Use this for initialization
	void Start() 
	{
					
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnClick() 
	{
		GameManager.instance.BtnAction(gameObject.name);
	}
}
