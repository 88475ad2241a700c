/*
 * xUnit tests drive a Unity level through the helpers inherited from Fresh (Level, Click, Key,
 * Wait, Engine.Run, Input.AddTouch) and then read the scene and static fields to check tool
 * behaviour. They cover a tool's starting roll and the default swipe operations, picking tools
 * into slots, opening and closing the direction panel, and touch tolerance. They also cover
 * equipping a tool on a direction, crafting two tools into one, and the random bonus roll.
 */
using System;
using UnityEngine;
using Xunit;

public class ToolTests : Fresh
{
	static string Text(GameObject g) { return g.GetComponent<TextMesh>().text; }

	[Fact]
	public void T1_ToolStart()
	{
		ToolsValue t = Level().Tool.GetComponent<ToolsValue>();
		// The tool's name is one of its display strings, so this index gives the matching value,
		// label and multiply flag.
		int i = Array.IndexOf(t.RandomAffichage, t.name);
		Assert.Equal(new object[] { t.RandomValues[i], t.RandomAffichage[i], t.RandomMultiDivide[i] }, new object[] { t.Value, Text(t.gameObject), t.MultiplyDivide });
		// By default up adds 1 and down adds -1, while left multiplies by 0.5 and right by 2.
		Assert.Equal("1 -1 0.5 2 False False True True", string.Join(" ", SwipeDetector.UpOperation, SwipeDetector.DownOperation, SwipeDetector.LeftOperation, SwipeDetector.RightOperation,
			SwipeDetector.UpMultiply, SwipeDetector.DownMultiply, SwipeDetector.LeftMultiply, SwipeDetector.RightMultiply));
	}

	[Fact]
	public void T2_PickATool()
	{
		LevelScene l = Level();
		Click(l.Tool);
		Click(l.Tool2);
		Assert.Equal("Slot0 Slot1", l.Tool.transform.parent.name + " " + l.Tool2.transform.parent.name);
		Assert.Equal(1, l.Tool.GetComponent<ToolsValue>().Captured);
		// Two picks leave 18 free places.
		Assert.Equal(18, ToolsValue.PlaceReste);
		Assert.True(GameObject.Find("ParticleTAP").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal("TapOK", l.Player.audio.lastOneShot.name);
	}

	[Fact]
	public void T2_NoFreePlaceLeft()
	{
		LevelScene l = Level();
		ToolsValue.PlaceReste = 0;
		Click(l.Tool);
		// With no free place the click destroys the tool, and a destroyed Unity object converts to
		// false.
		Assert.False(l.Tool);
	}

	[Fact]
	public void T3_ChooseADirection()
	{
		LevelScene l = Level();
		Vector3 hud = l.Directions.transform.localPosition;
		Click(l.Up.gameObject);
		Assert.Equal("UpTool", ChangeTool.DirectionChange);
		Assert.Equal(0, l.Grid.transform.localPosition.y);
		// Opening moves the grid to y 0 and raises the panel by 0.01, checked to four decimals;
		// closing restores both.
		Assert.Equal(hud.y + 0.01f, l.Directions.transform.localPosition.y, 4);
		Click(l.Close.gameObject);
		Assert.Equal("Close", ChangeTool.DirectionChange);
		Assert.Equal(10, l.Grid.transform.localPosition.y);
		Assert.Equal(hud.y, l.Directions.transform.localPosition.y);
	}

	[Fact]
	public void T3_MobileTouchLeavingTheComfortZoneIsNoTap()
	{
		LevelScene l = Level(true);
		Vector3 p = Camera.main.WorldToScreenPoint(l.Up.transform.position);
		Input.AddTouch(TouchPhase.Began, p);
		Engine.Run(1);
		// A 35-pixel drag leaves the tap zone, so the release must not count as a tap, while the
		// later Click shows Up still responds.
		Input.AddTouch(TouchPhase.Moved, p + new Vector3(0, 35, 0));
		Engine.Run(1);
		Input.AddTouch(TouchPhase.Ended, p);
		Engine.Run(1);
		Assert.Null(ChangeTool.DirectionChange);
		Click(l.Up.gameObject);
		Assert.Equal("UpTool", ChangeTool.DirectionChange);
	}

	[Fact]
	public void T4_EquipAToolOnADirection()
	{
		LevelScene l = Level();
		ToolsValue t = l.Tool.GetComponent<ToolsValue>();
		Transform old = l.Up.transform.GetChild(0);
		Click(l.Tool);
		Click(l.Up.gameObject);
		Click(l.Tool);
		Assert.Same(l.Up.transform, t.transform.parent);
		Assert.Equal(2, t.Captured);
		// Adding value and flag compares both fields of the equipped tool in one check.
		Assert.Equal(t.Value + t.MultiplyDivide, SwipeDetector.UpOperation + SwipeDetector.UpMultiply);
		Assert.Equal("Slot0", old.parent.name);
		Assert.Equal(1, old.GetComponent<ToolsValue>().Captured);
		// The displaced tool's collider is only checked as enabled after a short wait.
		Wait(0.2f);
		Assert.True(old.collider.enabled);
		UpApplies(l, t.gameObject);
	}

	static void UpApplies(LevelScene l, GameObject tool)
	{
		string shown = Text(tool);
		l.Player.StopAction(0);
		Key(KeyCode.UpArrow);
		// Expected result: "+3" gives 4, "x3" gives 3, and any other label gives -1.
		Assert.Equal(shown == "+3" ? "4" : shown == "x3" ? "3" : "-1", l.Player.Chiffre.text);
	}

	[Fact]
	public void T5_Crafting()
	{
		LevelScene l = Level();
		Click(l.Tool);
		Click(l.Tool2);
		Click(l.Up.gameObject);
		Click(l.CraftTool);
		Assert.True(CraftMode.Activated);
		Assert.Equal("Crafting", GameObject.Find("FondCrafting").animation.lastPlayed);
		string first = Text(l.Tool);
		Click(l.Tool);
		// The first craft click spawns a clone at Repere with that tool's label; the second
		// consumes Tool2, and after a second the clone shows a rolled label and craft mode ends.
		GameObject clone = GameObject.Find("CRAFTRESULT(Clone)");
		Assert.Equal(GameObject.Find("Repere").transform.position, clone.transform.position);
		Assert.Equal(first, Text(clone));
		Assert.False(l.Tool);
		Click(l.Tool2);
		Wait(1);
		Assert.False(l.Tool2);
		Assert.True(clone.audio.isPlaying);
		Assert.Contains(Text(clone), clone.GetComponent<ToolsValue>().RandomAffichage);
		Assert.False(CraftMode.Activated);
		Click(clone);
		Click(l.Up.gameObject);
		Click(clone);
		Assert.Same(l.Up.transform, clone.transform.parent);
		UpApplies(l, clone);
	}

	[Fact]
	public void T6_RandomBonusRollsUntilNextBonusOK()
	{
		ToolsValue t = Level().Tool.GetComponent<ToolsValue>();
		t.StartCoroutine(t.RandomBonus());
		Wait(0.5f);
		Assert.True(t.audio.isPlaying);
		// Setting NextBonusOK ends the roll, so value and label stay frozen afterwards.
		CraftMode.NextBonusOK = true;
		Wait(0.2f);
		string stopped = t.Value + Text(t.gameObject);
		Wait(2);
		Assert.Equal(stopped, t.Value + Text(t.gameObject));
		Assert.Contains(Text(t.gameObject), t.RandomAffichage);
		// On a new level the coroutine starts its sound immediately.
		t = Level().Tool.GetComponent<ToolsValue>();
		t.StartCoroutine(t.RandomBonus());
		Assert.True(t.audio.isPlaying);
	}
}
