// Stand-in for UnityEngine.JsonUtility (Unity is not on this machine): JSON through Newtonsoft.Json, writing and
// reading the fields the engine serializes (public or [SerializeField], not [NonSerialized], not static); properties are left out.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
	public static class JsonUtility {
		class FieldsResolver : DefaultContractResolver {
			protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
				var fields = new List<MemberInfo>();
				for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType) {
					fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized));
				}
				return fields;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Readable = true;
				property.Writable = true;
				return property;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
			ContractResolver = new FieldsResolver(),
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		};

		public static string ToJson(object obj) {
			return obj == null ? "" : JsonConvert.SerializeObject(obj, settings);
		}

		public static T FromJson<T>(string json) {
			return JsonConvert.DeserializeObject<T>(json, settings);
		}
	}
}
