/*
 * Drives a level with simulated keys, clicks, touch swipes and waited time, then checks its
 * outcomes. The outcomes read back are the number puzzle, the arrow and memory puzzles with their
 * draining time bar, game over and paid continues, pepper help, pause, star scoring and tool
 * rewards, restart, and shadow loss on slow frames. Every test begins from Fresh's launch state.
 * Results come from text fields, animator speeds, PlayerPrefs and static fields.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Fresh
{
	// The level with its pause button up, then a puzzle started as the cinematic starts it.
	static SwipeDetector Puzzle(int objective = 0, bool mobile = false, bool arrows = false)
	{
		SwipeDetector s = Level(mobile).Player;
		Wait(0.5f);
		if (arrows) s.StopActionGame2(objective); else s.StopAction(objective);
		Engine.Run(1);
		return s;
	}

	static void Keys(params KeyCode[] keys) { foreach (KeyCode k in keys) Key(k); }

	/// <summary>
	/// Game over counts as shown when the game-over camera's parent object is active.
	/// </summary>
	static bool Over { get { return level.Player.GameOver.TreeDGUICamera4.transform.parent.gameObject.activeSelf; } }

	[Fact]
	public void L1_LevelStart()
	{
		PimentClass.PimentCount = 15;
		SwipeDetector s = Level().Player;
		Assert.False(s.Pause.PauseButton.gameObject.activeSelf);
		Assert.Equal("Actions : 10", s.Actions.text);
		Assert.Equal("x15", s.Piment.PimentNumber.text);
		// Both sizes are integer divisions of screen width plus height: 1792 / 22 = 81 for the
		// pause button width, and -(1792 / 17) = -105 for the pepper button offset.
		Assert.Equal((1024 + 768) / 22, s.Pause.PauseButton.pixelInset.width);
		Assert.Equal(-(1024 + 768) / 17, s.Piment.PimentButton.pixelInset.x);
		Wait(0.5f);
		Assert.True(s.Pause.PauseButton.gameObject.activeSelf);
	}

	[Fact]
	public void L2_NumberPuzzleToItsObjective()
	{
		SwipeDetector s = Puzzle();
		Assert.True(level.Interface.activeSelf && s.ObjectifChiffre[0].transform.parent.gameObject.activeSelf);
		Assert.Equal(0, level.Timeline.GetComponent<Animator>().speed + level.Character.GetComponent<Animator>().speed);
		string seen = "";
		// Each key's resulting number is appended. Six moves out of 10 leave the "Actions : 4"
		// checked below.
		foreach (KeyCode k in new[] { KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.LeftArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow })
		{
			Key(k);
			seen += s.Chiffre.text + " ";
		}
		Assert.Equal("2 4 2 3 2 4 ", seen);
		Assert.Equal("Actions : 4", s.Actions.text);
		// The seventh move reaches the objective: the interface closes, the number resets to 1 and
		// the win particles play.
		Key(KeyCode.RightArrow);
		Assert.False(level.Interface.activeSelf);
		Assert.Equal("1", s.Chiffre.text);
		Assert.True(s.WinParicle.isPlaying);
		Assert.Equal(2, level.Timeline.GetComponent<Animator>().speed + level.Character.GetComponent<Animator>().speed);
	}

	[Fact]
	public void L2_DefaultOperationsRandomObjectiveStartValueAndCap()
	{
		// No tool on Left and Right: their default operations, x1/2 and x2.
		Level(false, "Level1", () => { foreach (string d in new[] { "LeftTool", "RightTool" }) GameObject.Find(d).transform.GetChild(0).parent = null; }).Player.StopAction(0);
		// With the defaults and a start of 1, the moves x2, x2, x1/2 give 1 → 2 → 4 → 2.
		Keys(KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.LeftArrow);
		Assert.Equal("2", level.Player.Chiffre.text);
		SwipeDetector s = Puzzle(1);
		Assert.Equal("3", s.Chiffre.text);
		Wait(1);
		Assert.Contains(s.ObjectifChiffre[1].text, new[] { "6", "12", "24" });
		// The capped value shows that any result above the cap after a move is displayed as 99999.
		s.Chiffre.text = "60000";
		Key(KeyCode.RightArrow);
		Assert.Equal("99999", s.Chiffre.text);
	}

	[Fact]
	public void L3_OutOfMoves()
	{
		SwipeDetector s = Puzzle();
		// Nine moves leave one action, so the game is not yet over. The tenth uses the last of the
		// 10.
		for (int i = 0; i < 9; i++) Key(KeyCode.DownArrow);
		Assert.False(Over);
		Key(KeyCode.DownArrow);
		Assert.True(Over);
		Assert.Equal("No more actions left !", s.GameOver.Stats.text);
		Assert.False(level.Interface.activeSelf || s.ObjectifChiffre[0].transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void L3_GameOverWhenTheNumberIsNotTheObjective()
	{
		SwipeDetector s = Puzzle();
		// Started directly, GameOverJeu1 ends the number puzzle with the timeout message rather
		// than the out-of-moves one.
		s.StartCoroutine(s.GameOverJeu1());
		Engine.Run(1);
		Assert.True(Over);
		Assert.Equal("Not fast enough !", s.GameOver.Stats.text);
	}

	[Fact]
	public void L4_ArrowPattern()
	{
		SwipeDetector s = Puzzle(0, false, true);
		PatternFleches p = s.Game2.ObjectifGame2[0].GetComponent<PatternFleches>();
		Assert.True(s.Game2.Interface2.activeSelf && p.gameObject.activeSelf);
		Assert.Equal(0, level.Timeline.GetComponent<Animator>().speed);
		// A wrong arrow leaves the pattern on its first arrow. Up is the expected one, after which
		// arrow 0 hides and arrow 1 takes the highlight colour (0.4, 0.6, 0.2).
		Key(KeyCode.LeftArrow);
		Assert.Equal(0, PatternFleches.AcualFlecheNum);
		Key(KeyCode.UpArrow);
		Assert.False(p.Fleches[0].renderer.enabled);
		Assert.Equal(new Color(0.4f, 0.6f, 0.2f), p.Fleches[1].renderer.material.color);
		// Right finishes pattern 0: the bar is refilled to 1, the shared arrow index goes back to
		// 0 and the timeline runs again.
		Key(KeyCode.RightArrow);
		Assert.False(s.Game2.Interface2.activeSelf);
		Assert.True(s.WinParicle.isPlaying);
		Assert.Equal(1, s.Game2.TimeBar.transform.localScale.y);
		Assert.Equal(0, PatternFleches.AcualFlecheNum);
		Assert.Equal(1, level.Timeline.GetComponent<Animator>().speed);
	}

	[Fact]
	public void L4_MemoryGame()
	{
		SwipeDetector s = Puzzle(1, false, true);
		// In objective 1, Up is a mistake: the game-over clip plays and the bar drops to about
		// half.
		Key(KeyCode.UpArrow);
		Assert.InRange(s.Game2.TimeBar.transform.localScale.y, 0.49f, 0.5f);
		Assert.Same(level.GameOver, s.audio.lastOneShot);
		Key(KeyCode.LeftArrow);
		Assert.False(s.Game2.ObjectifGame2[1].GetComponent<PatternFleches>().Fleches[0].transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void L5_TimeRunsOut()
	{
		SwipeDetector s = Puzzle(0, false, true);
		// The bar drains over about five seconds: it is near half at 2.5 s, and at 5 s the game
		// ends with the timeout message.
		Wait(2.5f);
		Assert.InRange(s.Game2.TimeBar.transform.localScale.y, 0.45f, 0.5f);
		Assert.False(Over);
		Wait(2.5f);
		Assert.True(Over);
		Assert.Equal("Not fast enough !", s.GameOver.Stats.text);
	}

	/// <summary>
	/// The touch begins at (500, 400), reports the offset point as Moved for the given number of
	/// frames, then ends there. Each phase gets its own engine frame.
	/// </summary>
	static void Swipe(float dx, float dy, int frames = 3)
	{
		Vector2 a = new Vector2(500, 400), b = new Vector2(500 + dx, 400 + dy);
		Input.AddTouch(TouchPhase.Began, a);
		Engine.Run(1);
		for (int i = 0; i < frames; i++) { Input.AddTouch(TouchPhase.Moved, b); Engine.Run(1); }
		Input.AddTouch(TouchPhase.Ended, b);
		Engine.Run(1);
	}

	[Fact]
	public void L6_TouchSwipes()
	{
		SwipeDetector s = Puzzle(0, true);
		Swipe(0, 100);
		Swipe(-100, 0);
		Assert.Equal("1", s.Chiffre.text);
		Assert.Equal("Actions : 8", s.Actions.text);
		// A 50-pixel swipe, a swipe held for 70 frames, and an exactly diagonal one all leave the
		// action count at 8.
		Swipe(0, 50);
		Swipe(0, 100, 70);
		Swipe(100, 100);
		Assert.Equal("Actions : 8", s.Actions.text);
		s.StopActionGame2(1);
		// The (-60, -40) swipe is accepted as objective 1's first arrow, and the bar is still
		// nearly full.
		Swipe(-60, -40);
		Assert.Equal(1, PatternFleches.AcualFlecheNum);
		Assert.InRange(s.Game2.TimeBar.transform.localScale.y, 0.9f, 1);
	}

	[Fact]
	public void L7_PauseAndResume()
	{
		SwipeDetector s = Puzzle();
		Key(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
		Assert.False(level.Interface.activeSelf);
		Assert.True(s.Pause.PauseInterface.activeSelf);
		Assert.Equal("Play", s.Pause.PauseButton.texture.name);
		Click(s.Pause.PauseButton);
		Assert.Equal(1, Time.timeScale);
		Assert.True(level.Interface.activeSelf);
		Assert.False(s.Pause.PauseInterface.activeSelf);
		Assert.Equal("Pause", s.Pause.PauseButton.texture.name);
		Assert.Equal("PimentActions", s.Piment.PimentButton.texture.name);
		// Resuming inside a puzzle keeps the cinematic stopped. Compare the next test, where
		// resuming outside a puzzle restarts it.
		Assert.Equal(0, level.Timeline.GetComponent<Animator>().speed);
	}

	[Fact]
	public void L7_ResumeOutsideAPuzzleResumesTheCinematic()
	{
		SwipeDetector s = Level().Player;
		AnimatorTimeline.Pause();
		Key(KeyCode.Escape);
		// The pepper button texture tracks the state: PimentAlone while paused outside a puzzle,
		// PimentNormal after resuming, PimentActions in the number puzzle.
		Assert.Equal("PimentAlone", s.Piment.PimentButton.texture.name);
		Key(KeyCode.Escape);
		Assert.Equal("PimentNormal", s.Piment.PimentButton.texture.name);
		Assert.Equal(1, level.Timeline.GetComponent<Animator>().speed);
	}

	[Fact]
	public void L8_PepperHelp()
	{
		PimentClass.PimentCount = 3;
		SwipeDetector s = Puzzle();
		Click(s.Piment.PimentButton);
		// One pepper in the number puzzle adds 10 actions (10 to 20) and saves the count, 3 → 2.
		Assert.Equal("Actions : 20", s.Actions.text);
		Assert.Equal(2, PlayerPrefs.GetInt("PimentsCount"));
		Assert.Equal("x2", s.Piment.PimentNumber.text);
		s.StopActionGame2(0);
		Wait(1);
		// In the arrow puzzle the pepper refills the bar instead, taking the count to 1.
		Click(s.Piment.PimentButton);
		Assert.Equal(1, s.Game2.TimeBar.transform.localScale.y);
		Assert.Equal(1, PimentClass.PimentCount);
	}

	[Fact]
	public void L8_NoHelpWithoutPeppersWhilePausedOrInPeppersPlease()
	{
		SwipeDetector s = Puzzle();
		// The first click comes before any peppers are set and the second while paused. Neither
		// adds actions.
		Click(s.Piment.PimentButton);
		PimentClass.PimentCount = 3;
		Key(KeyCode.Escape);
		Click(s.Piment.PimentButton);
		Key(KeyCode.Escape);
		Assert.Equal("Actions : 10", s.Actions.text);
		s = Level(false, "PeppersPleaseI").Player;
		Wait(0.5f);
		s.StopAction(0);
		// In the PeppersPleaseI level the button plays the Game clip and spends nothing.
		Click(s.Piment.PimentButton);
		Assert.Equal(3, PimentClass.PimentCount);
		Assert.Same(level.Game, s.audio.lastOneShot);
	}

	[Fact]
	public void L9_PaidContinueOfThePuzzle()
	{
		PimentClass.PimentCount = 3;
		SwipeDetector s = Puzzle();
		for (int i = 0; i < 10; i++) Key(KeyCode.DownArrow);
		// A paid continue costs 2 peppers (3 → 1) and gives back the 10 actions, so one more move
		// shows 9.
		Click(level.Continue);
		Engine.Run(1);
		Assert.False(Over);
		Assert.Equal(1, PlayerPrefs.GetInt("PimentsCount"));
		Assert.True(level.Interface.activeSelf);
		Key(KeyCode.UpArrow);
		Assert.Equal("Actions : 9", s.Actions.text);
	}

	[Fact]
	public void L9_PaidContinueOfThePatternNeedsTwoPeppers()
	{
		PimentClass.PimentCount = 3;
		SwipeDetector s = Puzzle(0, false, true);
		Wait(5.1f);
		Click(level.Continue);
		Engine.Run(1);
		Assert.True(s.Game2.Interface2.activeSelf);
		Key(KeyCode.UpArrow);
		Assert.Equal(1, PatternFleches.AcualFlecheNum);
		Wait(5.1f);
		// The second continue finds 1 pepper, fewer than the 2 it needs, so the game stays over,
		// the count is kept and PayePiment is cleared.
		Click(level.Continue);
		Engine.Run(1);
		Assert.True(Over);
		Assert.Equal(1, PimentClass.PimentCount);
		Assert.False(ButtonPayePimentContinue.PayePiment);
	}

	[Fact]
	public void L10_ThreeStars()
	{
		SwipeDetector s = Puzzle();
		Keys(KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.RightArrow);
		s.GoScore();
		Engine.Run(1);
		Assert.True(s.Score.Interface3.activeSelf);
		Assert.Equal("Excellent !", s.Score.Stats.text);
		// Three stars on level 1 also mark level 2 as reached and count one three-star finish, and
		// both are saved.
		Assert.Equal(new[] { 3, 1, 1 }, new[] { PlayButton.LevelStat[1], PlayButton.LevelStat[2], PlayButton.ThreeStarsAchieved });
		Assert.Equal(3, PlayerPrefsX.GetIntArray("Scores")[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("ThreeStarsAchieved"));
		Assert.Null(s.Score.Etoile3.animation.lastPlayed);
		Assert.False(s.Score.Stats.gameObject.activeSelf);
		// The star animation and the stats text only appear after the 4-second wait.
		Wait(4);
		Assert.Equal("Star", s.Score.Etoile3.animation.lastPlayed);
		Assert.True(s.Score.Stats.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(9, 0, "Actions : X  \n Chrono : Great!", 2)]
	[InlineData(2, 9, "Actions : Great! \n Chrono : X ", 2)]
	[InlineData(9, 9, "Actions : X \n Chrono : X", 1)]
	public void L10_StarRules(int moves, float time, string stats, int stars)
	{
		SwipeDetector s = Puzzle();
		// Nine moves miss the actions star and a TimeSpared of 9 misses the chrono star. Each miss
		// costs one of the three stars, and fewer than three adds nothing to ThreeStarsAchieved.
		// The expected texts keep the game's exact, differing spacing.
		for (int i = 0; i < moves; i++) Key(KeyCode.DownArrow);
		s.Score.TimeSpared = time;
		s.GoScore();
		Assert.Equal(stats, s.Score.Stats.text);
		Assert.Equal(stars, PlayButton.LevelStat[1]);
		Assert.Equal(0, PlayButton.ThreeStarsAchieved);
	}

	[Theory]
	[InlineData(4, 0, "Tool1OK")]
	[InlineData(24, 4, "Tool5OK")]
	[InlineData(4, 1, null)]
	public void L11_ThreeStarRewards(int threeStarsBefore, int unlockID, string tool)
	{
		// Reaching 5 three-star finishes with UnlockID 0, or 25 with UnlockID 4, unlocks the next
		// tool and saves UnlockID + 1. Reaching 5 with UnlockID 1 unlocks none.
		PlayButton.ThreeStarsAchieved = threeStarsBefore;
		SwipeDetector.UnlockID = unlockID;
		SwipeDetector s = Puzzle();
		Keys(KeyCode.UpArrow, KeyCode.RightArrow, KeyCode.RightArrow);
		s.GoScore();
		Wait(6.5f);
		Assert.Equal(unlockID + (tool == null ? 0 : 1), PlayerPrefs.GetInt("UnlockID"));
		if (tool != null) Assert.Equal("Unlock", GameObject.Find(tool).animation.lastPlayed);
		Assert.Equal("x1", s.Piment.PimentNumber.text);
	}

	[Fact]
	public void L12_Restart()
	{
		SwipeDetector s = Puzzle(0, false, true);
		Key(KeyCode.UpArrow);
		Key(KeyCode.Escape);
		// Reset while paused reloads the level: time runs again, the arrow index returns to 0, and
		// the old SwipeDetector is destroyed, so it tests false.
		s.Reset();
		Engine.Run(2);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, PatternFleches.AcualFlecheNum);
		Assert.False(s);
		Assert.NotSame(s, level.Player);
		Assert.Equal("Actions : 10", level.Player.Actions.text);
	}

	[Theory]
	[InlineData(0.1f, LightShadows.None)]
	[InlineData(0.05f, LightShadows.Soft)]
	public void L13_SlowDeviceLosesShadows(float frameLength, LightShadows shadows)
	{
		Level();
		// Thirty frames of 0.1 s (10 fps) turn the directional light's shadows off. At 0.05 s (20
		// fps) they stay Soft.
		Engine.Run(30, frameLength);
		Assert.Equal(shadows, GameObject.Find("Directional light").light.shadows);
	}
}
