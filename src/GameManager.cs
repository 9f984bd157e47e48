using UnityEngine;
using System.Collections;

/// <summary>
/// Race controller: starts the racers, counts the finishers, stores the player's result and
/// handles the race buttons.
/// </summary>
public class GameManager : MonoBehaviour 
{
	public static GameManager instance;
	
	public int lapsNum = 3;
	public RacerPosition[] racers;
	public GameObject bonusEffect;
	
	int finishedCount;
	float startTime;
	
	string[] records = {GameSettings.CIRCUIT1_RECORD, GameSettings.CIRCUIT2_RECORD, GameSettings.CIRCUIT3_RECORD};
	
	void Start() 
	{
		instance = this;
		
		AudioListener.volume = PlayerPrefs.GetInt(GameSettings.SOUND);
		
		StartCoroutine("InitRace");
	}
	
	IEnumerator InitRace()
	{
		// One frame later every racer has run its own Start.
		yield return null;
		
		foreach(RacerPosition racer in racers)
		{
			racer.StartRace();
		}
		
		startTime = Time.time;
	}
	
	public void CarFinished(bool isPlayer)
	{
		finishedCount++;
		
		if(isPlayer)
		{
			int circuit = PlayerPrefs.GetInt(GameSettings.CIRCUIT_SELECTED);
			int time = (int)(Time.time - startTime);
			
			PlayerPrefs.SetInt(GameSettings.LAST_CIRCUIT,circuit);
			PlayerPrefs.SetInt(GameSettings.LAST_CIRCUIT_POSITION,finishedCount);
			PlayerPrefs.SetInt(GameSettings.LAST_CIRCUIT_TIME,time);
			
			int record = PlayerPrefs.GetInt(records[circuit-1]);
			
			if(record == 0 || time < record)
			{
				PlayerPrefs.SetInt(records[circuit-1],time);
			}
			
			// A win unlocks the next circuit.
			if(finishedCount == 1 && circuit < 3)
			{
				PlayerPrefs.SetInt(circuit == 1 ? GameSettings.CIRCUIT2_AVAILABLE : GameSettings.CIRCUIT3_AVAILABLE,1);
			}
			
			PlayerPrefs.SetInt(GameSettings.IS_FINAL,1);
			
			Application.LoadLevel("home");
		}
	}
	
	public void BtnAction(string btnName) 
	{
		switch(btnName)
		{
			case "BtnBack":
				Application.LoadLevel("home");
				break;
				
			case "BtnSound":
				int sound = (PlayerPrefs.GetInt(GameSettings.SOUND)==0) ? 1 : 0;
				
				PlayerPrefs.SetInt(GameSettings.SOUND,sound);
				AudioListener.volume = sound;
				break;
		}
	}
	
	/// <summary>
	/// Shows the bonus effect for the 3 seconds that a bonus lasts.
	/// </summary>
	public void AddShader()
	{
		StartCoroutine("ShowBonus");
	}
	
	IEnumerator ShowBonus()
	{
		bonusEffect.SetActiveRecursively(true);
		
		yield return new WaitForSeconds(3);
		
		bonusEffect.SetActiveRecursively(false);
	}
}
