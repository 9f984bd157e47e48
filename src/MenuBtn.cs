using UnityEngine;

/// <summary>
/// Forwards clicks to MenuManager, using the object's name as the action key.
/// </summary>
public class MenuBtn : MonoBehaviour 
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
		MenuManager.instance.MenuBtnAction(gameObject.name);
	}
}
