// Stand-in for the Jayrock.Json library, which NuGet does not serve: only the members that VendorXML
// calls (JsonObject, JsonArray and JsonConvert.Import / ExportToString), handing on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Jayrock.Json
{
    public class JsonObject : Dictionary<string, object>
    {
        public bool Contains(string key)
        {
            return ContainsKey(key);
        }

        public override string ToString()
        {
            return Conversion.JsonConvert.ExportToString(this);
        }
    }

    public class JsonArray : List<object>
    {
        public int Length
        {
            get { return Count; }
        }

        public override string ToString()
        {
            return Conversion.JsonConvert.ExportToString(this);
        }
    }

    public class JsonNumber
    {
        private readonly string cText;

        public JsonNumber(string text)
        {
            cText = text;
        }

        public override string ToString()
        {
            return cText;
        }
    }
}

namespace Jayrock.Json.Conversion
{
    public static class JsonConvert
    {
        public static T Import<T>(string text)
        {
            using (JsonDocument doc = JsonDocument.Parse(text))
            {
                return (T)Import(doc.RootElement);
            }
        }

        private static object Import(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JsonObject obj = new JsonObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                        obj[property.Name] = Import(property.Value);
                    return obj;
                case JsonValueKind.Array:
                    JsonArray array = new JsonArray();
                    foreach (JsonElement item in element.EnumerateArray())
                        array.Add(Import(item));
                    return array;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    return new JsonNumber(element.GetRawText());
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return element.GetBoolean();
                default:
                    return null;
            }
        }

        public static string ExportToString(object value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream))
                {
                    Export(writer, value);
                }
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static void Export(Utf8JsonWriter writer, object value)
        {
            switch (value)
            {
                case null:
                    writer.WriteNullValue();
                    break;
                case string text:
                    writer.WriteStringValue(text);
                    break;
                case bool flag:
                    writer.WriteBooleanValue(flag);
                    break;
                case JsonNumber number:
                    writer.WriteRawValue(number.ToString());
                    break;
                case IDictionary dictionary:
                    writer.WriteStartObject();
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        writer.WritePropertyName(Convert.ToString(entry.Key));
                        Export(writer, entry.Value);
                    }
                    writer.WriteEndObject();
                    break;
                case IEnumerable list:
                    writer.WriteStartArray();
                    foreach (object item in list)
                        Export(writer, item);
                    writer.WriteEndArray();
                    break;
                default:
                    // Values of any other type throw here, ints and doubles among them, whereas
                    // Jayrock exports plain numbers. Only strings, bools, JsonNumber, null,
                    // dictionaries and lists get through.
                    throw new NotSupportedException("Cannot export " + value.GetType().Name + " as JSON");
            }
        }
    }
}
