// The start: does Unity's part for the menu and one level, plays a short session through the frame loop and
// prints what a player sees change.
using System;
using UnityEngine;

public static class Program
{
	static MenuScene menu;
	static LevelScene level;

	static string Shown(GameObject g) { return g.activeInHierarchy ? "shown" : "hidden"; }

	public static void Main()
	{
		// Each builder runs only when Engine loads that index, so menu and level stay null until
		// then; each lambda stores the scene it built in the static field.
		Engine.AddLevel(0, "Menu", () => menu = MenuScene.Build());
		Engine.AddLevel(1, "Level1", () => level = LevelScene.Build());
		// LoadLevel only records the index, so the first frame of Run(2) builds the menu at its
		// end and the second frame gives the menu's behaviours Awake, Start and a first Update.
		Application.LoadLevel(0);
		Engine.Run(2);
		Console.WriteLine("Menu: peppers " + menu.Piments.text + ", level select " + Shown(menu.Screen2));
		Scene.Click(menu.Play.gameObject);
		// Wait(2) runs 2 × 60 + 2 = 122 frames.
		Scene.Wait(2);
		Console.WriteLine("Click Play: root plays \"" + menu.Root.animation.lastPlayed + "\", level select " + Shown(menu.Screen2Inside) + ", Return enabled " + menu.Back.guiTexture.enabled);
		Scene.Click(menu.Back.guiTexture);
		Scene.Wait(0.5f);
		Console.WriteLine("Click Return: root plays \"" + menu.Root.animation.lastPlayed + "\", level select " + Shown(menu.Screen2) + ", Return enabled " + menu.Back.guiTexture.enabled);

		Scene.Click(menu.Play.gameObject);
		Scene.Wait(2);
		Scene.Click(menu.Level1);
		// The click's own frame lets GoToScene.Update call LoadLevel, and the level is built at
		// the end of that frame; this extra frame wakes and starts the level's scripts.
		Engine.Run(1);
		Console.WriteLine("Click Play, then Level1: scene " + Application.loadedLevel + " \"" + Application.loadedLevelName + "\" loaded");
		SwipeDetector s = level.Player;
		Console.WriteLine("Level: \"" + s.Actions.text + "\", peppers " + s.Piment.PimentNumber.text + ", pause button " + Shown(s.Pause.PauseButton.gameObject));
		Scene.Wait(0.5f);
		Console.WriteLine("After 0.5 s: pause button " + Shown(s.Pause.PauseButton.gameObject));
		s.StopAction(0);
		Engine.Run(1);
		Console.WriteLine("StopAction(0): objective " + s.ObjectifChiffre[0].text + ", number " + s.Chiffre.text + ", puzzle " + Shown(level.Interface) + ", cinematic speed " + level.Timeline.GetComponent<Animator>().speed);
		foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.RightArrow })
		{
			string before = s.Chiffre.text;
			Scene.Key(key);
			// Once the objective is reached the puzzle interface is hidden, so the number is no
			// longer read.
			Console.WriteLine(key + ": number " + before + " -> " + (level.Interface.activeSelf ? s.Chiffre.text : "objective reached") + ", \"" + s.Actions.text + "\"");
		}
		Console.WriteLine("Win: puzzle " + Shown(level.Interface) + ", number back to " + s.Chiffre.text + ", win particle " + s.WinParicle.isPlaying + ", cinematic speed " + level.Timeline.GetComponent<Animator>().speed);
		s.GoScore();
		Scene.Wait(7);
		int stars = 0;
		// A star counts once its Animation has played any clip.
		foreach (GameObject star in new[] { s.Score.Etoile1, s.Score.Etoile2, s.Score.Etoile3 }) if (star.animation.lastPlayed != null) stars++;
		Console.WriteLine("GoScore: " + stars + " stars, stats \"" + s.Score.Stats.text + "\" " + Shown(s.Score.Stats.gameObject) + ", level 2 open " + (PlayButton.LevelStat[2] == 1) + ", peppers " + s.Piment.PimentNumber.text);
	}
}
