/*
 * Tests the race scene, reached through the menu as a player would reach it. Each "pass" line
 * moves a racer onto path nodes by name and sends a trigger hit for each, one frame apiece. Lap
 * names all 20 nodes in order, so three copies make the three laps set by GameManager's lapsNum
 * default.
 */
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	const string Lap = " 1 2 3 4 5 6 7 8 9 10 11 12 13 14 15 16 17 18 19 20";

	static RacerPosition Racer(string name)
	{
		return Obj(name).GetComponent<RacerPosition>();
	}

	static CarControl Car(string name)
	{
		return Obj(name).GetComponent<CarControl>();
	}

	/// <summary>The race for circuit 1 as the menu's BtnStartGame opens it.</summary>
	static void OpenRace()
	{
		Boot();
		Type("click BtnCompetition", "click BtnPers", "click BtnCircuit", "click BtnStartGame");
	}

	/// <summary>That race once it has started.</summary>
	static void StartRace()
	{
		OpenRace();
		// One more frame is needed because GameManager's InitRace yields once before starting the
		// racers.
		Type("wait 0.1");
	}

	[Fact]
	public void AiRacersStayIdleUntilTheRaceStarts()
	{
		OpenRace();
		Assert.False(Obj("AI1").GetComponent<AIMotorMapping>().enabled || Obj("AI1").GetComponent<AIRespawnController>().enabled);
		Type("wait 0.1");
		Assert.True(Obj("AI1").GetComponent<AIMotorMapping>().enabled && Obj("AI1").GetComponent<AIRespawnController>().enabled);
	}

	[Fact]
	public void FinishedRacersStopAndThePlayersResultShowsOnTheMenu()
	{
		StartRace();
		Type("pass AI1" + Lap + Lap + Lap);
		Assert.True(Racer("AI1").isFinished && !Obj("AI1").GetComponent<AIMotorMapping>().enabled);
		Assert.Equal("finish", Obj("AI1").GetComponent<Animation>().clip);
		Assert.True(Car("AI1").brakeInput == 1 && !Car("AI1").readUserInput);
		// GameManager truncates the elapsed seconds to an int. The frames played from the start of
		// the race to the player's last hit come to 21.
		Type("wait 10", "pass Player" + Lap + Lap + Lap);
		Assert.Equal("home", Engine.level);
		// AI1 finished first, so the player is second, and second place unlocks nothing.
		Assert.Equal(2, Pref(GameSettings.LAST_CIRCUIT_POSITION));
		Assert.Equal(1, Pref(GameSettings.LAST_CIRCUIT));
		Assert.Equal(21, Pref(GameSettings.LAST_CIRCUIT_TIME));
		Assert.Equal(21, Pref(GameSettings.CIRCUIT1_RECORD));
		Assert.Equal(0, Pref(GameSettings.CIRCUIT2_AVAILABLE));
		Assert.True(Obj("Panel5").active);
		Assert.Equal("2", MenuManager.instance.txtPositions[0].text);
		Assert.Equal("00' 21\"", MenuManager.instance.txtTime[0].text);
	}

	[Fact]
	public void AWinUnlocksTheNextCircuitAndKeepsALowerRecord()
	{
		StartRace();
		// A record of 5 seconds is below any time this race can take, so it is kept.
		PlayerPrefs.SetInt(GameSettings.CIRCUIT1_RECORD, 5);
		Type("pass Player" + Lap + Lap + Lap);
		Assert.Equal(1, Pref(GameSettings.LAST_CIRCUIT_POSITION));
		Assert.Equal(5, Pref(GameSettings.CIRCUIT1_RECORD));
		Assert.Equal(1, Pref(GameSettings.CIRCUIT2_AVAILABLE));
		Assert.True(Obj("Panel6").active && Obj("Circuit2").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void ALapCountsOnlyFromNode1AndThroughEveryCheckpointWindow()
	{
		StartRace();
		// The run begins at node 16 without passing node 1, so the racer is not yet initialised.
		Type("pass Player 16 17 18 19 20");
		Assert.False(Racer("Player").isInit);
		// Node 11 is skipped here and the lap still counts, which the test's checkpoint window
		// allows.
		Type("pass Player 1 2 3 4 5 6 7 8 9 10 12 13 14 15 16 17 18 19 20");
		Assert.Equal(1, Racer("Player").laps);
		Type("pass Player" + Lap);
		Assert.Equal(2, Racer("Player").laps);
	}

	[Fact]
	public void DrivingBackwardsSetsWrongWayAndForwardsClearsIt()
	{
		StartRace();
		Type("pass Player 1 2 3 4 5 4 3 2 1");
		Assert.True(Racer("Player").isWrongDirection);
		Type("pass Player 2");
		Assert.False(Racer("Player").isWrongDirection);
	}

	[Fact]
	public void PlayersBonusBoostsForThreeSecondsAndShowsItsEffect()
	{
		StartRace();
		Type("pass Player Bonus");
		// The boost adds 4 to both the motor peak and the top speed: 10 becomes 14 and 30 becomes
		// 34.
		Assert.True(Car("Player").motorPerformancePeak == 14 && Car("Player").maxSpeed == 34);
		Assert.True(!Obj("Bonus").active && Obj("BonusEffect").active);
		// At 2.8 seconds after the pickup the boost still holds, and at 3.0 seconds both values
		// are back to base.
		Type("wait 2.8");
		Assert.Equal(14, Car("Player").motorPerformancePeak);
		Type("wait 0.2");
		Assert.True(Car("Player").motorPerformancePeak == 10 && Car("Player").maxSpeed == 30);
		Assert.False(Obj("BonusEffect").active);
	}

	[Fact]
	public void AnAiRacersPickupChangesNothing()
	{
		StartRace();
		Type("pass AI1 Bonus");
		// An AI racer's pickup leaves the bonus in place and the effect hidden.
		Assert.True(Car("AI1").motorPerformancePeak == 10 && Obj("Bonus").active && !Obj("BonusEffect").active);
	}

	[Fact]
	public void SnowFollowsThePlayerSevenUnitsAbove()
	{
		StartRace();
		Type("pass Player 5");
		Vector3 node = Obj("5").transform.position;
		// The snow's expected position is the player's node raised by 7 on y.
		Assert.Equal(new Vector3(node.x, node.y + 7, node.z), Obj("Snow").transform.position);
	}

	[Fact]
	public void RaceButtonsFlipSoundAndGoHome()
	{
		StartRace();
		Type("click BtnSound");
		Assert.True(Pref(GameSettings.SOUND) == 0 && AudioListener.volume == 0);
		Type("click BtnSound");
		Assert.True(Pref(GameSettings.SOUND) == 1 && AudioListener.volume == 1);
		Type("click BtnBack");
		Assert.Equal("home", Engine.level);
	}
}
