// The stand-in's own player (no Unity API; Unity is not on this machine): the typed-command half. It
// answers `screen` (what shows), works the UI through ExecuteEvents as the event system does (`click`,
// `hold`, `drag`, `type`, `set`), presses keys (`key`), runs frames (`wait`) and ends (`quit`). Every command but
// screen, wait and quit, when it succeeds, then runs one second of frames. The frame loop half is Player.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine {
	public static partial class Player {
		public static void Run(TextReader input, TextWriter output) {
			while (!QuitRequested) {
				string line = input.ReadLine();
				if (line == null)
					break;
				string answer = Execute(line);
				if (answer.Length > 0)
					output.WriteLine(answer);
				output.Flush();
			}
			if (!QuitRequested)
				RequestQuit();
		}

		public static string Execute(string commandLine) {
			string line = (commandLine ?? "").Trim();
			if (line.Length == 0)
				return "";
			int space = line.IndexOf(' ');
			string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
			string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
			string answer;
			switch (verb) {
				case "screen":
					return PlayerCommands.Screen();
				case "quit":
					RequestQuit();
					return "";
				case "wait":
					float seconds;
					if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
						return "error: wait needs a number of seconds, not \"" + rest + "\"";
					RunSeconds(seconds);
					return "";
				case "click":
					answer = PlayerCommands.Click(rest);
					break;
				case "drag":
					answer = PlayerCommands.Drag(rest);
					break;
				case "type":
					answer = PlayerCommands.Type(rest);
					break;
				case "set":
					answer = PlayerCommands.Set(rest);
					break;
				case "key":
					answer = PlayerCommands.Key(rest);
					break;
				case "hold":
					answer = PlayerCommands.Hold(rest);
					break;
				default:
					return "error: unknown command \"" + verb + "\" (screen, click, hold, drag, type, set, key, wait, quit)";
			}
			if (answer.Length == 0)
				RunSeconds(1f);
			return answer;
		}
	}

	// The commands' work, apart from Player so that its names stay clear of the frame loop's half.
	internal static class PlayerCommands {
		// The object the pointer was last over, which gets the exit events when the pointer moves on.
		static GameObject hovered;

		// ---- paths ----

		static string PathOf(Transform t) {
			return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
		}

		// The path as a command takes it: a later one of several shown siblings so named gets its "#n".
		static string ShownPath(Transform t) {
			if (t.parent == null)
				return t.gameObject.name;
			string numbered = Numbered(t);
			return ShownPath(t.parent) + "/" + (numbered.EndsWith("#1", StringComparison.Ordinal) ? t.gameObject.name : numbered);
		}

		// The name with "#n", its place among the active siblings so named (e.g. the second shown item of a pool).
		static string Numbered(Transform t) {
			int n = 1;
			for (int i = 0; t.parent != null && i < t.GetSiblingIndex(); i++)
				if (t.parent.GetChild(i).gameObject.name == t.gameObject.name && t.parent.GetChild(i).gameObject.activeSelf)
					n++;
			return t.gameObject.name + "#" + n;
		}

		static void Match(Transform t, string[] names, int index, List<GameObject> found) {
			if (t.gameObject.name != names[index] && Numbered(t) != names[index])
				return;
			if (index == names.Length - 1) {
				found.Add(t.gameObject);
				return;
			}
			for (int i = 0; i < t.childCount; i++)
				Match(t.GetChild(i), names, index + 1, found);
		}

		// The object at the path: the first active one of that path, or else the first inactive one; a name with
		// "#n" picks the n-th of the active siblings so named.
		static GameObject Find(string path) {
			string[] names = path.Trim().Split('/');
			var found = new List<GameObject>();
			foreach (GameObject root in Player.Roots.ToList()) {
				if (root != null)
					Match(root.transform, names, 0, found);
			}
			return found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
		}

		// An object a pointer can reach: it exists, is active, and no CanvasGroup above it blocks raycasts.
		static string Reach(string path, out GameObject target) {
			// In Unity a pointer reaches an object only when a raycast at its screen position hits
			// it, so a Graphic with raycastTarget off or another object drawn over it would stop
			// the pointer. Here the object is found by its path, and only its being inactive or an
			// enabled CanvasGroup with blocksRaycasts off on it or above it can refuse the
			// pointer.
			target = Find(path);
			if (target == null)
				return "error: no object " + path;
			if (!target.activeInHierarchy)
				return "error: " + path + " is not active";
			for (Transform t = target.transform; t != null; t = t.parent) {
				foreach (CanvasGroup group in t.GetComponents<CanvasGroup>()) {
					if (group.enabled && !group.blocksRaycasts)
						return "error: " + path + " does not take the pointer (CanvasGroup " + PathOf(t) + " blocks it)";
				}
			}
			return "";
		}

		// The path followed by the rest of the words: the shortest run of words that names an object.
		static string SplitPath(string text, out GameObject target, out string value) {
			string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			for (int n = 1; n <= words.Length; n++) {
				string path = string.Join(" ", words, 0, n);
				if (Find(path) != null) {
					value = Unquote(string.Join(" ", words, n, words.Length - n));
					return Reach(path, out target);
				}
			}
			target = null;
			value = "";
			return "error: no object " + (words.Length > 0 ? words[0] : "(none given)");
		}

		static string Unquote(string text) {
			if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
				return text.Substring(1, text.Length - 2);
			return text;
		}

		// ---- pointer ----

		static PointerEventData NewPointer(GameObject target) {
			var data = new PointerEventData(EventSystem.current);
			data.button = PointerEventData.InputButton.Left;
			RectTransform rect = target.transform as RectTransform;
			if (rect != null) {
				var corners = new Vector3[4];
				rect.GetWorldCorners(corners);
				// The pointer sits at the centre of the rect's world corners. Unity's
				// PointerEventData.position is in screen pixels, which match world coordinates
				// only on a Screen Space Overlay canvas. A target without a RectTransform keeps
				// the zero position.
				data.position = new Vector2((corners[0].x + corners[2].x) / 2f, (corners[0].y + corners[2].y) / 2f);
			}
			data.pressPosition = data.position;
			return data;
		}

		static List<GameObject> Chain(GameObject target) {
			var chain = new List<GameObject>();
			for (Transform t = target == null ? null : target.transform; t != null; t = t.parent)
				chain.Add(t.gameObject);
			return chain;
		}

		// The pointer moves over the target: exit for what it leaves, enter for what it comes over.
		static void Hover(GameObject target, PointerEventData data) {
			List<GameObject> before = Chain(hovered), after = Chain(target);
			foreach (GameObject left in before.Where(o => !after.Contains(o)))
				ExecuteEvents.Execute(left, data, ExecuteEvents.pointerExitHandler);
			hovered = target;
			foreach (GameObject entered in after.Where(o => !before.Contains(o)))
				ExecuteEvents.Execute(entered, data, ExecuteEvents.pointerEnterHandler);
		}

		static void Press(GameObject target, PointerEventData data) {
			data.eligibleForClick = true;
			data.delta = Vector2.zero;
			data.dragging = false;
			data.pressPosition = data.position;
			// Pressing elsewhere than the selected object deselects it.
			EventSystem system = EventSystem.current;
			if (system != null && ExecuteEvents.GetEventHandler<ISelectHandler>(target) != system.currentSelectedGameObject)
				system.SetSelectedGameObject(null, data);
			GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
			if (pressed == null)
				pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
			data.pointerPress = pressed;
			data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
			if (data.pointerDrag != null)
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
		}

		static void Release(GameObject target, PointerEventData data) {
			ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
			GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
			if (data.pointerPress != null && data.pointerPress == clickHandler && data.eligibleForClick)
				ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
			else if (data.pointerDrag != null && data.dragging)
				ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.dropHandler);
			data.eligibleForClick = false;
			data.pointerPress = null;
			if (data.pointerDrag != null && data.dragging)
				ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
			data.dragging = false;
			data.pointerDrag = null;
		}

		internal static string Click(string path) {
			GameObject target;
			string error = Reach(path, out target);
			if (error.Length > 0)
				return error;
			if (ExecuteEvents.GetEventHandler<IPointerClickHandler>(target) == null && ExecuteEvents.GetEventHandler<IPointerDownHandler>(target) == null)
				return "error: nothing at " + path + " takes a click";
			PointerEventData data = NewPointer(target);
			Hover(target, data);
			Press(target, data);
			Release(target, data);
			return "";
		}

		// hold PATH SECONDS: press on the object, keep the pointer down for that many seconds of frames, release.
		internal static string Hold(string text) {
			int space = text.LastIndexOf(' ');
			float seconds;
			if (space < 0 || !float.TryParse(text.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
				return "error: hold needs PATH SECONDS";
			string path = text.Substring(0, space).Trim();
			GameObject target;
			string error = Reach(path, out target);
			if (error.Length > 0)
				return error;
			if (ExecuteEvents.GetEventHandler<IPointerDownHandler>(target) == null)
				return "error: nothing at " + path + " takes a press";
			PointerEventData data = NewPointer(target);
			Hover(target, data);
			Press(target, data);
			Player.RunSeconds(seconds);
			Release(target, data);
			return "";
		}

		// drag PATH DX DY: press on the object, move the pointer by DX, DY pixels, release. The pointer is
		// taken to stay over the object, which gets the drop.
		internal static string Drag(string text) {
			string[] words = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float dx = 0, dy = 0;
			if (words.Length < 3
				|| !float.TryParse(words[words.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
				|| !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
				return "error: drag needs PATH DX DY";
			string path = string.Join(" ", words, 0, words.Length - 2);
			GameObject target;
			string error = Reach(path, out target);
			if (error.Length > 0)
				return error;
			if (ExecuteEvents.GetEventHandler<IDragHandler>(target) == null)
				return "error: nothing at " + path + " can be dragged";
			PointerEventData data = NewPointer(target);
			Hover(target, data);
			Press(target, data);
			data.eligibleForClick = false;
			data.dragging = true;
			// Unity sends BeginDrag only once the pointer has moved past the drag threshold, and
			// then one OnDrag for each frame the pointer moves. Here BeginDrag, a single OnDrag
			// carrying the whole DX, DY delta and the release all happen in one go, with no frames
			// run between them.
			ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
			data.delta = new Vector2(dx, dy);
			data.position = data.pressPosition + data.delta;
			ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
			Release(target, data);
			return "";
		}

		// ---- controls ----

		internal static string Type(string text) {
			GameObject target;
			string value;
			string error = SplitPath(text, out target, out value);
			if (error.Length > 0)
				return error;
			InputField field = target.GetComponent<InputField>();
			if (field == null)
				return "error: " + PathOf(target.transform) + " is not an input";
			if (!field.isActiveAndEnabled || !field.IsInteractable())
				return "error: " + PathOf(target.transform) + " is not interactable";
			field.ActivateInputField();
			field.text = value;
			field.DeactivateInputField();
			return "";
		}

		internal static string Set(string text) {
			GameObject target;
			string value;
			string error = SplitPath(text, out target, out value);
			if (error.Length > 0)
				return error;
			string path = PathOf(target.transform);
			Selectable control = (Selectable)target.GetComponent<Slider>() ?? (Selectable)target.GetComponent<Toggle>() ?? target.GetComponent<Dropdown>();
			if (control == null)
				return "error: " + path + " is not a slider, toggle or dropdown";
			if (!control.isActiveAndEnabled || !control.IsInteractable())
				return "error: " + path + " is not interactable";
			Slider slider = control as Slider;
			if (slider != null) {
				float number;
				if (!float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					return "error: slider " + path + " needs a number, not \"" + value + "\"";
				slider.value = number;
				return "";
			}
			Toggle toggle = control as Toggle;
			if (toggle != null) {
				string word = value.ToLowerInvariant();
				if (word == "true" || word == "on" || word == "1")
					toggle.isOn = true;
				else if (word == "false" || word == "off" || word == "0")
					toggle.isOn = false;
				else
					return "error: toggle " + path + " needs on or off, not \"" + value + "\"";
				return "";
			}
			Dropdown dropdown = (Dropdown)control;
			int index;
			if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
				index = dropdown.options.FindIndex(o => string.Equals((o.text ?? "").Trim(), value.Trim(), StringComparison.OrdinalIgnoreCase));
			if (index < 0 || index >= dropdown.options.Count)
				return "error: dropdown " + path + " has no option \"" + value + "\" (" + string.Join(", ", dropdown.options.Select((o, i) => i + " \"" + o.text + "\"").ToArray()) + ")";
			dropdown.value = index;
			return "";
		}

		internal static string Key(string name) {
			KeyCode key;
			if (name.Length == 0 || char.IsDigit(name[0]) || name[0] == '-' || !Enum.TryParse(name, true, out key))
				return "error: unknown key \"" + name + "\"";
			Input.Press(key);
			return "";
		}

		// ---- screen ----

		class Window {
			public string path;
			public readonly List<string> lines = new List<string>();
		}

		static string Quote(string text) {
			return "\"" + (text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
		}

		static string Number(float value) {
			return value.ToString("0.##", CultureInfo.InvariantCulture);
		}

		static bool HasWindow(GameObject o) {
			return o.GetComponents<Canvas>().Length > 0 || o.GetComponents<CanvasGroup>().Any(g => g.enabled);
		}

		// An object that takes clicks or drags without being a control, e.g. a scene or a language switch.
		static string Handles(GameObject o) {
			bool click = false, drag = false;
			foreach (Component c in o.GetComponents<Component>()) {
				Behaviour b = c as Behaviour;
				if (b != null && !b.enabled)
					continue;
				EventTrigger trigger = c as EventTrigger;
				if (trigger != null) {
					click |= trigger.triggers.Any(e => e.eventID == EventTriggerType.PointerClick || e.eventID == EventTriggerType.PointerDown);
					drag |= trigger.triggers.Any(e => e.eventID == EventTriggerType.Drag || e.eventID == EventTriggerType.BeginDrag);
					continue;
				}
				click |= c is IPointerClickHandler || c is IPointerDownHandler;
				drag |= c is IDragHandler;
			}
			return click ? "click" : drag ? "drag" : null;
		}

		// A control's line without its label, or null when the object is none of the listed controls.
		static string ControlLine(GameObject o, string path) {
			Selectable selectable = o.GetComponent<Selectable>();
			string state = selectable != null && (!selectable.enabled || !selectable.IsInteractable()) ? " (disabled)" : "";
			if (o.GetComponent<Button>() != null)
				return "button " + path + state;
			Toggle toggle = o.GetComponent<Toggle>();
			if (toggle != null)
				return "toggle " + path + ": " + (toggle.isOn ? "on" : "off") + state;
			Slider slider = o.GetComponent<Slider>();
			if (slider != null)
				return "slider " + path + ": " + Number(slider.value) + state;
			Dropdown dropdown = o.GetComponent<Dropdown>();
			if (dropdown != null) {
				string shown = dropdown.value >= 0 && dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "";
				return "dropdown " + path + ": " + Quote(shown) + state;
			}
			InputField field = o.GetComponent<InputField>();
			if (field != null)
				return "input  " + path + ": " + Quote(field.text) + state;
			if (selectable != null)
				return null;
			string handles = Handles(o);
			return handles == null ? null : handles.PadRight(6) + " " + path;
		}

		// Walks the active tree: each object with a Canvas or a visible CanvasGroup opens a window; texts and
		// controls go to the nearest window above; texts inside a control become its label (inputs, dropdowns
		// and sliders show their value instead, draggables let them through).
		static void Visit(Transform t, float alpha, Window window, List<Window> windows, List<string> label) {
			GameObject o = t.gameObject;
			if (!o.activeSelf || o.GetComponents<Canvas>().Any(c => !c.enabled))
				return;
			foreach (CanvasGroup group in o.GetComponents<CanvasGroup>())
				if (group.enabled)
					alpha *= group.alpha;
			if (alpha <= 0f)
				return;
			string path = ShownPath(t);
			if (HasWindow(o)) {
				window = new Window { path = path };
				windows.Add(window);
				label = null;
			}
			if (window != null) {
				List<string> ownLabel = null;
				string control = ControlLine(o, path);
				int lineIndex = -1;
				if (control != null) {
					window.lines.Add(control);
					lineIndex = window.lines.Count - 1;
					if (!control.StartsWith("drag", StringComparison.Ordinal))
						ownLabel = new List<string>();
				}
				foreach (Graphic image in o.GetComponents<Graphic>().Where(g => g.enabled && (g is Image || g is RawImage))) {
					Image sprited = image as Image;
					Color c = image.color;
					string name = sprited != null && sprited.sprite != null ? " " + sprited.sprite.name : "";
					string color = c.r < 1f || c.g < 1f || c.b < 1f ? string.Format(" #{0:X2}{1:X2}{2:X2}", (int)Math.Round(c.r * 255), (int)Math.Round(c.g * 255), (int)Math.Round(c.b * 255)) : "";
					window.lines.Add("image  " + path + (name.Length + color.Length > 0 ? ":" + name + color : ""));
				}
				foreach (Text text in o.GetComponents<Text>()) {
					if (!text.enabled || string.IsNullOrEmpty(text.text))
						continue;
					if (ownLabel != null)
						ownLabel.Add(text.text);
					else if (label != null)
						label.Add(text.text);
					else
						window.lines.Add("text   " + path + ": " + Quote(text.text) + " size " + text.fontSize);
				}
				for (int i = 0; i < t.childCount; i++)
					Visit(t.GetChild(i), alpha, window, windows, ownLabel ?? label);
				if (ownLabel != null && ownLabel.Count > 0 && o.GetComponent<InputField>() == null && o.GetComponent<Dropdown>() == null)
					window.lines[lineIndex] += " " + string.Join(" ", ownLabel.Select(Quote).ToArray());
				return;
			}
			for (int i = 0; i < t.childCount; i++)
				Visit(t.GetChild(i), alpha, window, windows, label);
		}

		static IEnumerable<Transform> AllTransforms(Transform t) {
			yield return t;
			for (int i = 0; i < t.childCount; i++)
				foreach (Transform child in AllTransforms(t.GetChild(i)))
					yield return child;
		}

		internal static string Screen() {
			var windows = new List<Window>();
			List<GameObject> roots = Player.Roots.Where(r => r != null).ToList();
			foreach (GameObject root in roots)
				Visit(root.transform, 1f, null, windows, null);
			var output = new StringBuilder();
			foreach (Window window in windows.Where(w => w.lines.Count > 0)) {
				output.Append("window ").Append(window.path).Append('\n');
				foreach (string line in window.lines)
					output.Append("  ").Append(line).Append('\n');
			}
			foreach (GameObject root in roots) {
				foreach (Transform t in AllTransforms(root.transform)) {
					foreach (AudioSource source in t.GetComponents<AudioSource>()) {
						if (source.isPlaying)
							output.Append("sound ").Append(source.clip.name).Append(" volume ").Append(Number(source.volume)).Append('\n');
					}
					foreach (RenderHeads.Media.AVProVideo.MediaPlayer video in t.GetComponents<RenderHeads.Media.AVProVideo.MediaPlayer>()) {
						if (video.Control.IsPlaying())
							output.Append("sound ").Append(Path.GetFileNameWithoutExtension(video.m_VideoPath)).Append(" volume ").Append(Number(video.Control.GetVolume())).Append('\n');
					}
				}
			}
			return output.Length == 0 ? "(nothing shows)" : output.ToString().TrimEnd('\n');
		}
	}
}
