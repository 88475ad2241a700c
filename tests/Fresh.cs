using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new player: an empty engine, no saved prefs, an empty store, the game's statics as at launch.
public class Fresh : Scene
{
	/// <summary>
	/// Every game static as first read, before any test changed it.
	/// </summary>
	static Dictionary<FieldInfo, object> launch;

	public Fresh()
	{
		Engine.Clear();
		if (launch == null)
			launch = typeof(SwipeDetector).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
		// Arrays are cloned, so a test that writes into one leaves the snapshot intact.
		foreach (KeyValuePair<FieldInfo, object> f in launch) f.Key.SetValue(null, f.Value is Array a ? a.Clone() : f.Value);
	}

	protected static MenuScene menu;
	protected static LevelScene level;

	protected static MenuScene Menu(bool mobile = false)
	{
		if (mobile) Application.platform = RuntimePlatform.Android;
		Engine.AddLevel(0, "Menu", () => menu = MenuScene.Build());
		Application.LoadLevel(0);
		Engine.Run(2);
		return menu;
	}

	// A level as the game reaches it: the menu has saved the scores first; changed, if asked, before its Start.
	protected static LevelScene Level(bool mobile = false, string name = "Level1", System.Action change = null)
	{
		// Run first, as the menu would, so the scores are saved before the level loads.
		new PlayButton().CheckLevels();
		if (mobile) Application.platform = RuntimePlatform.Android;
		// change runs right after the build, before any Start.
		Engine.AddLevel(1, name, () => { level = LevelScene.Build(); change?.Invoke(); });
		Application.LoadLevel(1);
		Engine.Run(2);
		return level;
	}
}
