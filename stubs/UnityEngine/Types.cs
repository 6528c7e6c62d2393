// Stand-in for the Unity engine's value types, assets, attributes, physics and serialization, with
// only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            Vector3 d = target - current;
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + d.x * f, current.y + d.y * f, current.z + d.z * f);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity
        {
            // This gives the all-zero quaternion; Unity's identity has w equal to 1.
            get { return new Quaternion(); }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red
        {
            get { return new Color(1f, 0f, 0f, 1f); }
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int value)
        {
            return new LayerMask { value = value };
        }
    }

    public class Sprite : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
    }

    public class Animator : Component
    {
        internal readonly SortedDictionary<string, bool> flags = new SortedDictionary<string, bool>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void SetBool(string name, bool value)
        {
            flags[name] = value;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other)
        {
            gameObject = other.gameObject;
        }

        public GameObject gameObject { get; }
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            // Only CircleCollider2D components are found here, and the first match in engine order
            // is returned; Unity's OverlapCircle also tests the other 2D collider shapes.
            return Engine.components.OfType<CircleCollider2D>().FirstOrDefault(c => !c.gameObject.destroyed && c.gameObject.activeInHierarchy
                && (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(point, c.transform.position) < radius + c.radius);
        }

        internal static bool Overlaps(this Collider2D a, Collider2D b)
        {
            return Vector3.Distance(a.transform.position, b.transform.position) < ((CircleCollider2D)a).radius + ((CircleCollider2D)b).radius;
        }
    }

    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    // Unity's serializer: public and [SerializeField] fields; engine objects by instance id.
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint)
        {
            (obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
            JsonSerializer serializer = Serializer();
            JObject json = new JObject();
            foreach (FieldInfo field in Fields(obj.GetType()))
            {
                object value = field.GetValue(obj);
                json[field.Name] = value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer);
            }
            return json.ToString(prettyPrint ? Formatting.Indented : Formatting.None);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonSerializer serializer = Serializer();
            JObject data = JObject.Parse(json);
            foreach (FieldInfo field in Fields(objectToOverwrite.GetType()))
            {
                if (data.TryGetValue(field.Name, out JToken value))
                {
                    field.SetValue(objectToOverwrite, value.ToObject(field.FieldType, serializer));
                }
            }
            (objectToOverwrite as ISerializationCallbackReceiver)?.OnAfterDeserialize();
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        private static JsonSerializer Serializer()
        {
            return JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new FieldResolver(), Converters = { new ReferenceConverter() } });
        }

        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Fields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        private class ReferenceConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                new JObject { ["instanceID"] = ((Object)value).GetInstanceID() }.WriteTo(writer);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                Engine.instances.TryGetValue(JObject.Load(reader).Value<int>("instanceID"), out Object reference);
                return reference;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped; Unity keeps it in the attribute's header field.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        /// <summary>
        /// Both line counts are dropped; Unity keeps them in the attribute's minLines and maxLines
        /// fields.
        /// </summary>
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        /// <summary>
        /// The item name is dropped; Unity keeps it in the attribute's menuItem field.
        /// </summary>
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Nothing acts on this attribute here, so AddComponent never adds the required type; Unity
        /// adds it automatically.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; }
    }

    public class Image : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();

        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class ScrollRect : Component
    {
        public RectTransform content { get; set; }
    }
}
