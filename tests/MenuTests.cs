/*
 * Drives the main menu and the in-level lock with clicks, keys and waited time, and checks the
 * state they read and save. That covers pepper counts from PlayerPrefs or, on mobile, the store
 * balance; level scores; the timed play, options and how-to screens and the way back; the sound
 * toggle; buying levels with peppers; the pepper shop; and the store object kept across loads.
 * Reached seeds saved scores before the menu starts.
 */
using Soomla;
using Soomla.Example;
using UnityEngine;
using Xunit;

public class MenuTests : Fresh
{
	/// <summary>
	/// Saves a 100-entry Scores array with level 1 and the given level set to 1, which LevelStat
	/// then shows as reached.
	/// </summary>
	static void Reached(int levelIndex)
	{
		int[] scores = new int[100];
		scores[1] = scores[levelIndex] = 1;
		PlayerPrefsX.SetIntArray("Scores", scores);
	}

	[Fact]
	public void M1_FreshStartOnDesktop()
	{
		MenuScene m = Menu();
		Assert.Equal("x15", m.Piments.text);
		// A fresh start opens levels 1, 31 and 32 and writes level 31 back to Scores. Level 2
		// stays 0.
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { PlayButton.LevelStat[1], PlayButton.LevelStat[31], PlayButton.LevelStat[32], PlayButton.LevelStat[2] });
		Assert.Equal(1, PlayerPrefsX.GetIntArray("Scores")[31]);
		Assert.False(m.Screen2.activeSelf);
		Assert.False(m.Screen2Inside.activeSelf);
	}

	[Fact]
	public void M1_SavedValuesAreReadBack()
	{
		PlayerPrefs.SetInt("PimentsCount", 7);
		PlayerPrefs.SetInt("UnlockID", 2);
		PlayerPrefs.SetInt("LevelsUnlocked", 3);
		PlayerPrefs.SetInt("ThreeStarsAchieved", 4);
		Reached(5);
		Assert.Equal("x7", Menu().Piments.text);
		// Saved scores are used as stored: level 31, opened on a fresh start, stays 0 here.
		Assert.Equal(new[] { 2, 3, 4, 1, 0 }, new[] { SwipeDetector.UnlockID, PayeToUnlock.LevelsUnlocked, PlayButton.ThreeStarsAchieved, PlayButton.LevelStat[5], PlayButton.LevelStat[31] });
	}

	[Fact]
	public void M1_MobileCountComesFromTheStore()
	{
		// On mobile the shown count is the store's currency_peppers balance, not the prefs value.
		StoreInventory.GiveItem("currency_peppers", 4);
		Assert.Equal("x4", Menu(true).Piments.text);
	}

	[Fact]
	public void M2_PlayOpensTheLevelSelect()
	{
		MenuScene m = Menu();
		Click(m.Play.gameObject);
		Assert.Equal(1, MenuBack.GoChoice);
		Assert.Equal("Press", m.Play.transform.parent.animation.lastPlayed);
		Assert.True(m.Play.audio.isPlaying);
		// Screen2 comes up 0.5 s after the click. Its inside follows 1.3 s later, together with
		// the back button and dragging.
		Wait(0.5f);
		Assert.True(m.Screen2.activeSelf);
		Assert.Equal("Go", m.Root.animation.lastPlayed);
		Assert.False(m.Screen2Inside.activeSelf);
		Wait(1.3f);
		Assert.True(m.Screen2Inside.activeSelf);
		Assert.True(m.Back.guiTexture.enabled);
		Assert.True(MenuSceneTouch.DragOn);
	}

	[Fact]
	public void M3_OptionsShowAfterHalfASecond()
	{
		MenuScene m = Menu();
		Click(m.Options.gameObject);
		Assert.Equal(2, MenuBack.GoChoice);
		Assert.False(m.Screen3.activeSelf);
		Wait(0.5f);
		Assert.True(m.Screen3.activeSelf);
		Assert.Equal("OptionsGo", m.Root.animation.lastPlayed);
		// On the options screen the back button waits one more second before it is enabled.
		Assert.False(m.Back.guiTexture.enabled);
		Wait(1);
		Assert.True(m.Back.guiTexture.enabled);
	}

	[Fact]
	public void M4_HowToPlay()
	{
		MenuScene m = Menu();
		Click(m.HowTo.gameObject);
		Assert.Equal(3, MenuBack.GoChoice);
		Assert.True(m.HowToScreen.activeSelf);
		Assert.False(m.OtherButtons.activeSelf);
		Assert.True(m.Back.guiTexture.enabled);
	}

	[Fact]
	public void M5_BackFromEachScreen()
	{
		MenuScene m = Menu();
		Click(m.Play.gameObject);
		Wait(2);
		// Back undoes whichever screen GoChoice names (1 play, 2 options, 3 how-to), each with its
		// own delay, and sets GoChoice back to 0.
		Click(m.Back.guiTexture);
		Assert.Equal("Return", m.Root.animation.lastPlayed);
		Assert.False(MenuSceneTouch.DragOn);
		Wait(0.3f);
		Assert.False(m.Screen2.activeSelf || m.Screen2Inside.activeSelf || m.Back.guiTexture.enabled);
		Assert.Equal(0, MenuBack.GoChoice);

		Click(m.Options.gameObject);
		Wait(2);
		Click(m.Back.guiTexture);
		Assert.Equal("OptionsReturn", m.Root.animation.lastPlayed);
		Wait(1);
		Assert.False(m.Screen3.activeSelf);
		Assert.Equal(0, MenuBack.GoChoice);

		Click(m.HowTo.gameObject);
		Click(m.Back.guiTexture);
		Assert.False(m.HowToScreen.activeSelf);
		Assert.True(m.OtherButtons.activeSelf);
		Assert.False(m.Back.guiTexture.enabled);
		Assert.Equal(0, MenuBack.GoChoice);
	}

	[Fact]
	public void M6_SoundToggleIsSavedAndAppliedAtTheNextStart()
	{
		MenuScene m = Menu();
		Click(m.Sound.gameObject);
		Assert.True(AudioListener.pause);
		Assert.Same(m.SoundOff, m.Sound.renderer.material.mainTexture);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Click(m.Sound.gameObject);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Click(m.Sound.gameObject);
		// Clearing the pause by hand shows that the next menu start reapplies it from the saved
		// Sound value of 0.
		AudioListener.pause = false;
		Menu();
		Assert.True(AudioListener.pause);
		Assert.Same(menu.SoundOff, menu.Sound.renderer.material.mainTexture);
	}

	static MenuScene LevelSelect(bool mobile = false)
	{
		MenuScene m = Menu(mobile);
		Click(m.Play.gameObject);
		Wait(2);
		return m;
	}

	[Fact]
	public void M7_BuyALevelWithPeppers()
	{
		Reached(2);
		MenuScene m = LevelSelect();
		Assert.True(m.Lock.activeSelf);
		Assert.False(m.Level2.collider.enabled);
		Assert.Equal("Locked", m.Level2.renderer.material.name);
		Click(m.Pay.gameObject);
		Wait(0.6f);
		// Unlocking costs 5 peppers: the fresh 15 becomes 10, it is saved, and LevelsUnlocked
		// becomes 1.
		Assert.Equal(new[] { 10, 10, 1, 1 }, new[] { PimentClass.PimentCount, PlayerPrefs.GetInt("PimentsCount"), PayeToUnlock.LevelsUnlocked, PlayerPrefs.GetInt("LevelsUnlocked") });
		Assert.Equal("x10", m.Piments.text);
		Assert.True(m.Level2.collider.enabled);
		Assert.Equal("Unlocked", m.Level2.renderer.material.name);
		Assert.False(m.Lock.activeSelf);
	}

	[Fact]
	public void M7_TooFewPeppersSpendsNothing()
	{
		Reached(2);
		// 4 is below the price of 5, so the NotEnough clip plays and the lock stays.
		PlayerPrefs.SetInt("PimentsCount", 4);
		MenuScene m = LevelSelect();
		Click(m.Pay.gameObject);
		Wait(0.6f);
		Assert.Equal(4, PimentClass.PimentCount);
		Assert.Equal("NotEnough", m.Pay.audio.lastOneShot.name);
		Assert.True(m.Lock.activeSelf);
	}

	[Fact]
	public void M7_LockHiddenWhenNotReachedOrAlreadyBought()
	{
		// The lock is hidden when level 2 was never reached, and also when LevelsUnlocked already
		// shows it bought.
		Assert.False(LevelSelect().Lock.activeSelf);
		Reached(2);
		PlayerPrefs.SetInt("LevelsUnlocked", 1);
		Assert.False(LevelSelect().Lock.activeSelf);
	}

	[Fact]
	public void M7_MobileSpendsFromTheStore()
	{
		Reached(2);
		StoreInventory.GiveItem("currency_peppers", 6);
		MenuScene m = LevelSelect(true);
		Click(m.Pay.gameObject);
		Wait(0.6f);
		// On mobile the 5 are taken from the store balance, 6 → 1.
		Assert.Equal(1, StoreInventory.GetItemBalance("currency_peppers"));
		Assert.Equal("x1", m.Piments.text);
	}

	[Fact]
	public void M8_BuyTheNextLevelInGame()
	{
		PimentClass.PimentCount = 6;
		LevelScene l = Level();
		l.Player.GoScore();
		Engine.Run(1);
		Assert.False(l.NextLock.NextButton.activeSelf);
		// In a level, the next-level lock also costs 5 (6 → 1). On success it shows the next
		// button and hides the lock's parent.
		Click(l.NextLock.gameObject);
		Wait(0.6f);
		Assert.Equal(1, PlayerPrefs.GetInt("PimentsCount"));
		Assert.Equal("x1", l.Player.Piment.PimentNumber.text);
		Assert.True(l.NextLock.NextButton.activeSelf);
		Assert.False(l.NextLock.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void M8_TooFewPeppersInGameOffersTheShop()
	{
		PimentClass.PimentCount = 4;
		LevelScene l = Level();
		l.Player.GoScore();
		Engine.Run(1);
		Click(l.NextLock.gameObject);
		Wait(0.6f);
		Assert.Equal(4, PimentClass.PimentCount);
		Assert.Equal("NotEnough", l.NextLock.audio.lastOneShot.name);
		// With too few peppers the shop and peppers-please buttons appear instead of the next
		// button.
		Assert.True(l.NextLock.PepperShopButton.activeSelf && l.NextLock.PepperPleaseButton.activeSelf);
		Assert.False(l.NextLock.NextButton.activeSelf);
	}

	[Fact]
	public void M9_PepperShop()
	{
		MenuScene m = Menu();
		Assert.Equal("LoadingShop", m.Shop.LoadingPepperShop.name);
		Click(m.Shop.gameObject);
		Engine.Run(1);
		Assert.True(m.Shop.audio.isPlaying);
		// Opening the shop moves Screen2 and the back button to y = 1000.
		Assert.Equal(1000, m.Screen2.transform.position.y);
		Assert.Equal(1000, m.Back.transform.position.y);
		Assert.True(StorefrontController.IsOpen);
	}

	[Fact]
	public void M9_ShopInAPausedLevelFindsItsCameraAndIsSilent()
	{
		LevelScene l = Level();
		l.Player.StopAction(0);
		l.Player.StartCoroutine(l.Player.GameOverJeu1());
		Engine.Run(2);
		// In a level that is over, the shop button uses the game-over camera. With time stopped
		// the click opens the store without playing its sound.
		Assert.Same(l.Player.GameOver.TreeDGUICamera4, l.Shop.GetComponent<shopButton>().UsingCamera);
		Time.timeScale = 0;
		Click(l.Shop);
		Engine.Run(1);
		Assert.False(l.Shop.audio.isPlaying);
		Assert.True(StorefrontController.IsOpen);
	}

	[Fact]
	public void M10_OneStoreKeptAcrossLevelLoads()
	{
		GameObject store = Menu().Store;
		ChilieStoreFront first = Assert.IsType<ChilieStoreFront>(StoreController.Assets);
		Menu();
		Assert.Same(first, StoreController.Assets);
		Assert.True(store.GetComponent<StoreFrontChilieStart>());
		// The first menu's store object keeps its StoreFrontChilieStart and the second menu's has
		// none. The assets handed to the store stay the same ChilieStoreFront instance.
		Assert.Null(menu.Store.GetComponent<StoreFrontChilieStart>());
	}

	[Fact]
	public void M12_ChooseAReachedLevel()
	{
		// Level 1 is registered first so that clicking it can load it. Clicking the locked level 2
		// keeps level 0 loaded.
		Engine.AddLevel(1, "Level1", () => level = LevelScene.Build());
		MenuScene m = LevelSelect();
		Assert.Equal("Locked", m.Level2.renderer.material.name);
		Click(m.Level2);
		Assert.Equal(0, Application.loadedLevel);
		Click(m.Level1);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void M11_EscapeQuits()
	{
		Menu();
		Key(KeyCode.Escape);
		Assert.True(Application.quitCalled);
	}
}
