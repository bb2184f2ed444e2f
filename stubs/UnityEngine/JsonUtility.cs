// Stand-in for Unity's JsonUtility: System.Text.Json over the fields Unity serializes.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { OnlyFields } }
        };

        // Unity writes public and [SerializeField] fields, never properties.
        static void OnlyFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object
                || info.Type.Namespace != null && info.Type.Namespace.StartsWith("System"))
            {
                return;
            }
            info.Properties.Clear();
            foreach (FieldInfo f in Cloner.Fields(info.Type))
            {
                FieldInfo field = f;
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
                p.Get = o => field.GetValue(o);
                p.Set = (o, v) => field.SetValue(o, v);
                info.Properties.Add(p);
            }
        }

        public static string ToJson(object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            // Unity throws for MonoBehaviour and ScriptableObject types; this stub creates any
            // type, even through a non-public constructor.
            object o = Activator.CreateInstance(typeof(T), true);
            FromJsonOverwrite(json, o);
            return (T)o;
        }

        // Sets only the fields the text names; the others keep their values.
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                foreach (FieldInfo f in Cloner.Fields(objectToOverwrite.GetType()))
                {
                    JsonElement e;
                    if (doc.RootElement.TryGetProperty(f.Name, out e))
                    {
                        f.SetValue(objectToOverwrite, e.Deserialize(f.FieldType, options));
                    }
                }
            }
        }
    }
}
