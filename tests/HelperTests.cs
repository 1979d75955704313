// Issue 8, item 8: the small helper components and utilities.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Root starts inactive, as shown by "Late" staying off in ActivateOn_SetsItsTargetsInAwakeOrStart.
/// Components therefore wake only at root.SetActive(true), after their fields are set. The
/// EventSystem on root delivers the clicks and pointer events.
/// </summary>
public class HelperTests : GameTest {
	readonly GameObject root;

	public HelperTests() {
		root = Kit.Node("Root", null, false);
		root.AddComponent<EventSystem>();
	}

	/// <summary>
	/// Adds T on a new child of root named name. Fields are given as alternating name and value.
	/// </summary>
	T Add<T>(string name, params object[] fields) where T : Component {
		return Kit.Add<T>(name, root.transform, fields);
	}

	static void Click(string path) {
		// Execute gives an empty string on success. Any other result is reported as the failure.
		Assert.Equal("", Player.Execute("click Root/" + path));
	}

	[Fact]
	public void Blink_HidesAndShowsItsTargetUntilDisabled() {
		var light = Kit.Node("Light", root.transform);
		// The ranges have zero width, so every wait is exactly 0.5 s. The target is expected
		// hidden at start, shown by 0.55 s, hidden 0.5 s later, and to stay hidden once disabled.
		var blink = Add<Blink>("Blinker", "target", light, "rate", new Range(0.5f, 0.5f), "waitBetween", new Range(0.5f, 0.5f));
		root.SetActive(true);
		Assert.False(light.activeSelf);
		Player.RunSeconds(0.55f);
		Assert.True(light.activeSelf);
		Player.RunSeconds(0.5f);
		Assert.False(light.activeSelf);
		blink.enabled = false;
		Player.RunSeconds(1f);
		Assert.False(light.activeSelf);
	}

	[Fact]
	public void StepRotate_TurnsOneStepEachRateWhileEnabled() {
		var spinner = Add<StepRotate>("Spinner");
		root.SetActive(true);
		// With default settings, 0.35 s is expected to leave the z angle at 240 degrees. Disabling
		// must freeze it there.
		Player.RunSeconds(0.35f);
		Assert.Equal(240f, spinner.transform.localRotation.eulerAngles.z, 1);
		spinner.enabled = false;
		Player.RunSeconds(0.5f);
		Assert.Equal(240f, spinner.transform.localRotation.eulerAngles.z, 1);
	}

	[Fact]
	public void SpriteAndTextureAnimations_StepThroughTheirFramesAndEnd() {
		List<Sprite> sprites = new[] { "s1", "s2", "s3" }.Select(s => Resources.Load<Sprite>("suspects/" + s)).ToList();
		// At 10 fps each frame lasts 0.1 s, so 0.15 s shows index 1. The sprite animation does not
		// loop.
		var sprite = Add<SpriteAnimation>("Walk", "sprites", sprites, "fps", 10, "loop", false, "snap", false);
		var image = sprite.gameObject.AddComponent<Image>();
		var textures = new List<Texture2D> { new Texture2D(1, 1), new Texture2D(2, 2), new Texture2D(3, 3) };
		var texture = Add<TextureAnimation>("Glow", "fps", 10, "autoPlay", false);
		var raw = texture.gameObject.AddComponent<RawImage>();
		bool completed = false;
		sprite.OnCompleted += a => completed = true;
		root.SetActive(true);
		// The true argument plays the list in reverse, so the first texture shown is the last one,
		// index 2. A copy of the list is passed.
		texture.Play(textures.ToList(), true);
		Assert.Same(textures[2], raw.texture);
		Player.RunSeconds(0.15f);
		Assert.Same(sprites[1], image.sprite);
		Assert.Same(textures[1], raw.texture);
		// By 0.95 s the three sprite frames are over. The sprite animation must report completion,
		// stop, and rest on its first sprite, while the texture animation keeps playing until
		// stopped.
		Player.RunSeconds(0.8f);
		Assert.True(completed);
		Assert.False(sprite.IsPlaying);
		Assert.Same(sprites[0], image.sprite);
		Assert.True(texture.IsPlaying);
		texture.Stop();
		Assert.Same(textures[2], raw.texture);
	}

	[Fact]
	public void SpriteAndTextureAnimations_PlayInReverseEachTimeAndKeepTheGivenList() {
		List<Sprite> sprites = new[] { "s1", "s2" }.Select(s => Resources.Load<Sprite>("suspects/" + s)).ToList();
		var textures = new List<Texture2D> { new Texture2D(1, 1), new Texture2D(2, 2) };
		var sprite = Add<SpriteAnimation>("Walk", "autoPlay", false);
		var image = sprite.gameObject.AddComponent<Image>();
		var texture = Add<TextureAnimation>("Glow", "autoPlay", false);
		var raw = texture.gameObject.AddComponent<RawImage>();
		root.SetActive(true);
		// Playing the same lists in reverse twice must start on the last item both times. The
		// given list must therefore not be reversed in place, since then the second run would
		// start on index 0.
		for (int i = 0; i < 2; i++) {
			sprite.Play(sprites, true);
			texture.Play(textures, true);
			Assert.Same(sprites[1], image.sprite);
			Assert.Same(textures[1], raw.texture);
		}
	}

	[Fact]
	public void SceneObjectAnimation_PlaysForwardThenBackwardUntilDisabled() {
		var animation = Add<Animation>("Door");
		animation.clip = new AnimationClip { name = "open", length = 1f };
		// waitOnStart is an empty range, so the 1 s clip plays at once. It runs forward until 1 s,
		// waits 0.5 s, then plays back. At 1.7 s its time is about 0.8, falling.
		var loop = Program.Set(animation.gameObject.AddComponent<SceneObjectAnimation>(), "waitOnStart", new Range(), "waitOnEnd", new Range(0.5f, 0.5f), "waitBetween", new Range(0.5f, 0.5f));
		root.SetActive(true);
		Player.RunSeconds(0.5f);
		Assert.True(animation.isPlaying);
		Assert.Equal(1f, animation["open"].speed);
		Player.RunSeconds(1.2f);
		Assert.Equal(-1f, animation["open"].speed);
		Assert.InRange(animation["open"].time, 0.5f, 1f);
		loop.enabled = false;
		// Disabling the loop must stop the animation and rewind it to 0.
		Assert.False(animation.isPlaying);
		Assert.Equal(0f, animation["open"].time);
	}

	[Fact]
	public void StretchImageAndRawImage_FitFillOrCropIntoTheirBounds() {
		var bounds = (RectTransform)Kit.Node("Frame", root.transform).transform;
		bounds.sizeDelta = new Vector2(200, 100);
		var image = Add<StretchImage>("Photo", "bounds", bounds);
		image.GetComponent<Image>().sprite = Resources.Load<Sprite>("suspects/s1");
		var raw = Add<StretchRawImage>("Video", "bounds", bounds);
		raw.GetComponent<RawImage>().texture = new Texture2D(400, 100);
		root.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 540);
		root.SetActive(true);
		Player.Frame();
		var imageRect = (RectTransform)image.transform;
		var rawRect = (RectTransform)raw.transform;
		// The sprite is fitted into 200×100 and is expected at 100×100, so height limits it. The
		// 400×100 texture, aspect 4, is limited by width to 200×50.
		Assert.Equal(new Vector2(100, 100), imageRect.sizeDelta);
		Assert.Equal(new Vector2(200, 50), rawRect.sizeDelta);

		image.Scale = StretchImage.ScaleMode.StretchToFill;
		Assert.Equal(new Vector2(200, 100), imageRect.sizeDelta);
		bounds.sizeDelta = new Vector2(100, 300);
		Player.Frame();
		// StretchToFill takes the bounds' size, and the next frame follows a change of bounds.
		Assert.Equal(new Vector2(100, 300), imageRect.sizeDelta);

		raw.Bounds = null;
		raw.Scale = ScaleMode.ScaleAndCrop;
		Player.Frame();
		raw.Height = 270;
		// Without bounds, the width comes from the CanvasScaler's 1920×540 aspect: 270 × 1920/540
		// = 960. The texture is wider, aspect 4, so cropping shows 3.5556/4 = 0.88889 of it.
		// Centred, that starts at (1 − 0.88889)/2 = 0.05556.
		Assert.Equal(new Vector2(960, 270), rawRect.sizeDelta);
		Rect uv = raw.GetComponent<RawImage>().uvRect;
		Assert.Equal(new[] { 0.05556f, 0, 0.88889f, 1 }, new[] { uv.x, uv.y, uv.width, uv.height }.Select(v => (float)System.Math.Round(v, 5)));
		raw.CropPivot = StretchRawImage.CropPivots.Right;
		// A right pivot moves the visible part to the right edge, so x is 1 − 0.88889 = 0.11111.
		Assert.Equal(0.1111111f, raw.GetComponent<RawImage>().uvRect.x, 5);
	}

	[Fact]
	public void Glass_RendersItsZoomCameraAndEasesBackToTheCentre() {
		var inertia = new Inertia3D();
		inertia.X.Value = 10f;
		var glass = Add<Glass>("Glass", "width", 64, "height", 32, "zoom", 4f, "inertia", inertia);
		Player.FillReferences(glass);
		root.SetActive(true);
		var camera = Program.Get<Camera>(glass, "zoomCamera");
		Assert.Same(camera.targetTexture, Program.Get<RawImage>(glass, "rawImage").texture);
		Assert.Equal(64, camera.targetTexture.width);
		// A zoom of 4 is expected to give an orthographic size of 0.25. The render texture uses
		// the given 64-pixel width.
		Assert.Equal(0.25f, camera.orthographicSize);
		Player.Frame();
		float start = glass.transform.position.x;
		Player.RunSeconds(1f);
		// The glass starts 10 off on x. After 1 s it must have eased to within a tenth of its
		// start, without reaching the centre.
		Assert.InRange(glass.transform.position.x, 0.001f, start / 10);
	}

	[Fact]
	public void UIButtonScale_GrowsWhilePressedAndReturnsOnRelease() {
		var button = Add<Button>("Button");
		var scale = button.gameObject.AddComponent<UIButtonScale>();
		root.SetActive(true);
		Player.Frame();
		var pointer = new PointerEventData(EventSystem.current);
		// The pointer events are sent directly, so press and release are separate steps.
		ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerDownHandler);
		Player.RunSeconds(0.5f);
		Assert.Equal(1.2f, button.transform.localScale.x, 2);
		ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerUpHandler);
		Player.RunSeconds(0.5f);
		Assert.Equal(1f, button.transform.localScale.x, 3);

		// A non-interactable button must ignore the press and keep scale 1.
		button.interactable = false;
		ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerDownHandler);
		Player.RunSeconds(0.5f);
		Assert.Equal(1f, button.transform.localScale.x, 3);
	}

	[Fact]
	public void UIButtonActivateAndUIPlaySound_ActOnClick() {
		var panel = Kit.Node("Panel", root.transform);
		Add<UIButtonActivate>("Toggle", "target", panel, "toggleMode", true);
		Add<UIButtonActivate>("Close", "target", panel, "state", false);
		var source = Add<AudioSource>("Speaker");
		Add<UIPlaySound>("Play", "audioSource", source, "audioClip", Resources.Load<AudioClip>("sounds/office"), "volume", 0.5f, "pitch", 1.5f);
		root.SetActive(true);

		// The panel starts active, so the first toggle hides it. Close sets the panel off rather
		// than flipping it, so a second Close leaves it off.
		Click("Toggle");
		Assert.False(panel.activeSelf);
		Click("Toggle");
		Assert.True(panel.activeSelf);
		Click("Close");
		Click("Close");
		Assert.False(panel.activeSelf);
		Click("Play");
		Assert.True(source.isPlaying);
		Assert.Equal("office", source.clip.name);
		// The sound must play on the given source with the given volume and pitch.
		Assert.Equal(new[] { 0.5f, 1.5f }, new[] { source.volume, source.pitch });
	}

	[Fact]
	public void ActivateOn_SetsItsTargetsInAwakeOrStart() {
		GameObject early = Kit.Node("Early", root.transform), late = Kit.Node("Late", root.transform, false);
		Add<ActivateOn>("Activator", "targets", new[] {
			new ActivateOn.ActivableObject { phase = ActivateOn.Phase.Awake, target = early, status = false },
			new ActivateOn.ActivableObject { phase = ActivateOn.Phase.Start, target = late, status = true } });
		root.SetActive(true);
		// Activation runs the Awake-phase entries at once, turning Early off. Start-phase entries
		// wait for the first frame, so Late is still off here.
		Assert.False(early.activeSelf || late.activeSelf);
		Player.Frame();
		Assert.True(late.activeSelf);
	}

	[Fact]
	public void AudioScreenAndAudioRepeat_PlayTheirSounds() {
		Kit.Loaders();
		var screen = Add<UIBaseScreen>("Screen");
		screen.gameObject.AddComponent<UIWindowFadeEffect>();
		Program.Set(screen.GetComponent<UIAnimatedWindow>(), "animTime", 0.5f);
		screen.gameObject.AddComponent<AudioScreen>();
		screen.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sounds/click");
		var repeat = Add<AudioRepeat>("Alarm", "interval", 0.5f);
		AudioSource alarm = repeat.GetComponent<AudioSource>(), swoosh = screen.GetComponent<AudioSource>();
		alarm.clip = Resources.Load<AudioClip>("sounds/click");
		root.SetActive(true);
		Player.Frame();
		Assert.False(swoosh.isPlaying);

		screen.Show();
		Assert.True(swoosh.isPlaying);
		Player.RunSeconds(0.6f);
		screen.Hide();
		// The screen's sound must play on Show and again on Hide, after the 0.5 s show has had 0.6
		// s to finish.
		Assert.True(swoosh.isPlaying);

		repeat.Play();
		Assert.True(alarm.isPlaying);
		Player.RunSeconds(0.6f);
		// The clip is expected to have ended by 0.6 s and to have started again within the next
		// 0.5 s. After Stop it must not start again.
		Assert.False(alarm.isPlaying);
		Player.RunSeconds(0.5f);
		Assert.True(alarm.isPlaying);
		repeat.Stop();
		Player.RunSeconds(1.2f);
		Assert.False(alarm.isPlaying);
	}

	[Fact]
	public void EasterEggTrigger_ShowsItsTargetsAfterEveryClipAndThenLocks() {
		var egg = Kit.Node("Egg", root.transform);
		var button = Add<Button>("Logo");
		var trigger = Add<EasterEggTrigger>("Egg trigger", "clips", new[] { Resources.Load<AudioClip>("sounds/click"), Resources.Load<AudioClip>("sounds/villain_laugh") },
			"targets", new[] { egg }, "buttons", new[] { button });
		root.SetActive(true);
		Assert.False(egg.activeSelf);
		Click("Logo");
		// With two clips, the first click only plays the first clip. The second click completes
		// the set, shows the targets and plays the last clip.
		Assert.False(egg.activeSelf);
		Click("Logo");
		Assert.True(trigger.HasTriggered && egg.activeSelf);
		Assert.Equal("villain_laugh", trigger.GetComponent<AudioSource>().clip.name);
		Click("Logo");
		// Once triggered, the next click locks the buttons.
		Assert.False(button.interactable);
	}

	/// <summary>
	/// Counts each action so the test can see when PressSequence fires.
	/// </summary>
	public class Knock : PressSequence {
		public int done;
		protected override void DoAction() { done++; }
	}

	[Fact]
	public void PressSequence_ActsOnEnoughClicksWithinItsInterval() {
		var knock = Add<Knock>("Door");
		knock.clickCount = 3;
		knock.interval = 2.5f;
		root.SetActive(true);
		// Before Init and IsEnabled are set, clicks must not count.
		Click("Door");
		Click("Door");
		Click("Door");
		Assert.Equal(0, knock.done);
		knock.Init();
		knock.IsEnabled = true;
		Click("Door");
		Click("Door");
		Click("Door");
		Assert.Equal(1, knock.done);
		// One click, then two more 2 s later, must not fire a second action.
		Click("Door");
		Player.RunSeconds(2f);
		Click("Door");
		Click("Door");
		Assert.Equal(1, knock.done);
	}

	[Fact]
	public void TimeScaleSwitcher_SetsTheTimeScaleWithControlAndADigit() {
		Add<TimeScaleSwitcher>("Switcher");
		root.SetActive(true);
		// Control plus a top-row 3 sets the time scale to 3.
		Kit.Press(KeyCode.LeftControl, KeyCode.Alpha3);
		Player.Frame();
		Assert.Equal(3f, Time.timeScale);
		Kit.Press(KeyCode.Keypad0);
		Player.Frame();
		// A digit without Control is ignored. A keypad digit with Control also counts, so keypad 0
		// sets the time scale to 0.
		Assert.Equal(3f, Time.timeScale);
		Kit.Press(KeyCode.LeftControl, KeyCode.Keypad0);
		Player.Frame();
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void UIDecoredItem_ShowsOneDecorationAtRandom() {
		var container = Kit.Node("Decorations", root.transform);
		for (int i = 0; i < 4; i++) Kit.Node("Decoration" + i, container.transform);
		var item = Add<UIDecoredItem>("Suspect", "decorationsContainer", container);
		root.SetActive(true);
		var shown = new HashSet<int>();
		for (int i = 0; i < 40; i++) {
			item.Random();
			Transform[] active = container.transform.GetChildren().Where(t => t.gameObject.activeSelf).ToArray();
			// Each draw must leave exactly one decoration active.
			Assert.Single(active);
			shown.Add(active[0].GetSiblingIndex());
		}
		// If all four were equally likely, 40 identical draws would have a chance of (1/4)^39.
		Assert.True(shown.Count > 1);
	}

	[Fact]
	public void TextureUtilityAndUIExtensions_BuildTexturesAndChangeAlpha() {
		var color = new Color(0.2f, 0.4f, 0.6f, 1f);
		Texture2D texture = TextureUtility.CreateTexture(4, 2, color);
		Assert.Equal(new[] { 4, 2 }, new[] { texture.width, texture.height });

		var image = Add<Image>("Image");
		image.color = color;
		image.ChangeAlpha(0.3f);
		// ChangeAlpha must keep the RGB values and replace only the alpha.
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0.3f), image.color);
	}
}
