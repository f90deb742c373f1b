// Stand-in for the engine's JsonUtility, over Newtonsoft.Json: as in the engine, only fields are written and
// read (public ones and [SerializeField] ones, not [NonSerialized] or static ones), never properties, and
// fields the JSON does not name keep their values.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
	public static class JsonUtility {
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
			ContractResolver = new FieldsOnly()
		};

		public static string ToJson(object obj) {
			return obj == null ? "" : JsonConvert.SerializeObject(obj, settings);
		}

		public static T FromJson<T>(string json) {
			return JsonConvert.DeserializeObject<T>(json, settings);
		}

		class FieldsOnly : DefaultContractResolver {
			protected override List<MemberInfo> GetSerializableMembers(Type objectType) {
				List<MemberInfo> fields = new List<MemberInfo>();
				for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) {
							continue;
						}
						fields.Add(f);
					}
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
	}
}
