/*
 * Builds single objects by hand and checks small components one at a time. The components are
 * camera shake on the view matrix, camera switching, per-platform material and text changes, tips,
 * tutorial toggling, reparenting, letter-by-letter typing and render queues. Engine.Run(1) lets
 * the components start before the checks.
 */
using UnityEngine;
using Xunit;

public class SmallComponentTests : Fresh
{
	[Fact]
	public void U1_CameraShakeMovesTheViewAndTheSameAmountPutsItBack()
	{
		Camera c = Cam("Shaky");
		c.transform.position = new Vector3(1, 2, -10);
		CameraShake k = Add<CameraShake>(c.gameObject);
		k.shakeAmount = 0.5f;
		Matrix4x4 m = c.worldToCameraMatrix;
		// The shake moves x and y by the same amount, at most 0.5, so m13 - m03 stays -1, the gap
		// between -2 and -1. z is left at -10.
		Assert.InRange(m.m03, -1.5f, -0.5f);
		Assert.InRange(m.m13 - m.m03, -1.01f, -0.99f);
		Assert.Equal(-10, m.m23);
		// Setting the same amount again puts the view back, so the matrix follows the moved
		// transform exactly: -3, -2, -10.
		k.shakeAmount = 0.5f;
		c.transform.position = new Vector3(3, 2, -10);
		Assert.Equal(new[] { -3f, -2, -10 }, new[] { c.worldToCameraMatrix.m03, c.worldToCameraMatrix.m13, c.worldToCameraMatrix.m23 });
	}

	[Fact]
	public void U2_SwitchCam()
	{
		Camera a = Cam("A"), b = Cam("B"), own = Cam("Own"), subtitles = Cam("Subtitles");
		own.enabled = false;
		SwitchCam s = Add<SwitchCam>(own.gameObject);
		s.MesCameras = new[] { a.gameObject, b.gameObject };
		s.CameraSubtitles = subtitles.gameObject;
		Engine.Run(1);
		// At start only the object's own camera is enabled. Switch(1) enables camera 1 and the
		// subtitles camera and disables the own camera.
		Assert.Equal("False False True", a.enabled + " " + b.enabled + " " + own.enabled);
		s.Switch(1);
		Assert.Equal("False True False True", a.enabled + " " + b.enabled + " " + own.enabled + " " + subtitles.enabled);
	}

	static PlatformChanges Changes(bool enabled, bool mobileEnabled)
	{
		GameObject g = Obj("Changes");
		Add<MeshRenderer>(g);
		Add<TextMesh>(g).text = "Tap";
		PlatformChanges p = Add<PlatformChanges>(g);
		p.Enabled = enabled;
		p.MobileEnabled = mobileEnabled;
		p.Mat = new Material();
		p.Textr = Tex("Keys");
		p.Text = "Click";
		return p;
	}

	[Fact]
	public void U3_PlatformChangesOnDesktopAndMobile()
	{
		PlatformChanges shown = Changes(true, false), hidden = Changes(false, true);
		Engine.Run(1);
		// On desktop, Enabled false hides the object. Enabled true applies Mat, the Keys texture
		// and the Click text.
		Assert.False(hidden.gameObject.activeSelf);
		Assert.Same(shown.Mat, shown.renderer.material);
		Assert.Equal("Keys Click", shown.renderer.material.mainTexture.name + " " + shown.GetComponent<TextMesh>().text);
		Application.platform = RuntimePlatform.Android;
		shown = Changes(false, true);
		hidden = Changes(true, false);
		Engine.Run(1);
		Assert.False(hidden.gameObject.activeSelf);
		// On Android, MobileEnabled decides visibility, and the shown object keeps its TextMesh
		// text, Tap, rather than taking Text.
		Assert.Equal("Tap", shown.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void U4_U5_U8_TipsTutorialAndParent()
	{
		GameObject g = Obj("Tips"), one = Obj("Tut1"), two = Obj("Tut2"), home = Obj("Home");
		Add<TextMesh>(g);
		Add<loadingTips>(g).TexteTips = new[] { "Swipe", "Peppers" };
		tutorial t = Add<tutorial>(g);
		t.Tut1 = one;
		t.Tut2 = two;
		ChangeParent c = Add<ChangeParent>(g);
		c.Parents = new[] { one, home };
		Engine.Run(1);
		Assert.Contains(g.GetComponent<TextMesh>().text, new[] { "Swipe", "Peppers" });
		// The tip is one of the given texts, and both tutorial objects start hidden.
		Assert.False(one.activeSelf || two.activeSelf);
		t.Active(two);
		Assert.True(two.activeSelf);
		t.Desactive(two);
		Assert.False(two.activeSelf);
		// The index picks from Parents: 1 makes Home the parent.
		c._ChangeParent(1);
		Assert.Same(home.transform, g.transform.parent);
	}

	[Fact]
	public void U6_AutoTapeTypesOneLetterAtATime()
	{
		GameObject g = Obj("Typed");
		Add<TextMesh>(g).text = "Hi!";
		Add<AudioSource>(g);
		AutoTape a = Add<AutoTape>(g);
		a.sound = new AudioClip();
		a.letterPause = 0.1f;
		Engine.Run(1);
		// The first letter shows after one frame with the sound played, and then one more letter
		// appears each 0.1 s.
		Assert.Equal("H", g.GetComponent<TextMesh>().text);
		Assert.Same(a.sound, g.audio.lastOneShot);
		Wait(0.1f);
		Assert.Equal("Hi", g.GetComponent<TextMesh>().text);
		Wait(0.2f);
		Assert.Equal("Hi!", g.GetComponent<TextMesh>().text);
	}

	[Fact]
	public void U7_SetRenderQueue()
	{
		GameObject g = Obj("Queued");
		Renderer r = Add<MeshRenderer>(g);
		r.sharedMaterials = new[] { new Material(), new Material(), new Material() };
		SetRenderQueue q = Add<SetRenderQueue>(g);
		q.queue = 3000;
		q.queues = new[] { 3001 };
		Engine.Run(1);
		// queues is applied by material index: only material 0 has an entry (3001). Material 1
		// keeps the default 2000, so queue 3000 does not reach it.
		Assert.Equal(new[] { 3001, 2000 }, new[] { r.sharedMaterials[0].renderQueue, r.sharedMaterials[1].renderQueue });
	}
}
