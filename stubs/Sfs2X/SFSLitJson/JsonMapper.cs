// Stand-in for the Sfs2X client's bundled SFSLitJson: hands on to the LitJson package.
using LitJson;

namespace SFSLitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json) { return LitJson.JsonMapper.ToObject(json); }
        public static T ToObject<T>(string json) { return LitJson.JsonMapper.ToObject<T>(json); }
    }
}
