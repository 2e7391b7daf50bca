/*
 * The JSON is loaded once and cached, and the class chain is then walked from the base down, so a
 * subclass's entry overrides a base's value for the same member. Set looks up each member by name
 * as a property, then as a field, and Convert turns the JSON value into that member's type,
 * recursing into list elements. A member that fails is logged and skipped, and the rest still
 * apply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// The values a component's prefab held in the editor, from Resources/JSONs/prefab_setting.json:
	/// { "Full.Class.Name": { "member": value, ... }, ... }. Instantiate sets them by name on a new
	/// component before it prepares; entries of base classes apply first, so an abstract base's
	/// entry serves its subclasses. Values: strings, numbers, bools, enums (by name or number),
	/// lists for arrays and List&lt;T&gt;, {"x","y","z"} (or [x,y,z]) for vectors, {"r","g","b","a"}
	/// for colours; a vector or colour component left out keeps its current value. The key
	/// "boxCollider2D": {"x","y"} adds a BoxCollider2D of that size.
	/// </summary>
	static class PrefabSetting
	{
		/// <summary>
		/// This is a Resources path without the file extension.
		/// </summary>
		const string Path = "JSONs/prefab_setting";
		/// <summary>
		/// DeclaredOnly limits a lookup to one type, so private members of base classes are found
		/// by walking BaseType.
		/// </summary>
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static Dictionary<string, object> table;

		public static void Apply(Base component)
		{
			Dictionary<string, object> entries = Table();
			if (entries.Count == 0)
			{
				return;
			}
			List<Type> chain = new List<Type>();
			// The walk stops before MonoBehaviour, and Insert(0) puts base types first. A Sprite
			// gives [Base, Sprite].
			for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				chain.Insert(0, t);
			}
			foreach (Type t in chain)
			{
				object entry;
				// Nested types are keyed with dots, "Outer.Inner", rather than with the runtime
				// "+".
				if (entries.TryGetValue(t.FullName.Replace('+', '.'), out entry))
				{
					IDictionary values = entry as IDictionary;
					if (values == null)
					{
						Debug.LogWarning("prefab_setting: the entry " + t.FullName + " is not an object");
						continue;
					}
					foreach (DictionaryEntry pair in values)
					{
						Set(component, (string)pair.Key, pair.Value);
					}
				}
			}
		}

		static Dictionary<string, object> Table()
		{
			// The empty table is stored before loading, so a missing or unparsable file is not
			// loaded again.
			if (table == null)
			{
				table = new Dictionary<string, object>();
				TextAsset asset = UnityEngine.Resources.Load(Path) as TextAsset;
				if (asset != null)
				{
					Dictionary<string, object> parsed = global::MiniJSON.Json.Deserialize(asset.text) as Dictionary<string, object>;
					if (parsed != null)
					{
						table = parsed;
					}
					else
					{
						Debug.LogWarning("prefab_setting: Resources/" + Path + ".json is not a JSON object");
					}
				}
			}
			return table;
		}

		static void Set(Base component, string member, object value)
		{
			try
			{
				if (member == "boxCollider2D")
				{
					// The current collider size is the starting value, so a left-out x or y keeps
					// its value.
					Vector2 size = (Vector2)Convert(value, typeof(Vector2), (Vector2)component.boxColliderSize);
					component.AddBoxCollider2D();
					component.boxColliderSize = new Vector3(size.x, size.y, 0f);
					return;
				}
				// At each level a property is tried before a field, and the most derived declaring
				// type wins.
				for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					PropertyInfo property = t.GetProperty(member, Members);
					if (property != null && property.CanWrite && property.GetIndexParameters().Length == 0)
					{
						// The current value is passed on so that a vector or colour keeps the
						// components the JSON leaves out.
						object current = property.CanRead ? property.GetValue(component) : null;
						property.SetValue(component, Convert(value, property.PropertyType, current));
						return;
					}
					FieldInfo field = t.GetField(member, Members);
					if (field != null && !field.IsInitOnly)
					{
						field.SetValue(component, Convert(value, field.FieldType, field.GetValue(component)));
						return;
					}
				}
				Debug.LogWarning("prefab_setting: " + component.GetType().FullName + " has no settable member " + member);
			}
			catch (Exception e)
			{
				// Reflection wraps a setter's exception in TargetInvocationException, so the inner
				// one gives the useful message.
				Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Debug.LogWarning("prefab_setting: " + component.GetType().FullName + "." + member + ": " + cause.Message);
			}
		}

		static object Convert(object value, Type type, object current)
		{
			if (value == null)
			{
				// JSON null gives the type's default, such as 0, false or a zero vector, and gives
				// null for reference types.
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(string))
			{
				return System.Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			if (type.IsEnum)
			{
				string text = value as string;
				// Names are matched ignoring case. A number goes through ToInt64, so 2 gives the
				// value 2 even if no member is named for it.
				return text != null ? Enum.Parse(type, text, true) : Enum.ToObject(type, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				// MiniJSON gives long or double here. ChangeType rounds to the nearest even value,
				// so 2.5 set on an int gives 2.
				return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			if (type == typeof(Vector2))
			{
				Vector2 v = current is Vector2 ? (Vector2)current : Vector2.zero;
				float[] f = Components(value, new[] { "x", "y" }, new[] { v.x, v.y });
				return new Vector2(f[0], f[1]);
			}
			if (type == typeof(Vector3))
			{
				Vector3 v = current is Vector3 ? (Vector3)current : Vector3.zero;
				float[] f = Components(value, new[] { "x", "y", "z" }, new[] { v.x, v.y, v.z });
				return new Vector3(f[0], f[1], f[2]);
			}
			if (type == typeof(Vector4))
			{
				Vector4 v = current is Vector4 ? (Vector4)current : new Vector4(0f, 0f, 0f, 0f);
				float[] f = Components(value, new[] { "x", "y", "z", "w" }, new[] { v.x, v.y, v.z, v.w });
				return new Vector4(f[0], f[1], f[2], f[3]);
			}
			if (type == typeof(Color))
			{
				Color c = current is Color ? (Color)current : Color.white;
				float[] f = Components(value, new[] { "r", "g", "b", "a" }, new[] { c.r, c.g, c.b, c.a });
				return new Color(f[0], f[1], f[2], f[3]);
			}
			IList items = value as IList;
			if (items != null && type.IsArray)
			{
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, items.Count);
				for (int i = 0; i < items.Count; i++)
				{
					// Elements have no current value, so a vector starts from zero and a colour
					// from white.
					array.SetValue(Convert(items[i], element, null), i);
				}
				return array;
			}
			if (items != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in items)
				{
					list.Add(Convert(item, element, null));
				}
				return list;
			}
			// This is the last resort: the value is used as it is when it already fits, for
			// example a parsed object set on an IDictionary member.
			if (type.IsInstanceOfType(value))
			{
				return value;
			}
			throw new NotSupportedException("cannot set a " + type.Name + " from " + value.GetType().Name);
		}

		/// <summary>
		/// The named components of an object ({"x": 1, ...}) or a list ([1, ...]); missing ones
		/// keep their defaults.
		/// </summary>
		static float[] Components(object value, string[] names, float[] defaults)
		{
			// The result starts from the current components.
			float[] result = (float[])defaults.Clone();
			IDictionary named = value as IDictionary;
			IList listed = value as IList;
			for (int i = 0; i < names.Length; i++)
			{
				object part = null;
				// An object is read by name and a list by position. For a Vector3 whose current z
				// is 5, [1, 2] gives (1, 2, 5).
				if (named != null && named.Contains(names[i]))
				{
					part = named[names[i]];
				}
				else if (listed != null && i < listed.Count)
				{
					part = listed[i];
				}
				// A null or absent part keeps its default.
				if (part != null)
				{
					result[i] = System.Convert.ToSingle(part, CultureInfo.InvariantCulture);
				}
			}
			return result;
		}
	}
}
