// Issue 8, item 5: windows, their effects and transitions, window groups and the modal window.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowTests : GameTest {
	/// <summary>
	/// Parent of every window; each test activates it only after its windows are built.
	/// </summary>
	readonly GameObject canvas;
	/// <summary>
	/// Window events in the order they are raised, so tests can compare the whole sequence.
	/// </summary>
	readonly List<string> events = new List<string>();

	public WindowTests() {
		canvas = Kit.Node("Canvas", null, false);
	}

	/// <summary>
	/// Builds a named child of the canvas with a CanvasGroup, a UIAnimatedWindow whose animTime is
	/// set through Program.Set, and one component for each effect type. It records each of the four
	/// events as "&lt;name&gt; showing", "shown", "hiding" or "hidden".
	/// </summary>
	UIAnimatedWindow Window(string name, float animTime, params Type[] effects) {
		var go = Kit.Node(name, canvas.transform);
		go.AddComponent<CanvasGroup>();
		var window = Program.Set(go.AddComponent<UIAnimatedWindow>(), "animTime", animTime);
		foreach (Type effect in effects) go.AddComponent(effect);
		window.OnShowStarted += w => events.Add(w.name + " showing");
		window.OnShow += w => events.Add(w.name + " shown");
		window.OnHideStarted += w => events.Add(w.name + " hiding");
		window.OnHide += w => events.Add(w.name + " hidden");
		return window;
	}

	/// <summary>
	/// Maps an angle into (-180, 180] because eulerAngles reports 0 to 360, where a rotation just
	/// below zero would read near 360. For example, -450 % 360 is -90, plus 360 gives 270, % 360
	/// leaves 270, and that returns -90.
	/// </summary>
	static float Angle(float degrees) {
		float a = ((degrees % 360) + 360) % 360;
		return a > 180 ? a - 360 : a;
	}

	[Fact]
	public void UIWindow_ShowsAndHidesItsTargetAndCallsItsTriggers() {
		var decor = Kit.Node("Decor", canvas.transform);
		var container = Kit.Node("Stars", decor.transform);
		var star = Kit.Node("Star", container.transform, false);
		// The trigger calls Random on the decor when showing completes, which the test sees as the
		// only star under the container becoming active.
		Program.Set(decor.AddComponent<UIDecoredItem>(), "decorationsContainer", container);
		var go = Kit.Node("Window", canvas.transform);
		var target = Kit.Node("Panel", go.transform);
		var trigger = Program.Set(new UIWindow.WindowTrigger(), "target", decor, "functionName", "Random", "trigger", UIWindow.WindowTrigger.TriggerType.ShowCompleted);
		var window = Program.Set(go.AddComponent<UIWindow>(), "target", target, "triggers", new List<UIWindow.WindowTrigger> { trigger });
		window.OnShowStarted += w => events.Add("showing");
		window.OnShow += w => events.Add("shown");
		window.OnHide += w => events.Add("hidden");
		canvas.SetActive(true);
		Player.Frame();
		// After the first frame the window is initialized and its target is hidden.
		Assert.True(window.Initialized);
		Assert.False(target.activeSelf);

		// A plain UIWindow has no animation, so Show and Hide take effect with no frames run. No
		// hiding handler is attached, so three entries are expected.
		window.Show();
		Assert.True(target.activeSelf);
		Assert.True(window.IsVisible);
		Assert.Same(window, UIWindow.CurrentWindow);
		Assert.True(star.activeSelf);
		window.Hide();
		Assert.False(target.activeSelf);
		Assert.Null(UIWindow.CurrentWindow);
		Assert.Equal(new[] { "showing", "shown", "hidden" }, events);
	}

	[Fact]
	public void UIAnimatedWindow_FadesInAndOutOverItsAnimTime() {
		UIAnimatedWindow window = Window("Dialog", 1f, typeof(UIWindowFadeEffect));
		CanvasGroup group = window.GetComponent<CanvasGroup>();
		canvas.SetActive(true);
		Player.Frame();
		Assert.False(window.gameObject.activeSelf);
		Assert.Equal(0f, group.alpha);
		// Drops anything recorded during start-up so the final check covers only this Show/Hide
		// cycle.
		events.Clear();

		// With animTime 1, alpha is about 0.5 halfway through. IsVisible and interaction come only
		// when showing completes, and Hide turns off interaction at once.
		window.Show();
		Assert.True(window.IsAnimating);
		Player.RunSeconds(0.5f);
		Assert.InRange(group.alpha, 0.4f, 0.6f);
		Assert.False(window.IsVisible);
		Player.RunSeconds(0.6f);
		Assert.Equal(1f, group.alpha);
		Assert.True(window.IsVisible && group.interactable && group.blocksRaycasts);

		window.Hide();
		Assert.False(group.interactable);
		Player.RunSeconds(1.1f);
		Assert.Equal(0f, group.alpha);
		Assert.False(window.gameObject.activeSelf);
		Assert.Equal(new[] { "Dialog showing", "Dialog shown", "Dialog hiding", "Dialog hidden" }, events);
	}

	[Fact]
	public void ScaleSlideAndRotateEffects_ReachTheirEndStates() {
		UIAnimatedWindow window = Window("Card", 1f, typeof(UIWindowScaleEffect), typeof(UIWindowSlideEffect), typeof(UIWindowRotateEffect));
		// The slide works in pixels from 300, giving start states of scale 0.001, x 300 and a y
		// rotation of 90 degrees.
		Program.Set(window.GetComponent<UIWindowSlideEffect>(), "units", UIWindowSlideEffect.UnitType.Pixel, "startOffset", 300f);
		var rect = (RectTransform)window.transform;
		canvas.SetActive(true);
		Player.Frame();
		Assert.Equal(0.001f, rect.localScale.x, 4);
		Assert.Equal(300f, rect.anchoredPosition.x);
		Assert.Equal(90f, Angle(rect.localRotation.eulerAngles.y), 2);

		window.Show();
		Player.RunSeconds(0.5f);
		Assert.InRange(rect.anchoredPosition.x, 1f, 299f);
		Player.RunSeconds(0.6f);
		Assert.Equal(1f, rect.localScale.x, 4);
		Assert.Equal(0f, rect.anchoredPosition.x, 2);
		Assert.Equal(0f, Angle(rect.localRotation.eulerAngles.y), 2);
		Assert.True(window.IsVisible);

		// Hide(0) returns to the hidden end state and deactivates the window without running a
		// frame.
		window.Hide(0);
		Assert.Equal(300f, rect.anchoredPosition.x);
		Assert.False(window.gameObject.activeSelf);
	}

	/// <summary>
	/// Both windows get all four effects and a slide offset of 1. First is shown with Show(0), so
	/// the group starts with it visible and idle.
	/// </summary>
	T Group<T>(out UIAnimatedWindow first, out UIAnimatedWindow second) where T : TransitionBaseGroup {
		Type[] effects = { typeof(UIWindowSlideEffect), typeof(UIWindowScaleEffect), typeof(UIWindowFadeEffect), typeof(UIWindowRotateEffect) };
		first = Window("First", 1f, effects);
		second = Window("Second", 1f, effects);
		foreach (var window in new[] { first, second }) Program.Set(window.GetComponent<UIWindowSlideEffect>(), "startOffset", 1f);
		var group = Program.Set(Kit.Node("Group", canvas.transform).AddComponent<T>(), "windows", new List<UIAnimatedWindow> { first, second });
		canvas.SetActive(true);
		Player.Frame();
		first.Show(0);
		return group;
	}

	[Fact]
	public void MoveHorizontalGroup_SlidesToTheNextWindowAndBackOnlyWhenIdle() {
		UIAnimatedWindow first, second;
		var move = Group<MoveHorizontalTransitionGroup>(out first, out second);
		// Previous is called while Next is still animating and has no effect: after 1.1 s second
		// is visible at x 0.
		move.Next();
		move.Previous();
		Player.RunSeconds(0.5f);
		Assert.True(first.IsAnimating && second.IsAnimating);
		Player.RunSeconds(0.6f);
		Assert.False(first.gameObject.activeSelf);
		Assert.True(second.IsVisible);
		Assert.Equal(0f, ((RectTransform)second.transform).anchoredPosition.x, 2);
		move.Previous();
		Player.RunSeconds(1.1f);
		Assert.True(first.IsVisible);
		Assert.False(second.gameObject.activeSelf);
		Assert.Equal(0f, ((RectTransform)first.transform).anchoredPosition.x, 2);

	}

	[Fact]
	public void FlipHorizontalGroup_TurnsAboutTheEdgeIntoTheNextWindow() {
		UIAnimatedWindow first, second;
		var flip = Group<FlipHorizontalTransitionGroup>(out first, out second);
		// After the flip, second's x pivot is 1 and it faces front, while first is left turned 90
		// degrees. FlipTop then moves first's y pivot to 1.
		flip.Next();
		Player.RunSeconds(1.1f);
		Assert.True(second.IsVisible);
		Assert.False(first.gameObject.activeSelf);
		Assert.Equal(1f, ((RectTransform)second.transform).pivot.x);
		Assert.Equal(0f, Angle(second.transform.localRotation.eulerAngles.y), 2);
		Assert.Equal(90f, Angle(first.transform.localRotation.eulerAngles.y), 2);
		second.FlipTop(first);
		Assert.Equal(1f, ((RectTransform)first.transform).pivot.y);
	}

	[Fact]
	public void SlideVerticalGroup_ScalesFadesAndSlidesIntoTheNextWindow() {
		UIAnimatedWindow first, second;
		var slide = Group<SlideVerticalTransitionGroup>(out first, out second);
		// Second ends fully scaled, opaque and at y 0, while first is left at y 1080.
		slide.Next();
		Player.RunSeconds(1.1f);
		Assert.True(second.IsVisible);
		Assert.False(first.gameObject.activeSelf);
		Assert.Equal(0f, ((RectTransform)second.transform).anchoredPosition.y, 2);
		Assert.Equal(1f, second.transform.localScale.y, 3);
		Assert.Equal(1f, second.GetComponent<CanvasGroup>().alpha, 3);
		Assert.Equal(1080f, ((RectTransform)first.transform).anchoredPosition.y, 2);
	}

	[Fact]
	public void UIWindowGroup_StartsShownAndHidesTogether() {
		UIAnimatedWindow a = Window("A", 0.5f, typeof(UIWindowFadeEffect)), b = Window("B", 0.5f, typeof(UIWindowScaleEffect));
		// With StartMode.Show the group is animating after the first frame and visible once the
		// 0.5 s animations end. Hide(0f) stops and hides both windows at once.
		var group = Program.Set(Kit.Node("Group", canvas.transform).AddComponent<UIWindowGroup>(), "windows", new List<UIAnimatedWindow> { a, b }, "startMode", UIWindowGroup.StartMode.Show);
		canvas.SetActive(true);
		Player.Frame();
		Assert.True(group.IsAnimating);
		Player.RunSeconds(0.6f);
		Assert.True(group.IsVisible);
		group.Hide(0f);
		Assert.False(group.IsAnyVisible || group.IsAnyAnimating);
		Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
	}

	/// <summary>
	/// Button with a Label child Text, which GetComponentInChildren finds when the test reads or
	/// sets the button's text.
	/// </summary>
	static Button TextButton(string name, Transform parent) {
		var button = Kit.Node(name, parent).AddComponent<Button>();
		Kit.Node("Label", button.transform).AddComponent<Text>();
		return button;
	}

	[Fact]
	public void UIModalWindow_AsksAndAnswersThroughItsButtons() {
		var go = Kit.Node("Modal", canvas.transform);
		go.AddComponent<CanvasGroup>();
		Button yes = TextButton("Yes", go.transform), cancel = TextButton("Cancel", go.transform);
		// Only the three buttons are set here, before FillReferences runs on the modal.
		var modal = Program.Set(go.AddComponent<UIModalWindow>(), "yesButton", yes, "noButton", TextButton("No", go.transform), "cancelButton", cancel);
		Player.FillReferences(modal);
		canvas.SetActive(true);
		Player.Frame();
		// After the first frame the modal is the shared instance.
		Assert.Same(modal, UIModalWindow.Instance);

		string answer = null;
		// A question with two callbacks hides the cancel button. YesText set after Show still
		// relabels the button, and clicking No runs the second callback and hides the window.
		modal.Show("Quit?", () => answer = "yes", () => answer = "no");
		modal.YesText = "Sure";
		Assert.Equal("Quit?", Program.Get<Text>(modal, "question").text);
		Assert.Equal("Sure", yes.GetComponentInChildren<Text>().text);
		Assert.False(cancel.gameObject.activeSelf);
		Assert.Equal("", Player.Execute("click Canvas/Modal/No"));
		Assert.Equal("no", answer);
		Assert.False(modal.Window.IsVisible);

		// The image form shows the images container with the sprite, hides the raw image and the
		// yes button, and Cancel runs its single callback.
		modal.Show("Look", Resources.Load<Sprite>("suspects/s1"), () => answer = "cancel");
		Assert.True(Program.Get<Transform>(modal, "imagesContainer").gameObject.activeSelf);
		Assert.Equal("s1", Program.Get<Image>(modal, "image").sprite.name);
		Assert.False(Program.Get<RawImage>(modal, "rawImage").gameObject.activeSelf);
		Assert.False(yes.gameObject.activeSelf);
		Assert.Equal("", Player.Execute("click Canvas/Modal/Cancel"));
		Assert.Equal("cancel", answer);
	}
}
