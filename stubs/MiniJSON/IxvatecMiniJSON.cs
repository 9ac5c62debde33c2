// Stand-in for the MiniJSON parser the scripts use as IxvatecMiniJSON.Json: the same parser as KyleMiniJSON.Json.
namespace IxvatecMiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) { return KyleMiniJSON.Json.Deserialize(json); }
        public static string Serialize(object obj) { return KyleMiniJSON.Json.Serialize(obj); }
    }
}
