// The stand-in's own player (no Unity API; Unity is not on this machine): the frame loop half. It
// keeps the object tree's roots, runs the life cycle (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy, found by name on the class chain, private too), coroutines and Invoke timers,
// destroys at the end of the frame and advances Time by a fixed step per frame.
// The typed-command half is PlayerCommands.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static partial class Player {
		public const float FrameTime = 1f / 30f;
		const double TimeEpsilon = 1e-5;

		const BindingFlags DeclaredMembers = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly List<Transform> rootTransforms = new List<Transform>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static int frameIndex;
		static bool quitRequested;

		class Timer {
			internal MonoBehaviour owner;
			internal string methodName;
			internal double due;
			internal float repeatRate;
		}

		public static bool QuitRequested {
			get { return quitRequested; }
		}

		internal static void RequestQuit() {
			quitRequested = true;
		}

		/// <summary>The root GameObjects, in creation order.</summary>
		public static IEnumerable<GameObject> Roots {
			get { return rootTransforms.Select(root => root.gameObject).ToArray(); }
		}

		/// <summary>One frame: Start of new behaviours, Update, coroutines, Invoke timers, LateUpdate,
		/// end-of-frame coroutines, pending destroys; then Time advances.</summary>
		public static void Frame() {
			frameIndex++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.unscaledDeltaTime = FrameTime;
			RunStarts();
			foreach (Behaviour behaviour in behaviours.ToArray()) {
				if (behaviour.startCalled && behaviour.enableCalled && !behaviour.wasDestroyed) Send(behaviour, "Update");
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (!coroutine.finished && CanResume(coroutine)) Step(coroutine);
			}
			RunTimers();
			foreach (Behaviour behaviour in behaviours.ToArray()) {
				if (behaviour.startCalled && behaviour.enableCalled && !behaviour.wasDestroyed) Send(behaviour, "LateUpdate");
			}
			foreach (Coroutine coroutine in coroutines.Where(c => c.waitingFor is WaitForEndOfFrame).ToArray()) {
				if (!coroutine.finished) Step(coroutine);
			}
			while (pendingDestroys.Count > 0) {
				Object[] destroys = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object obj in destroys) DestroyNow(obj);
			}
			Time.timeValue += Time.deltaTime;
			Time.unscaledTimeValue += FrameTime;
			Time.frameCount++;
			Input.EndFrame();
		}

		/// <summary>Runs frames until that many seconds of unscaled time have passed, or until quit.</summary>
		public static void RunSeconds(float seconds) {
			double end = Time.unscaledTimeValue + seconds;
			while (Time.unscaledTimeValue < end - TimeEpsilon && !quitRequested) Frame();
		}

		/// <summary>Destroys every object and clears time, timers, coroutines and the quit flag.</summary>
		public static void Reset() {
			foreach (Transform root in rootTransforms.ToArray()) DestroyNow(root.gameObject);
			rootTransforms.Clear();
			behaviours.Clear();
			coroutines.Clear();
			timers.Clear();
			pendingDestroys.Clear();
			Time.timeValue = 0;
			Time.unscaledTimeValue = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.deltaTime = FrameTime;
			Time.unscaledDeltaTime = FrameTime;
			frameIndex = 0;
			quitRequested = false;
		}

		/// <summary>Gives each empty GameObject or Component field of the component that would be
		/// serialized (public or [SerializeField], not [NonSerialized]) a new child GameObject named after
		/// the field: the child itself, its transform, or a new component of the field's type on it.</summary>
		public static void FillReferences(Component component) {
			for (Type type = component.GetType(); type != typeof(Component) && type != null; type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(DeclaredMembers)) {
					Type fieldType = field.FieldType;
					if (!IsSerialized(field) || fieldType.IsAbstract) continue;
					if (fieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(fieldType)) continue;
					if ((Object)field.GetValue(component) != null) continue;
					GameObject child = new GameObject(field.Name);
					child.transform.SetParent(component.transform, false);
					Object filled;
					if (fieldType == typeof(GameObject)) filled = child;
					else if (typeof(Transform).IsAssignableFrom(fieldType)) filled = child.transform;
					else filled = child.AddComponent(fieldType);
					field.SetValue(component, filled);
				}
			}
		}

		/// <summary>Whether Unity would serialize the field: public or [SerializeField], not [NonSerialized],
		/// not static, not readonly.</summary>
		internal static bool IsSerialized(FieldInfo field) {
			if (field.IsStatic || field.IsInitOnly || field.IsNotSerialized) return false;
			return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
		}

		// ---- object tree ----

		internal static void AddRoot(GameObject go) {
			rootTransforms.Add(go.transform);
		}

		internal static void RemoveRoot(GameObject go) {
			rootTransforms.Remove(go.transform);
		}

		internal static List<Transform> RootTransforms() {
			return rootTransforms;
		}

		/// <summary>The objects of that type on GameObjects active in the hierarchy, in tree order.</summary>
		internal static IEnumerable<Object> FindActive(Type type) {
			List<Object> found = new List<Object>();
			foreach (Transform root in rootTransforms.ToArray()) CollectActive(root.gameObject, type, found);
			return found;
		}

		static void CollectActive(GameObject go, Type type, List<Object> found) {
			if (!go.activeInHierarchy) return;
			if (type.IsInstanceOfType(go)) found.Add(go);
			foreach (Component component in go.components) {
				if (type.IsInstanceOfType(component)) found.Add(component);
			}
			foreach (Transform child in go.transform.children) CollectActive(child.gameObject, type, found);
		}

		/// <summary>A new component on go, not yet awake. A Transform is the one go already has.</summary>
		internal static Component CreateComponent(GameObject go, Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObjectValue = go;
			InitSerializedFields(component, 0);
			go.components.Add(component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null) behaviours.Add(behaviour);
			return component;
		}

		/// <summary>As Unity's serializer leaves them: serialized strings, arrays, lists and [Serializable]
		/// plain objects are never null (nested up to a depth of 7).</summary>
		static void InitSerializedFields(object target, int depth) {
			for (Type type = target.GetType(); type != null && type != typeof(Object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!IsSerialized(field) || field.GetValue(target) != null) continue;
					Type fieldType = field.FieldType;
					if (fieldType == typeof(string)) field.SetValue(target, "");
					else if (fieldType.IsArray) field.SetValue(target, Array.CreateInstance(fieldType.GetElementType(), 0));
					else if (fieldType.IsGenericType && fieldType.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(target, Activator.CreateInstance(fieldType));
					else if (depth < 7 && fieldType.IsClass && !fieldType.IsAbstract && fieldType.IsSerializable && !typeof(Object).IsAssignableFrom(fieldType)
						&& !typeof(Delegate).IsAssignableFrom(fieldType) && fieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
						object value = Activator.CreateInstance(fieldType, true);
						InitSerializedFields(value, depth + 1);
						field.SetValue(target, value);
					}
				}
			}
		}

		// ---- life cycle ----

		/// <summary>Awake and OnEnable of a new component when its object is active in the hierarchy.</summary>
		internal static void Awaken(Component component) {
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null) AwakeAndEnable(behaviour);
		}

		static void AwakeAndEnable(Behaviour behaviour) {
			if (behaviour.wasDestroyed || !behaviour.gameObjectValue.activeInHierarchy) return;
			if (!behaviour.awakeCalled) {
				behaviour.awakeCalled = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.wasDestroyed || !behaviour.gameObjectValue.activeInHierarchy) return;
			if (behaviour.enabledValue && !behaviour.enableCalled) {
				behaviour.enableCalled = true;
				Send(behaviour, "OnEnable");
			}
		}

		/// <summary>Runs the activation or deactivation that follows a change of activeInHierarchy.</summary>
		internal static void ActiveChanged(GameObject go, bool wasActive) {
			bool active = go.activeInHierarchy;
			if (active && !wasActive) Activate(go);
			else if (!active && wasActive) Deactivate(go);
		}

		static void Activate(GameObject go) {
			if (go.wasDestroyed || !go.activeInHierarchy) return;
			foreach (Component component in go.components.ToArray()) {
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null) AwakeAndEnable(behaviour);
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelfValue) Activate(child.gameObject);
			}
		}

		static void Deactivate(GameObject go) {
			foreach (Component component in go.components.ToArray()) {
				Behaviour behaviour = component as Behaviour;
				if (behaviour == null || behaviour.wasDestroyed) continue;
				if (behaviour.enableCalled) {
					behaviour.enableCalled = false;
					Send(behaviour, "OnDisable");
				}
				MonoBehaviour script = behaviour as MonoBehaviour;
				if (script != null) StopCoroutines(script, c => true);
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelfValue) Deactivate(child.gameObject);
			}
		}

		internal static void EnabledChanged(Behaviour behaviour) {
			if (behaviour.wasDestroyed || !behaviour.awakeCalled || !behaviour.gameObjectValue.activeInHierarchy) return;
			if (behaviour.enabledValue && !behaviour.enableCalled) {
				behaviour.enableCalled = true;
				Send(behaviour, "OnEnable");
			}
			else if (!behaviour.enabledValue && behaviour.enableCalled) {
				behaviour.enableCalled = false;
				Send(behaviour, "OnDisable");
			}
		}

		// Start runs once, before the first Update, for each enabled behaviour on an active object;
		// behaviours made by a Start get theirs in the same frame.
		static void RunStarts() {
			bool ran = true;
			while (ran) {
				ran = false;
				foreach (Behaviour behaviour in behaviours.ToArray()) {
					if (behaviour.startCalled || !behaviour.enableCalled || behaviour.wasDestroyed) continue;
					behaviour.startCalled = true;
					ran = true;
					object result;
					if (CallMethod(behaviour, "Start", 0, null, out result) && result is IEnumerator && behaviour is MonoBehaviour) {
						StartCoroutine((MonoBehaviour)behaviour, (IEnumerator)result, null);
					}
				}
			}
		}

		// ---- destroying ----

		internal static void ScheduleDestroy(Object obj) {
			if (obj != null && !pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
		}

		internal static void DestroyNow(Object obj) {
			if ((object)obj == null || obj.wasDestroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				Transform parent = go.transform.parentValue;
				if ((object)parent != null) parent.children.Remove(go.transform);
				else rootTransforms.Remove(go.transform);
				return;
			}
			if (obj is Transform) {
				Debug.LogError("Destroying the transform component is not allowed; destroy its GameObject.");
				return;
			}
			Component component = obj as Component;
			if (component != null) {
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null && behaviour.enableCalled) {
					behaviour.enableCalled = false;
					Send(behaviour, "OnDisable");
				}
				DestroyComponent(component);
				component.gameObjectValue.components.Remove(component);
				return;
			}
			obj.wasDestroyed = true;
		}

		static void DestroyTree(GameObject go) {
			foreach (Component component in go.components.ToArray()) {
				if (!(component is Transform)) DestroyComponent(component);
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			go.transform.wasDestroyed = true;
			go.wasDestroyed = true;
		}

		static void DestroyComponent(Component component) {
			if (component.wasDestroyed) return;
			MonoBehaviour script = component as MonoBehaviour;
			if (script != null) {
				StopCoroutines(script, c => true);
				CancelTimers(script, null);
			}
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null) {
				if (behaviour.awakeCalled) Send(behaviour, "OnDestroy");
				behaviours.Remove(behaviour);
			}
			component.wasDestroyed = true;
		}

		// ---- messages ----

		// The method of that name on the class chain (most derived first, private too) taking no
		// argument, or one when maxParameters is 1 (then one without is preferred on the same class).
		static MethodInfo FindMethod(Type type, string name, int maxParameters) {
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
			string key = name + "/" + maxParameters;
			MethodInfo found;
			if (byName.TryGetValue(key, out found)) return found;
			for (Type level = type; found == null && level != null && level != typeof(Component); level = level.BaseType) {
				found = level.GetMethods(DeclaredMembers)
					.Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxParameters)
					.OrderBy(m => m.GetParameters().Length)
					.FirstOrDefault();
			}
			byName[key] = found;
			return found;
		}

		/// <summary>Calls the method of that name on target (with value when it takes one argument);
		/// false when there is none. An exception it throws is logged, as Unity does.</summary>
		internal static bool CallMethod(object target, string name, object value, out object result) {
			return CallMethod(target, name, 1, value, out result);
		}

		static bool CallMethod(object target, string name, int maxParameters, object value, out object result) {
			result = null;
			MethodInfo method = FindMethod(target.GetType(), name, maxParameters);
			if (method == null) return false;
			object[] arguments = method.GetParameters().Length == 1 ? new[] { value } : null;
			try {
				result = method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static void Send(Behaviour behaviour, string message) {
			object result;
			CallMethod(behaviour, message, 0, null, out result);
		}

		internal static bool SendMessageTo(Component component, string name, object value) {
			object result;
			return CallMethod(component, name, value, out result);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (owner.wasDestroyed || !owner.gameObjectValue.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(owner, routine, methodName);
			coroutines.Add(coroutine);
			Step(coroutine);
			return coroutine;
		}

		// Runs the coroutine to its next yield and records what it waits for. A nested IEnumerator
		// runs as a coroutine of its own that this one waits for.
		static void Step(Coroutine coroutine) {
			coroutine.waitingFor = null;
			bool more;
			try {
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (coroutine.finished) return;
			if (!more) {
				Finish(coroutine);
				return;
			}
			coroutine.lastStepFrame = frameIndex;
			object current = coroutine.routine.Current;
			coroutine.waitingFor = current;
			WaitForSeconds seconds = current as WaitForSeconds;
			if (seconds != null) coroutine.resumeTime = Time.timeValue + seconds.seconds;
			IEnumerator nested = current as IEnumerator;
			if (nested != null) current = coroutine.waitingFor = StartCoroutine(coroutine.owner, nested, null);
			Coroutine child = current as Coroutine;
			if (child != null && !child.finished) child.waiters.Add(coroutine);
		}

		// A waiter resumes in the frame its coroutine ends.
		static void Finish(Coroutine coroutine) {
			coroutine.finished = true;
			coroutines.Remove(coroutine);
			foreach (Coroutine waiter in coroutine.waiters.ToArray()) {
				if (!waiter.finished && waiter.waitingFor == coroutine) Step(waiter);
			}
		}

		static bool CanResume(Coroutine coroutine) {
			if (coroutine.lastStepFrame >= frameIndex) return false;
			object wait = coroutine.waitingFor;
			if (wait is WaitForSeconds) return Time.timeValue >= coroutine.resumeTime - TimeEpsilon;
			if (wait is WaitForEndOfFrame) return false;
			if (wait is Coroutine) return ((Coroutine)wait).finished;
			if (wait is CustomYieldInstruction) return !((CustomYieldInstruction)wait).keepWaiting;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which) {
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.owner == (object)owner && which(coroutine)) {
					coroutine.finished = true;
					coroutines.Remove(coroutine);
				}
			}
		}

		// ---- Invoke timers ----

		internal static void AddTimer(MonoBehaviour owner, string methodName, float time, float repeatRate) {
			if (FindMethod(owner.GetType(), methodName, 0) == null) {
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			timers.Add(new Timer { owner = owner, methodName = methodName, due = Time.timeValue + time, repeatRate = repeatRate });
		}

		internal static void CancelTimers(MonoBehaviour owner, string methodName) {
			timers.RemoveAll(timer => timer.owner == (object)owner && (methodName == null || timer.methodName == methodName));
		}

		// Each due timer fires once per frame at most; a repeating one is due again repeatRate later.
		static void RunTimers() {
			foreach (Timer timer in timers.ToArray()) {
				if (!timers.Contains(timer) || Time.timeValue < timer.due - TimeEpsilon) continue;
				if (timer.repeatRate < 0f) timers.Remove(timer);
				else timer.due += timer.repeatRate;
				object result;
				CallMethod(timer.owner, timer.methodName, 0, null, out result);
			}
		}
	}
}
