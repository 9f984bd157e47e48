/*
 * Builds each scene's objects in code for Engine.Load. Start makes one config object. Home builds
 * eight panels with their buttons, labels and selectors and hands them to MenuManager's fields.
 * Race lays a 20-node ring, four racers, a bonus and the race buttons. Make, Button and Label are
 * the shared helpers. Every clickable or passable object gets a Collider, because Program.Find
 * only returns named, active objects that have one. The commands and tests look objects up by the
 * names given here, so renaming one breaks them.
 */
using System;
using UnityEngine;

/// <summary>
/// The engine's scene data, built in code: the objects of each scene and what the editor wires.
/// </summary>
public static class Scenes
{
	static GameObject Make(string name, GameObject parent)
	{
		GameObject o = new GameObject(name);
		if(parent != null)
		{
			o.transform.parent = parent.transform;
		}
		return o;
	}

	/// <summary>
	/// The behaviour T is what receives Program's OnClick. The Collider lets Find see the object,
	/// and its enabled flag decides whether a click goes through.
	/// </summary>
	static GameObject Button<T>(string name, GameObject parent) where T : MonoBehaviour, new()
	{
		GameObject o = Make(name, parent);
		o.AddComponent<T>();
		o.AddComponent<Collider>();
		return o;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Make(name, parent).AddComponent<UILabel>();
	}

	public static void Start()
	{
		new GameObject("StartConfig").AddComponent<StartConfig>();
	}

	public static void Home()
	{
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<GUISize>();
		new GameObject("Menu3D").AddComponent<Menu3DSize>();

		GameObject menu = new GameObject("MenuManager");
		menu.AddComponent<AudioSource>();
		MenuManager manager = menu.AddComponent<MenuManager>();
		// Eight panels are made, and panels 1 to 7 each get a BtnBack. Panels 5 to 7 get a
		// Position and a Time label stored at index i - 5, so Panel6's labels land in
		// txtPositions[1] and txtTime[1].
		GameObject[] panels = manager.panels = new GameObject[8];
		manager.txtPositions = new UILabel[3];
		manager.txtTime = new UILabel[3];
		for(int i = 0; i < 8; i++)
		{
			panels[i] = Make("Panel" + i, null);
			if(i > 0)
			{
				// Seven objects share the name BtnBack. Find returns the first active one, so a
				// click reaches the back button of whichever panel is active.
				Button<MenuBtn>("BtnBack", panels[i]);
			}
			if(i > 4)
			{
				manager.txtPositions[i - 5] = Label("Position", panels[i]);
				manager.txtTime[i - 5] = Label("Time", panels[i]);
			}
		}

		manager.btnSound = Button<MenuBtn>("BtnSound", null).AddComponent<UISprite>();
		manager.btnSound.spriteName = "btnSound";
		manager.noMobileItems = new GameObject[] { Button<MenuBtn>("BtnFullscreen", null) };
		manager.noWebItems = new GameObject[] { Button<MenuBtn>("Link1", panels[0]), Button<MenuBtn>("Link2", panels[0]) };
		Button<MenuBtn>("BtnInstructions", panels[0]);
		Button<MenuBtn>("BtnCompetition", panels[0]);
		// BannerImage is a child of the Banner button, so destroying the button removes the image
		// too.
		manager.banner = Make("BannerImage", Button<MenuBtn>("Banner", panels[0]));
		manager.banner.AddComponent<Renderer>();

		manager.instructionSprite = Make("Instructions", panels[1]).AddComponent<UISprite>();
		manager.instructionSprite.spriteName = "instructions";

		manager.vehicleSelector = Make("VehicleSelector", null);
		manager.vehicles = new GameObject[4];
		GameObject riders = Make("Riders", panels[3]);
		manager.circuitsSprite = new UISlicedSprite[3];
		manager.circuitSelectedColor = new Color(1, 0.8f, 0, 1);
		manager.circuitsLocks = new UISlicedSprite[2];
		manager.txtTimeRecords = new UILabel[3];
		// There are four vehicles and riders but only three circuits. Circuit i gets a sprite and
		// a record label at index i. Only circuits 2 and 3 get a lock, stored at i - 1, so Lock2
		// is circuitsLocks[0].
		for(int i = 0; i < 4; i++)
		{
			Button<MenuBtn>("Vehicle" + (i + 1), panels[2]);
			manager.vehicles[i] = Make("Snowmobile" + (i + 1), manager.vehicleSelector);
			// Each rider button carries an ObjectRotator, which the tests expect to run only for
			// the chosen rider.
			Button<MenuBtnPers>("Pers" + (i + 1), riders).AddComponent<ObjectRotator>();
			if(i < 3)
			{
				GameObject circuit = Button<MenuBtn>("Circuit" + (i + 1), panels[4]);
				manager.circuitsSprite[i] = circuit.AddComponent<UISlicedSprite>();
				manager.txtTimeRecords[i] = Label("Record" + (i + 1), panels[4]);
				if(i > 0)
				{
					manager.circuitsLocks[i - 1] = Make("Lock" + (i + 1), circuit).AddComponent<UISlicedSprite>();
				}
			}
		}
		Button<MenuBtn>("BtnPers", panels[2]);
		Button<MenuBtn>("BtnCircuit", panels[3]);
		Button<MenuBtn>("BtnStartGame", panels[4]);
		// Panels 5 and 6 both have a BtnRepeat, and only panel 6 has BtnNextGame.
		Button<MenuBtn>("BtnRepeat", panels[5]);
		Button<MenuBtn>("BtnRepeat", panels[6]);
		Button<MenuBtn>("BtnNextGame", panels[6]);
	}

	public static void Race()
	{
		GameObject path = Make("RacePath", null);
		for(int i = 1; i <= 20; i++)
		{
			GameObject node = Make(i + string.Empty, path);
			node.AddComponent<Collider>();
			// Node i sits at angle i·π/10 on a circle of radius 50, rounded to whole units. Node 5
			// (π/2) is at (50, 0, 0), node 10 (π) at (0, 0, -50) and node 20 (2π) at (0, 0, 50).
			double angle = i * Math.PI / 10;
			// Adding 0 turns a rounded -0 into 0, so that show prints 0.
			node.transform.position = new Vector3((float)Math.Round(50 * Math.Sin(angle)) + 0, 0, (float)Math.Round(50 * Math.Cos(angle)) + 0);
		}

		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		// The player must stay first in this array, because the snow's target is racers[0].
		manager.racers = new RacerPosition[] { Racer("Player", path, false), Racer("AI1", path, true), Racer("AI2", path, true), Racer("AI3", path, true) };

		// Made as a button so that it has a collider and "pass" can find it.
		GameObject bonus = Button<Bonus>("Bonus", null);
		bonus.tag = "Bonus";
		bonus.transform.position = new Vector3(35, 0, 35);

		manager.bonusEffect = new GameObject("BonusEffect");
		// Starts inactive; GameManager's ShowBonus turns it on for three seconds.
		manager.bonusEffect.SetActiveRecursively(false);

		new GameObject("Snow").AddComponent<SnowFollow>().target = manager.racers[0].transform;

		Button<GameBtn>("BtnBack", null);
		Button<GameBtn>("BtnSound", null);
	}

	/// <summary>
	/// All four racers start with a motor peak of 10 and a top speed of 30, which are the base
	/// values the bonus tests expect the boost to return to. Only the AI racers get the AI
	/// behaviours.
	/// </summary>
	static RacerPosition Racer(string name, GameObject path, bool ai)
	{
		GameObject racer = Make(name, null);
		racer.AddComponent<Collider>();
		racer.AddComponent<Animation>();
		CarControl car = racer.AddComponent<CarControl>();
		car.motorPerformancePeak = 10;
		car.maxSpeed = 30;
		car.gearInput = 1;
		racer.AddComponent<DriverAnim>();
		if(ai)
		{
			racer.AddComponent<AIMotorMapping>();
			racer.AddComponent<AIRespawnController>();
		}
		RacerPosition position = racer.AddComponent<RacerPosition>();
		position.racePath = path;
		return position;
	}
}
