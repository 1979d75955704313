// Part of the stand-in for UnityEngine.Object.Instantiate (Unity is not on this machine): the deep copy.
// A GameObject tree is copied with all its components; each copied component is a new instance (its
// field initializers run) that then gets the values Unity would serialize: public or [SerializeField]
// fields, not [NonSerialized], static or readonly. For the stand-ins' own components, whose state
// Unity keeps natively, every field that is not readonly counts. References to objects inside the
// tree point at the copies, others are kept; arrays and lists are copied element by element,
// [Serializable] classes deeply, UnityEvents become new empty events. Awake and OnEnable run on the
// copy afterwards, when it is active.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine.Events;

namespace UnityEngine {
	static class ObjectCopier {
		const BindingFlags DeclaredMembers = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		const int MaxDepth = 10;

		internal static Object Copy(Object original) {
			GameObject sourceRoot = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent != null) sourceRoot = sourceComponent.gameObject;
			if (sourceRoot == null) {
				Object plain = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				plain.name = original.name + "(Clone)";
				return plain;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> sources = new List<Component>();
			GameObject copyRoot = CopyTree(sourceRoot, null, map, sources);
			copyRoot.name = sourceRoot.name + "(Clone)";
			foreach (Component source in sources) CopyFields(source, map[source], map, 0);

			copyRoot.activeSelfValue = sourceRoot.activeSelfValue;
			Player.ActiveChanged(copyRoot, false);
			return map[original];
		}

		// Builds the copy of the tree, inactive at its root until it is complete, without running anything.
		static GameObject CopyTree(GameObject source, GameObject parentCopy, Dictionary<Object, Object> map, List<Component> sources) {
			GameObject copy = new GameObject(source.name);
			if (parentCopy == null) {
				copy.activeSelfValue = false;
			}
			else {
				Player.RemoveRoot(copy);
				copy.transform.parentValue = parentCopy.transform;
				parentCopy.transform.children.Add(copy.transform);
				copy.activeSelfValue = source.activeSelfValue;
			}
			copy.layer = source.layer;
			copy.hideFlags = source.hideFlags;
			map[source] = copy;
			map[source.transform] = copy.transform;
			((RectTransform)copy.transform).CopyLayout((RectTransform)source.transform);
			foreach (Component component in source.components) {
				if (component is Transform) continue;
				Component componentCopy = Player.CreateComponent(copy, component.GetType());
				componentCopy.hideFlags = component.hideFlags;
				Behaviour behaviour = component as Behaviour;
				if (behaviour != null) ((Behaviour)componentCopy).enabledValue = behaviour.enabledValue;
				map[component] = componentCopy;
				sources.Add(component);
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy, map, sources);
			return copy;
		}

		// The fields of the class chain below the engine's own bases (their state is copied by CopyTree).
		static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth) {
			Assembly stubs = typeof(Object).Assembly;
			for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(DeclaredMembers)) {
					bool copied = type.Assembly == stubs ? !field.IsInitOnly && !field.IsNotSerialized : Player.IsSerialized(field);
					if (!copied || !IsCopyable(field.FieldType, depth)) continue;
					field.SetValue(target, CopyValue(field.GetValue(source), map, depth));
				}
			}
		}

		// The kinds of value a copy carries over: Objects, plain values, arrays and lists of those,
		// UnityEvents and [Serializable] classes of the game or the stand-ins.
		static bool IsCopyable(Type type, int depth) {
			if (depth > MaxDepth) return false;
			if (typeof(Object).IsAssignableFrom(type) || type.IsValueType || type == typeof(string)) return true;
			if (type.IsArray) return type.GetArrayRank() == 1 && IsCopyable(type.GetElementType(), depth + 1);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsCopyable(type.GetGenericArguments()[0], depth + 1);
			if (typeof(UnityEventBase).IsAssignableFrom(type)) return true;
			return IsPlainSerializable(type);
		}

		static bool IsPlainSerializable(Type type) {
			if (!type.IsClass || type.IsAbstract || !type.IsSerializable || typeof(Delegate).IsAssignableFrom(type)) return false;
			Assembly assembly = type.Assembly;
			return assembly != typeof(object).Assembly && assembly != typeof(Uri).Assembly && assembly != typeof(HashSet<>).Assembly;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth) {
			if (value == null) return null;
			Object obj = value as Object;
			if ((object)obj != null) {
				Object copy;
				return map.TryGetValue(obj, out copy) ? copy : obj;
			}
			Type type = value.GetType();
			if (type.IsValueType || value is string) return value;
			if (type.IsArray) {
				Array array = (Array)value;
				Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return arrayCopy;
			}
			IList list = value as IList;
			if (list != null) {
				IList listCopy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) listCopy.Add(CopyValue(item, map, depth + 1));
				return listCopy;
			}
			if (value is UnityEventBase) return Activator.CreateInstance(type, true);
			if (depth > MaxDepth) return null;
			object plainCopy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: FormatterServices.GetUninitializedObject(type);
			CopyFields(value, plainCopy, map, depth + 1);
			return plainCopy;
		}
	}
}
