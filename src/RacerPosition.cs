/*
 * Tracks a racer around a track whose path nodes are triggers named by number, counting laps,
 * detecting the finish and, for the player, spotting wrong-way driving. A racer with an
 * AIRespawnController is treated as AI, and its driving stays disabled until StartRace. For the
 * player, Bonus triggers give a boost that NormalMode removes after three seconds.
 */
using UnityEngine;
using System.Collections;

public class RacerPosition : MonoBehaviour 
{
	public GameObject racePath;
	public float lapPercent;
	
	float lastLapPercent;
	
	int percentCounter;
	
	/// <summary>
	/// Flags for checkpoints between 25–35%, 50–60% and 75–85% of the lap. All three must be set
	/// before the last node counts as a lap, and they are cleared on each lap.
	/// </summary>
	bool[] isRightCircuit = new bool[3];
	int racePathCount;
	
	public bool isWrongDirection;
	public bool isInit;
	
	public int laps = 1;
	
	public AIMotorMapping aiMotorMapping;
	public AIRespawnController aiRespawn;
	public CarControl carControl;
	public DriverAnim driverAnim;
	
	
	float bonusForce = 4f;
	
	public bool isFinished;
		
	void Start() 
	{	
		racePathCount = racePath.transform.childCount;
		
		aiMotorMapping = GetComponent<AIMotorMapping>();
		aiRespawn = GetComponent<AIRespawnController>();
		carControl = GetComponent<CarControl>();
		driverAnim = GetComponent<DriverAnim>();
		
		
		if(aiRespawn) 
		{
			aiRespawn.enabled = false;	
			aiMotorMapping.enabled = false;	
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	public void StartRace()
	{
		if(aiRespawn) 
		{
			aiRespawn.enabled = true;	
			aiMotorMapping.enabled = true;	
		}	
	}

	/// <summary>
	/// Subtracts exactly what the bonus added, so overlapping bonuses stack and unwind one at a
	/// time.
	/// </summary>
	IEnumerator NormalMode()
	{
		yield return new WaitForSeconds(3);
		
		carControl.motorPerformancePeak-=bonusForce;
		carControl.maxSpeed-=bonusForce;
		
	}
		
		
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Bonus")
		{
			if(!aiRespawn)
			{
				Debug.Log("BONUS");	
				
				carControl.motorPerformancePeak+=bonusForce;
				carControl.maxSpeed+=bonusForce;
				
				other.gameObject.SendMessage("Hit");
				StartCoroutine("NormalMode");
				
				
				GameManager.instance.AddShader();
			}
			
		}
		else if(!isFinished)
		{
			// Every non-bonus trigger name has to parse as an integer, or int.Parse throws. For
			// example, node 15 of 20 gives a lapPercent of 0.75.
			int pathNode = int.Parse(other.name);
	
			lapPercent = (float)pathNode/racePathCount;
		
			// Progress is ignored until node 1 has been touched once.
			if(!isInit && pathNode == 1)
			{
				isInit = true;	
			}
		
			if(isInit)
			{
				if(lapPercent > 0.25f && lapPercent < 0.35f && !isRightCircuit[0])
				{
					isRightCircuit[0] = true;
				}
				if(lapPercent > 0.50f && lapPercent < 0.6f && !isRightCircuit[1])
				{
					isRightCircuit[1] = true;
				}	
				if(lapPercent > 0.75f && lapPercent < 0.85f && !isRightCircuit[2])
				{
					isRightCircuit[2] = true;
				}	
				
					
				// lapPercent is exactly 1 only at the node numbered the same as the child count.
				if(lapPercent == 1 && isRightCircuit[0] && isRightCircuit[1] && isRightCircuit[2])
				{
					
					lastLapPercent = 0;
					
					isRightCircuit[0] = false;
					isRightCircuit[1] = false;
					isRightCircuit[2] = false;
					
					if(laps == GameManager.instance.lapsNum)
					{
						isFinished = true;
						
						carControl.brakeInput = 1;
						carControl.motorInput = 0;
						carControl.gearInput = 1;
						
						carControl.readUserInput = false;
						
						driverAnim.Finish();	
						
						
						if(aiMotorMapping)
						{
							
							aiMotorMapping.enabled = false;
							aiRespawn.enabled = false;	
							
							GameManager.instance.CarFinished(false);
						}
						
						else
						{
							GameManager.instance.CarFinished(true);
						}

					}
					else
					{
						laps++;
					}
				}
			}
			
			

			if(!aiMotorMapping && isInit)
			{
			
				// Only every fourth node re-checks direction. A backward step under 0.3, or a jump
				// forward over 0.5 such as 0.05 to 0.95, flags wrong way unless reversing.
				if(percentCounter%4 == 0)
				{
					Debug.Log(lastLapPercent +" // "+lapPercent);
					
					bool wrongDirection = false;
					
					if(
						(lastLapPercent > lapPercent && lastLapPercent-lapPercent < 0.3f) ||
							(lapPercent-lastLapPercent > 0.5f)
						)
					{
						// A difference of -1 is the jump from the 0 set at lap end to 1, which is
						// not treated as wrong way.
						if(carControl.gearInput != -1 && lastLapPercent-lapPercent != -1)
						{
							wrongDirection = true;
						}
					}
											
					isWrongDirection = wrongDirection;
				}
				else if(
					lastLapPercent < lapPercent && 
					lapPercent-lastLapPercent < 0.5f && 
					carControl.gearInput == 1
					)
				{
					isWrongDirection = false;
				}
				
				lastLapPercent = lapPercent;
				
				percentCounter++;
			}
		}
	}
}
