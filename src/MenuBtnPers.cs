/*
 * Makes the sibling character buttons act as one selection. The chosen button is shown full size
 * and spinning, and the others are shrunk and still.
 */
using UnityEngine;

public class MenuBtnPers : MonoBehaviour
{
	public ObjectRotator rot;

	float inactiveSize = 0.7f;

	// Use this for initialization
	void Start () 
	{
		rot = GetComponent<ObjectRotator>();
		
		if(gameObject.name != "Pers1")
		{
			transform.localScale = new Vector3(inactiveSize,inactiveSize,inactiveSize);
			
			rot.enabled = false;
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnClick() 
	{
		// The loop covers every child of the parent, this button included, so every choice is
		// reset before this one is enlarged.
		foreach(Transform child in transform.parent)
		{
	        child.localScale = new Vector3(inactiveSize,inactiveSize,inactiveSize);
	        
			child.gameObject.GetComponent<ObjectRotator>().reset();
			child.gameObject.GetComponent<ObjectRotator>().enabled = false; 
		}	        	

		transform.localScale = Vector3.one;
        
		MenuManager.instance.MenuBtnAction(gameObject.name);  
		
		
				rot.enabled = true;

	}
}
