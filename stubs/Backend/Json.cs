// Stand-in for the company's backend API: the JSON settings of the replacement server. Property
// names are written exactly as declared (no camelCase), because the app reads replies with
// case-sensitive JObject indexers.
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend
{
    public static class Json
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            DictionaryKeyPolicy = null,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        /// <summary>A request body as JSON, whatever its content type; null when empty.</summary>
        public static JsonNode Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            return JsonNode.Parse(text, null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        }

        /// <summary>Turns an object (anonymous, store record or node) into a JSON node.</summary>
        public static JsonNode ToNode(object value)
        {
            return value as JsonNode ?? JsonSerializer.SerializeToNode(value, Json.Options);
        }
    }
}
