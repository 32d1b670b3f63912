// Stand-in for WyrmTale's JSON library, which no registry serves: only the members ConfigsData calls.
// The parsing is System.Text.Json's.
using System.Linq;
using System.Text.Json;

namespace WyrmTale
{
    public class JSON
    {
        private JsonElement element;

        public JSON() { }

        private JSON(JsonElement element)
        {
            this.element = element;
        }

        /// <summary>
        /// Parses the text; empty text is an empty object.
        /// </summary>
        public string serialized
        {
            set { element = JsonDocument.Parse(string.IsNullOrEmpty(value) ? "{}" : value).RootElement; }
        }

        /// <summary>
        /// The raw value as a plain number, string, bool or JSON object; null where there is none.
        /// </summary>
        public object this[string name]
        {
            get
            {
                JsonElement value;
                return element.TryGetProperty(name, out value) ? ToObject(value) : null;
            }
        }

        public string ToString(string name)
        {
            return this[name] as string;
        }

        /// <summary>
        /// The array under that name; empty where there is none.
        /// </summary>
        public T[] ToArray<T>(string name)
        {
            JsonElement value;
            if (!element.TryGetProperty(name, out value) || value.ValueKind != JsonValueKind.Array)
                return new T[0];
            return value.EnumerateArray().Select(item => (T)ToObject(item)).ToArray();
        }

        private static object ToObject(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.Object: return new JSON(value);
                case JsonValueKind.String: return value.GetString();
                case JsonValueKind.Number: return value.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
