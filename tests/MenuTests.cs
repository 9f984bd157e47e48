/*
 * Tests the home menu by feeding it player commands and then checking MenuManager's fields,
 * objects looked up by name, and PlayerPrefs. Boot loads start and then home, and leaves the
 * launch defaults in the prefs. Tests that need other prefs set them after Boot and reopen home
 * with Open, so the menu reads them as it builds. Obj returns null for a name that has been
 * destroyed, and a null or destroyed object counts as false.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static MenuManager Menu { get { return MenuManager.instance; } }

	[Fact]
	public void MenuOpensOnPanel0WithCircuit1SelectedAndTheOthersLocked()
	{
		Boot();
		Assert.Equal(1, Menu.GetComponent<AudioSource>().volume);
		Assert.Equal("btnSound", Menu.btnSound.spriteName);
		Assert.Equal(1, Pref(GameSettings.CIRCUIT_SELECTED));
		Assert.Equal(Menu.circuitSelectedColor, Menu.circuitsSprite[0].color);
		Assert.True(Menu.circuitsLocks[0].enabled && Menu.circuitsLocks[1].enabled);
		// Locked circuits have their colliders off, so a click on them does nothing, since Command
		// checks enabled.
		Assert.False(Obj("Circuit2").GetComponent<Collider>().enabled || Obj("Circuit3").GetComponent<Collider>().enabled);
		Assert.Equal(string.Empty, Menu.txtTimeRecords[0].text);
		Assert.True(Obj("Panel0").active && !Obj("Panel1").active && !Obj("Panel7").active);
		// Android is not a web platform, so the store links stay and the fullscreen button is
		// removed.
		Assert.True(Obj("Link1") && !Obj("BtnFullscreen"));
	}

	[Fact]
	public void MenuFollowsSoundOffRecordsAndUnlockedCircuits()
	{
		Boot();
		PlayerPrefs.SetInt(GameSettings.SOUND, 0);
		// 125 seconds is expected as "02' 05\"": 125 / 60 = 2 minutes and 125 % 60 = 5 seconds,
		// each shown with two digits.
		PlayerPrefs.SetInt(GameSettings.CIRCUIT1_RECORD, 125);
		// Only circuit 3 is unlocked, so its lock (index 1) goes off while circuit 2's lock (index
		// 0) stays on.
		PlayerPrefs.SetInt(GameSettings.CIRCUIT3_AVAILABLE, 1);
		Open("home");
		Assert.Equal(0, Menu.GetComponent<AudioSource>().volume);
		Assert.Equal("btnNoSound", Menu.btnSound.spriteName);
		Assert.Equal(new[] { "02' 05\"", string.Empty }, new[] { Menu.txtTimeRecords[0].text, Menu.txtTimeRecords[1].text });
		Assert.True(Menu.circuitsLocks[0].enabled && !Menu.circuitsLocks[1].enabled);
		Assert.True(Obj("Circuit3").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void StoreLinksOpenTheirUrlsAndWebPlatformsSwapThemForFullscreen()
	{
		Boot();
		Type("click Link1", "click Link2");
		Assert.Contains("OpenURL https://play.google.com/", log.ToString());
		Assert.Contains("OpenURL https://itunes.apple.com/", log.ToString());
		// Booting again on a web platform rebuilds both scenes. This time the links are removed
		// and the fullscreen button stays.
		Boot(RuntimePlatform.OSXWebPlayer);
		Assert.True(!Obj("Link1") && !Obj("Link2"));
		Type("click BtnFullscreen");
		Assert.True(Screen.fullScreen);
	}

	[Fact]
	public void BannerStaysHiddenWhenTheFeedIsUnreachableAndOpensNothing()
	{
		Boot();
		// With feed null the local server drops the connection. The test waits until an
		// XmlException appears in the log, where Engine's coroutine step writes exceptions by
		// type.
		Until(() => log.ToString().Contains("XmlException"));
		Assert.Contains("XmlException", log.ToString());
		Assert.False(Menu.banner.renderer.enabled);
		Type("click Banner");
		Assert.True(Obj("Banner"));
		Assert.DoesNotContain("OpenURL", log.ToString());
	}

	[Fact]
	public void BannerHolderIsRemovedWhenTheFeedParses()
	{
		// The feed is set before Boot so that the menu's first request gets this answer.
		feed = "<banners><banner/></banners>";
		Boot();
		Assert.True(Obj("Banner") && !Menu.banner.renderer.enabled);
		Until(() => !Obj("Banner"));
		Assert.False(Obj("Banner"));
	}

	[Fact]
	public void NavigationShowsOnePanelAndTheVehicleSelectorOnPanel2Only()
	{
		Boot();
		Type("click BtnInstructions");
		Assert.True(Obj("Panel1").active && !Obj("Panel0").active);
		Type("click BtnBack", "click BtnCompetition");
		// The first snowmobile is the one shown when no vehicle has been chosen.
		Assert.True(Obj("Panel2").active && Obj("VehicleSelector").active && Obj("Snowmobile1").active && !Obj("Snowmobile2").active);
		Type("click BtnPers");
		Assert.True(Obj("Panel3").active && !Obj("Panel2").active && !Obj("VehicleSelector").active);
		Type("click BtnCircuit");
		Assert.True(Obj("Panel4").active && !Obj("Panel3").active);
	}

	[Fact]
	public void VehicleChoiceIsStoredAndShownAlone()
	{
		Boot();
		Type("click BtnCompetition", "click Vehicle3");
		// Vehicle3 stores 2: the vehicle pref is zero-based. The circuit pref, by contrast, starts
		// at 1.
		Assert.Equal(2, Pref(GameSettings.SELECTED_VEHICLE));
		Assert.True(Obj("Snowmobile3").active && !Obj("Snowmobile1").active && !Obj("Snowmobile4").active);
	}

	[Fact]
	public void ChosenRiderIsFullSizeAndSpinsWhileTheOthersShrinkAndStop()
	{
		Boot();
		Type("click BtnCompetition", "click BtnPers", "wait 1");
		Assert.True(Obj("Pers1").GetComponent<ObjectRotator>().enabled && Obj("Pers1").transform.localEulerAngles.y > 0);
		// 0.7 is the expected scale of a rider that is not chosen.
		Assert.Equal(0.7f, Obj("Pers2").transform.localScale.x);
		Type("click Pers3", "wait 1");
		Assert.Equal(2, Pref(GameSettings.SELECTED_PERS));
		Assert.Equal(Vector3.one, Obj("Pers3").transform.localScale);
		Assert.True(Obj("Pers3").transform.localEulerAngles.y > 0);
		Assert.Equal(0.7f, Obj("Pers1").transform.localScale.x);
		Assert.Equal(Vector3.zero, Obj("Pers1").transform.localEulerAngles);
		Assert.False(Obj("Pers1").GetComponent<ObjectRotator>().enabled);
	}

	[Fact]
	public void CircuitChoiceIsStoredAndHighlightedAloneAndLockedOnesCantBeClicked()
	{
		Boot();
		PlayerPrefs.SetInt(GameSettings.CIRCUIT3_AVAILABLE, 1);
		Open("home");
		Type("click BtnCompetition", "click BtnPers", "click BtnCircuit", "click Circuit2");
		// Circuit 2 is still locked, so the click is ignored and the selection stays 1.
		Assert.Equal(1, Pref(GameSettings.CIRCUIT_SELECTED));
		Type("click Circuit3");
		Assert.Equal(3, Pref(GameSettings.CIRCUIT_SELECTED));
		Assert.Equal(Menu.circuitSelectedColor, Menu.circuitsSprite[2].color);
		Assert.Equal(Color.white, Menu.circuitsSprite[0].color);
	}

	[Fact]
	public void StartRepeatAndNextGameLoadTheRaceForTheirCircuit()
	{
		Boot();
		Type("click BtnCompetition", "click BtnPers", "click BtnCircuit", "click BtnStartGame");
		Assert.Equal("LevelLoader", Engine.level);
		Assert.Equal(1, Pref(GameSettings.CIRCUIT_SELECTED));
		foreach(string button in new[] { "BtnRepeat", "BtnNextGame" })
		{
			// Last circuit 2 with position 1 opens panel 6, which holds both buttons. Panel 5's
			// BtnRepeat is inactive, so Find picks panel 6's. After BtnNextGame the selection
			// becomes 3.
			PlayerPrefs.SetInt(GameSettings.IS_FINAL, 1);
			PlayerPrefs.SetInt(GameSettings.LAST_CIRCUIT_POSITION, 1);
			PlayerPrefs.SetInt(GameSettings.LAST_CIRCUIT, 2);
			Open("home");
			Type("click " + button);
			Assert.Equal("LevelLoader", Engine.level);
		}
		Assert.Equal(3, Pref(GameSettings.CIRCUIT_SELECTED));
	}

	[Fact]
	public void SoundButtonFlipsSoundVolumeAndSprite()
	{
		Boot();
		Type("click BtnSound");
		Assert.Equal(0, Pref(GameSettings.SOUND));
		Assert.Equal(0, Menu.GetComponent<AudioSource>().volume);
		Assert.Equal("btnNoSound", Menu.btnSound.spriteName);
		Type("click BtnSound");
		Assert.Equal(1, Menu.GetComponent<AudioSource>().volume);
		Assert.Equal("btnSound", Menu.btnSound.spriteName);
	}

	/// <summary>
	/// Each row gives a finishing position, a circuit and the panel expected: second on circuit 1
	/// gives panel 5, a win on circuit 2 gives panel 6, and a win on circuit 3 gives panel 7. The
	/// labels are read at index panel - 5, and 75 seconds is expected as "01' 15\"".
	/// </summary>
	[Theory]
	[InlineData(2, 1, 5)]
	[InlineData(1, 2, 6)]
	[InlineData(1, 3, 7)]
	public void AfterARaceTheMenuOpensOnTheResultPanel(int position, int circuit, int panel)
	{
		Boot();
		PlayerPrefs.SetInt(GameSettings.IS_FINAL, 1);
		PlayerPrefs.SetInt(GameSettings.LAST_CIRCUIT_POSITION, position);
		PlayerPrefs.SetInt(GameSettings.LAST_CIRCUIT, circuit);
		PlayerPrefs.SetInt(GameSettings.LAST_CIRCUIT_TIME, 75);
		Open("home");
		Assert.True(Obj("Panel" + panel).active && !Obj("Panel0").active);
		Assert.Equal(position + string.Empty, Menu.txtPositions[panel - 5].text);
		Assert.Equal("01' 15\"", Menu.txtTime[panel - 5].text);
		Assert.Equal(0, Pref(GameSettings.IS_FINAL));
	}

	[Fact]
	public void CameraAndModelFitTheScreenWidth()
	{
		// The expected values follow 1024 / width for the camera (2048 gives 0.5, 512 gives 2) and
		// width / 1024 for the model's scale (2048 gives 2). The camera refits within the one
		// frame that "wait 0.1" plays.
		Boot(RuntimePlatform.Android, 2048);
		Assert.Equal(0.5f, Obj("Camera").GetComponent<Camera>().orthographicSize);
		Assert.Equal(2f, Obj("Menu3D").transform.localScale.x);
		Screen.width = 512;
		Type("wait 0.1");
		Assert.Equal(2f, Obj("Camera").GetComponent<Camera>().orthographicSize);
	}
}
