using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: registers each scene's builder, plays frames and turns typed lines into
/// clicks, trigger hits and waiting time.
/// </summary>
public static class Program
{
	public const float Step = 0.1f;

	public static void Main(string[] args)
	{
		Boot(args.Length > 0 ? (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]) : RuntimePlatform.Android, args.Length > 1 ? int.Parse(args[1]) : 1024);
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Boot(RuntimePlatform platform, int width)
	{
		Application.platform = platform;
		Screen.width = width;
		Engine.scenes["start"] = Scenes.Start;
		Engine.scenes["home"] = Scenes.Home;
		Engine.scenes["LevelLoader"] = Scenes.Race;
		Engine.Load("start");
		Engine.Frame(Step);
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(words.Length > 0 ? words[0] : string.Empty)
		{
			case "click":
				GameObject button = Find(words[1]);
				if(button != null && button.GetComponent<Collider>().enabled)
				{
					button.SendMessage("OnClick");
				}
				Engine.Frame(Step);
				break;

			case "wait":
				for(int i = (int)Math.Round(float.Parse(words[1]) / Step); i > 0; i--)
				{
					Engine.Frame(Step);
				}
				break;

			case "pass":
				GameObject racer = Find(words[1]);
				for(int i = 2; i < words.Length; i++)
				{
					GameObject node = Find(words[i]);
					if(racer != null && node != null)
					{
						racer.transform.position = node.transform.position;
						racer.SendMessage("OnTriggerEnter", node.GetComponent<Collider>());
						Engine.Frame(Step);
					}
				}
				break;

			case "show":
				Show();
				break;
		}
	}

	/// <summary>The active object of that name that the player can reach (with a collider, for a click).</summary>
	public static GameObject Find(string name)
	{
		foreach(GameObject o in Engine.objects)
		{
			if(o.name == name && o.GetComponent<Collider>() && o.active)
			{
				return o;
			}
		}
		return null;
	}

	/// <summary>
	/// A line for each active object: the public values of its parts (Transform values and enabled
	/// only where they differ from a new part's).
	/// </summary>
	static void Show()
	{
		Console.WriteLine("level " + Engine.level + " fullscreen=" + Screen.fullScreen + " volume=" + AudioListener.volume);
		foreach(GameObject o in Engine.objects)
		{
			if(!o.active)
			{
				continue;
			}
			string line = o.name;
			foreach(Component c in o.GetComponents<Component>())
			{
				object fresh = Activator.CreateInstance(c.GetType());
				string parts = string.Empty;
				foreach(FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object value = f.GetValue(c);
					if((f.FieldType.IsValueType || f.FieldType == typeof(string)) && (!(c is Transform || f.Name == "enabled") || !Equals(value, f.GetValue(fresh))))
					{
						parts += " " + f.Name + "=" + value;
					}
				}
				if(parts != string.Empty)
				{
					line += " | " + c.GetType().Name + parts;
				}
			}
			Console.WriteLine(line);
		}
	}
}
