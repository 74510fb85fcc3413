// Stand-in for UnityEngine.JsonUtility, handing on to System.Text.Json with fields included.
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>Sets each public field of the object that the JSON names; the others stay.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
                foreach (JsonProperty property in document.RootElement.EnumerateObject())
                {
                    FieldInfo field = objectToOverwrite.GetType().GetField(property.Name, BindingFlags.Instance | BindingFlags.Public);
                    if (field != null)
                        field.SetValue(objectToOverwrite, property.Value.Deserialize(field.FieldType, options));
                }
        }
    }
}
