// Stand-in for the engine's serialization (UnityEngine): the field rules shared by Instantiate, Resources and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    internal static class Serializer
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>
        /// Public fields and [SerializeField] private ones, of this class and its bases below Component.
        /// </summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(field.FieldType)
                        && (field.IsPublic || field.IsDefined(typeof(SerializeField))))
                        yield return field;
                }
            }
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var type)) return type;
            var seen = new HashSet<string>();
            var assemblies = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (type == null && assemblies.Count > 0)
            {
                var assembly = assemblies.Dequeue();
                if (!seen.Add(assembly.FullName)) continue;
                type = assembly.GetType(name);
                foreach (var reference in assembly.GetReferencedAssemblies()) assemblies.Enqueue(Assembly.Load(reference));
            }

            return types[name] = type ?? throw new ArgumentException($"Unknown type '{name}'");
        }

        #region Copy

        /// <summary>
        /// A deep copy of serialized data; references to objects in the map point at their copies.
        /// </summary>
        internal static object Copy(object value, Type type, IDictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out var copy) ? copy : obj;
                case string _:
                    return value;
                case Array array:
                    var element = type.GetElementType() ?? typeof(object);
                    var newArray = Array.CreateInstance(element, array.Length);
                    for (var i = 0; i < array.Length; i++) newArray.SetValue(Copy(array.GetValue(i), element, map), i);
                    return newArray;
                case IList list when type.IsGenericType:
                    var newList = (IList) Activator.CreateInstance(type);
                    foreach (var item in list) newList.Add(Copy(item, type.GetGenericArguments()[0], map));
                    return newList;
            }

            var valueType = value.GetType();
            if (valueType.IsPrimitive || valueType.IsEnum || !(valueType.IsValueType || Attribute.IsDefined(valueType, typeof(SerializableAttribute), false)))
                return value;
            var result = valueType.IsValueType ? value : New(valueType);
            foreach (var field in Fields(valueType)) field.SetValue(result, Copy(field.GetValue(value), field.FieldType, map));
            return result;
        }

        private static object New(Type type) => type.GetConstructor(Type.EmptyTypes) != null
            ? Activator.CreateInstance(type, true)
            : RuntimeHelpers.GetUninitializedObject(type);

        #endregion

        #region Read

        /// <summary>
        /// Sets the target's serialized fields from a JSON object; engine types also take their public
        /// properties. A field of an Object type holds a path that resolveObject turns into the object.
        /// </summary>
        internal static void Populate(object target, JsonObject json, Func<string, Type, object> resolveObject)
        {
            var type = target.GetType();
            var fields = Fields(type).ToList();
            foreach (var pair in json)
            {
                if (pair.Key == "type") continue;
                var field = fields.FirstOrDefault(f => f.Name == pair.Key);
                if (field != null)
                {
                    field.SetValue(target, Read(pair.Value, field.FieldType, resolveObject));
                    continue;
                }

                var property = type.Assembly == typeof(Object).Assembly ? type.GetProperty(pair.Key) : null;
                if (property == null || !property.CanWrite) throw new ArgumentException($"{type.Name} has no serialized field '{pair.Key}'");
                property.SetValue(target, Read(pair.Value, property.PropertyType, resolveObject));
            }
        }

        internal static object Read(JsonNode json, Type type, Func<string, Type, object> resolveObject)
        {
            if (json == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return json.GetValue<string>();
            if (type.IsEnum) return json.GetValueKind() == JsonValueKind.String
                ? Enum.Parse(type, json.GetValue<string>())
                : Enum.ToObject(type, json.GetValue<int>());
            if (type == typeof(bool)) return json.GetValue<bool>();
            if (type.IsPrimitive) return Convert.ChangeType(json.GetValue<double>(), type, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type)) return resolveObject(json.GetValue<string>(), type);
            if (type == typeof(Quaternion))
            {
                var euler = (Vector3) Read(json, typeof(Vector3), resolveObject);
                return Quaternion.Euler(euler);
            }

            if (type.IsArray)
            {
                var items = json.AsArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (var i = 0; i < items.Count; i++) array.SetValue(Read(items[i], type.GetElementType(), resolveObject), i);
                return array;
            }

            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList) Activator.CreateInstance(type);
                foreach (var item in json.AsArray()) list.Add(Read(item, type.GetGenericArguments()[0], resolveObject));
                return list;
            }

            var value = New(type);
            Populate(value, json.AsObject(), resolveObject);
            return value;
        }

        #endregion

        #region Write

        internal static JsonNode Write(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case string text:
                    return text;
                case bool flag:
                    return flag;
                case Enum _:
                    return value.ToString();
                case Object obj:
                    return obj.name;
                case Quaternion rotation:
                    return Write(rotation.eulerAngles);
                case IEnumerable items:
                    return new JsonArray(items.Cast<object>().Select(Write).ToArray());
            }

            if (value.GetType().IsPrimitive) return JsonValue.Create(Convert.ToDouble(value));
            var json = new JsonObject();
            foreach (var field in Fields(value.GetType())) json[field.Name] = Write(field.GetValue(value));
            return json;
        }

        #endregion
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Enums are written by name, object references by their name and quaternions as Euler
        /// angles; Unity's JsonUtility writes enums as integers, references as instance IDs and
        /// quaternions as x, y, z and w.
        /// </summary>
        public static string ToJson(object obj) => Serializer.Write(obj)?.ToJsonString() ?? string.Empty;

        public static T FromJson<T>(string json)
        {
            // Any type with a constructor is created here, including components; Unity's FromJson
            // refuses MonoBehaviour and ScriptableObject types.
            var value = Activator.CreateInstance(typeof(T), true);
            // A key that matches no serialized field throws ArgumentException here, while Unity
            // ignores it; object fields are read as Resources paths and loaded.
            Serializer.Populate(value, JsonNode.Parse(json).AsObject(), Resources.Load);
            return (T) value;
        }
    }
}
