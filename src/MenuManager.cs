/*
 * Drives the main menu. Start restores sound, circuit locks, best times and the last race result
 * from PlayerPrefs, then picks the panel to show. After that, every clicked button's name arrives
 * through MenuBtnAction on MenuManager.instance. Panels are an array indexed by activeMenuId, and
 * Goto swaps them, showing the vehicle selector together with panel 2. Choices are stored under
 * GameSettings keys in PlayerPrefs before the "LevelLoader" scene is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Start, so button clicks that go through it depend on Start having already run.
	/// </summary>
	public static MenuManager instance;	
	
	public GameObject[] panels;	
	
	public GameObject vehicleSelector;
	public GameObject[] vehicles;
	/// <summary>
	/// Index into panels of the panel now shown. Goto hides panels[activeMenuId] before switching,
	/// so it has to stay a valid index.
	/// </summary>
	public int activeMenuId;
	
	public UISprite btnSound;
	
	public UISlicedSprite[] circuitsSprite;
	public Color circuitSelectedColor;
	
	public UISlicedSprite[] circuitsLocks;
	
	public UISprite instructionSprite;
	
	public GameObject[] noMobileItems;
	public GameObject[] noWebItems;
		
	AudioSource _menuMusic;

	public UILabel[] txtPositions;
	public UILabel[] txtTime;
	public UILabel[] txtTimeRecords;
	
	
	string banner_target = string.Empty;
	
	XmlDocument bannerXML;
	
	public GameObject banner;
		
        
	// Use this for initialization
	void Start() 
	{
		instance = this;
				
		vehicleSelector.SetActiveRecursively(false);
		
		_menuMusic = GetComponent<AudioSource>();
		AudioListener.volume = 1.0f;
		
		// GetInt returns 0 for a missing key, so with no stored SOUND value the menu starts muted.
		if(PlayerPrefs.GetInt(GameSettings.SOUND) == 0)
		{
			_menuMusic.volume = 0;
			btnSound.spriteName = "btnNoSound";
		}
		else
		{
			_menuMusic.volume = 1;	
		}
		
		circuitsSprite[0].color = circuitSelectedColor;
		
		
		// Circuit 1 is preselected on every menu load, matching the first sprite highlighted just
		// above.
		PlayerPrefs.SetInt(GameSettings.CIRCUIT_SELECTED,1);
		
		// While CIRCUIT2_AVAILABLE is 0, the lock sprite at index 0 is shown and its parent's
		// collider is disabled so that button can't be clicked.
		if(PlayerPrefs.GetInt(GameSettings.CIRCUIT2_AVAILABLE) == 0)
		{
			circuitsLocks[0].enabled = true;
			circuitsLocks[0].transform.parent.collider.enabled = false;
			
			Debug.Log("CIRCUIT 1 NOT AVAILABLE");
		}
		else
		{	
			circuitsLocks[0].enabled = false;
			circuitsLocks[0].transform.parent.collider.enabled = true;
			
			Debug.Log("CIRCUIT 1 AVAILABLE");
		}
		
		if(PlayerPrefs.GetInt(GameSettings.CIRCUIT3_AVAILABLE) == 0)
		{
			circuitsLocks[1].enabled = true;
			circuitsLocks[1].transform.parent.collider.enabled = false;
			
			Debug.Log("CIRCUIT 2 NOT AVAILABLE");
		}
		else
		{	
			circuitsLocks[1].enabled = false;
			circuitsLocks[1].transform.parent.collider.enabled = true;
			
			Debug.Log("CIRCUIT 2 AVAILABLE");
		}
		
		
		
		// This check decides which list is destroyed: the matched platforms lose noWebItems, and
		// all others lose noMobileItems.
		bool isWeb = (
						Application.platform == RuntimePlatform.OSXEditor || 
						Application.platform == RuntimePlatform.WindowsWebPlayer ||
						Application.platform == RuntimePlatform.OSXWebPlayer);
		
		if(isWeb)
		{
			foreach(GameObject item in noWebItems)
			{
				Destroy(item);
			}
		}
		else
		{
			foreach(GameObject item in noMobileItems)
			{
				Destroy(item);
			}
		}
		
		// Every panel is hidden first so that only the one chosen below ends up active.
		foreach(GameObject panel in panels)
		{
			panel.SetActiveRecursively(false);
		}
		
		
		// i is the label's position and picks the record key, so labels 1 to 3 read circuits 1 to
		// 3. Any further label keeps 0 and is blanked.
		int i = 1;
		
		foreach(UILabel txtRecord in txtTimeRecords)
		{
			int tiempo = 0;
			
			if(i == 1)
			{
				tiempo = PlayerPrefs.GetInt(GameSettings.CIRCUIT1_RECORD);
			}
			
			if(i == 2)
			{
				tiempo = PlayerPrefs.GetInt(GameSettings.CIRCUIT2_RECORD);
			}
			
			if(i == 3)
			{
				tiempo = PlayerPrefs.GetInt(GameSettings.CIRCUIT3_RECORD);
			}
			
			
			
			
			// The record is whole seconds split into minutes and seconds. For example, 125 gives 2
			// and 5, shown as 02' 05".
			int minutos = tiempo/60;
			int segundos = tiempo%60;
			       
			
			string minutosS = minutos<10?"0"+minutos:minutos+string.Empty;
			string segundosS = segundos<10?"0"+segundos:segundos+string.Empty;
						
			// A time of 0 means no record is stored, so the label is cleared.
			if(tiempo != 0)
			{
				txtRecord.text = minutosS + "' " + segundosS + "\"";
			}
			else
			{
				txtRecord.text = string.Empty;
			}
			
			i++;
		}
		
		// An IS_FINAL of 1 means the menu follows a race. The result panel is then 5 when not
		// first, 6 when first, and 7 when first on circuit 3.
		if(PlayerPrefs.GetInt(GameSettings.IS_FINAL) == 1)
		{
		
		
			foreach(UILabel txtPosition in txtPositions)
			{
				txtPosition.text = PlayerPrefs.GetInt(GameSettings.LAST_CIRCUIT_POSITION)+string.Empty;
			}
			
			int tiempo = PlayerPrefs.GetInt(GameSettings.LAST_CIRCUIT_TIME);
			
			int minutos = tiempo/60;
			int segundos = tiempo%60;
			       
			string minutosS = minutos<10?"0"+minutos:minutos+string.Empty;
			string segundosS = segundos<10?"0"+segundos:segundos+string.Empty;
			
			foreach(UILabel lblTime in txtTime)
			{
				lblTime.text = minutosS + "' " + segundosS + "\"";
			}
			
			Debug.Log("LAST POSITION = "+PlayerPrefs.GetInt(GameSettings.LAST_CIRCUIT_POSITION));
			if(PlayerPrefs.GetInt(GameSettings.LAST_CIRCUIT_POSITION) == 1)
			{
				if(PlayerPrefs.GetInt(GameSettings.LAST_CIRCUIT) == 3)
				{
					activeMenuId = 7;
				}
				else
				{
					activeMenuId = 6;
				}
			}
			else
			{
				activeMenuId = 5;
			}
		}

		panels[activeMenuId].SetActiveRecursively(true);
		
		// Cleared so the result panel shows only once after a race.
		PlayerPrefs.SetInt(GameSettings.IS_FINAL,0);
		
		
		// Started by name so it runs over several frames, and the banner stays hidden meanwhile.
		StartCoroutine("LoadXML");	
		
		banner.renderer.enabled = false;
		
	}
	
	IEnumerator LoadXML()
	{
		
		string url = string.Empty;
		
		if(Application.platform == RuntimePlatform.Android)
		{
			
		url = "http://www.banner-host.example/galeria/banner/android/snowcross/xml";	
		}
		else
		{
		url = "http://www.banner-host.example/galeria/banner/iphone/snowcross/xml";	
		}
		
		WWW www = new WWW(url);
		// Yielding the WWW waits until the download finishes before its text is read.
		yield return www;
		 
		string xmlText = www.text;
	 
		XmlDocument doc = new XmlDocument();
		// A null resolver stops the parser from fetching external resources named in the
		// downloaded XML.
		doc.XmlResolver = null;
		doc.LoadXml(xmlText);
		
		// If LoadXml throws on malformed text, the coroutine stops and this destroy is skipped.
		Destroy(banner.transform.parent.gameObject);
	}


	// Update is called once per frame
	void Update () 
	{
	
	}
	
	
	/// <summary>
	/// MenuBtn and MenuBtnPers call this with the clicked object's name. Names with no case are
	/// ignored.
	/// </summary>
	public void MenuBtnAction(string btnName) 
	{
		Debug.Log(btnName);
		
		switch(btnName)
		{
			case "Banner":
				Debug.Log("BANNER");
				if(banner_target != string.Empty)
				{
					Application.OpenURL(banner_target);
				}
				break;
		
			case "BtnInstructions":
				Goto(1);
				break;
				
			case "BtnBack":
				Goto(0);
				break;
				
			// Entering the competition panel shows the first vehicle but leaves the stored
			// SELECTED_VEHICLE unchanged.
			case "BtnCompetition":
				Goto(2);
				setVehicle(0);
				break;
			
			case "Vehicle1":
				// Each vehicle button stores its zero-based index and shows that model.
				PlayerPrefs.SetInt(GameSettings.SELECTED_VEHICLE,0);
				setVehicle(0);
				break;
			case "Vehicle2":
				PlayerPrefs.SetInt(GameSettings.SELECTED_VEHICLE,1);
				setVehicle(1);
				break;
			case "Vehicle3":
				PlayerPrefs.SetInt(GameSettings.SELECTED_VEHICLE,2);
				setVehicle(2);
				break;
			case "Vehicle4":
				PlayerPrefs.SetInt(GameSettings.SELECTED_VEHICLE,3);
				setVehicle(3);
				break;
				
			case "BtnPers":
				Goto(3);
				break;
				
			case "BtnCircuit":
				Goto(4);
				break;
			
			case "Pers1":
				PlayerPrefs.SetInt(GameSettings.SELECTED_PERS,0);
				break;
			case "Pers2":
				PlayerPrefs.SetInt(GameSettings.SELECTED_PERS,1);
				break;
			case "Pers3":
				PlayerPrefs.SetInt(GameSettings.SELECTED_PERS,2);
				break;
			case "Pers4":
				PlayerPrefs.SetInt(GameSettings.SELECTED_PERS,3);
				break;
				
			// All circuit sprites are whitened before the chosen one is tinted, so one appears
			// selected. The stored circuit number is 1-based.
			case "Circuit1":
				foreach(UISlicedSprite sprite in circuitsSprite)
				{
					sprite.color = Color.white;
				}
					
				circuitsSprite[0].color = circuitSelectedColor;
				
				PlayerPrefs.SetInt(GameSettings.CIRCUIT_SELECTED,1);
				break;
				
			case "Circuit2":
				foreach(UISlicedSprite sprite in circuitsSprite)
				{
					sprite.color = Color.white;
				}
					
				circuitsSprite[1].color = circuitSelectedColor;
				
				PlayerPrefs.SetInt(GameSettings.CIRCUIT_SELECTED,2);
				break;

			case "Circuit3":
				foreach(UISlicedSprite sprite in circuitsSprite)
				{
					sprite.color = Color.white;
				}
					
				circuitsSprite[2].color = circuitSelectedColor;
				
				PlayerPrefs.SetInt(GameSettings.CIRCUIT_SELECTED,3);
				break;
				
			case "BtnStartGame":
				Application.LoadLevel("LevelLoader");
				break;
			
			case "BtnRepeat":
				// Repeat replays LAST_CIRCUIT, while Next stores LAST_CIRCUIT + 1, so 2 becomes 3.
				PlayerPrefs.SetInt(GameSettings.CIRCUIT_SELECTED,PlayerPrefs.GetInt(GameSettings.LAST_CIRCUIT));
				Application.LoadLevel("LevelLoader");
				break;
				
			case "BtnNextGame":
				PlayerPrefs.SetInt(GameSettings.CIRCUIT_SELECTED,PlayerPrefs.GetInt(GameSettings.LAST_CIRCUIT)+1);
				Application.LoadLevel("LevelLoader");
				break;
								
			case "BtnSound":
				int sound = PlayerPrefs.GetInt(GameSettings.SOUND);
				
				// Toggles between 0 and 1, and the same value doubles as the music volume.
				sound = (sound==0) ? 1 : 0;
				
				PlayerPrefs.SetInt(GameSettings.SOUND,sound);
				_menuMusic.volume = sound;
				
				btnSound.spriteName = (sound==0)?"btnNoSound":"btnSound";

				break;
				
			case "BtnFullscreen":
				Screen.fullScreen = !Screen.fullScreen;
				break;

			case "Link1":
				Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID");
				break;
				
			case "Link2":
				Application.OpenURL("https://itunes.apple.com/us/app/idYOUR_IOS_APP_ID");
				break;
		}
	}
	
	/// <summary>
	/// Deactivates every vehicle, then activates the one at vehicleId, which has to be within
	/// vehicles.
	/// </summary>
	void setVehicle(int vehicleId)
	{
		foreach(GameObject vehicle in vehicles)
		{
			vehicle.SetActiveRecursively(false);
		}
		
		
		vehicles[vehicleId].SetActiveRecursively(true);
	}
	
	
	public void Goto(int menuId)
	{
		// The vehicle selector belongs to panel 2. It is hidden when leaving panel 2 and shown on
		// entering it, so Goto(2) from panel 2 hides it and shows it again.
		panels[activeMenuId].SetActiveRecursively(false);
				
		if(activeMenuId == 2)
		{
			vehicleSelector.SetActiveRecursively(false);
		}
		
		activeMenuId = menuId;
		
		if(activeMenuId == 2)
		{
			vehicleSelector.SetActiveRecursively(true);
		}
		
		
		panels[activeMenuId].SetActiveRecursively(true);
	}
}
