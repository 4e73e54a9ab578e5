// Stand-in for the Sfs2X client's ISFSObject / SFSObject: typed key-value data with SmartFox's binary form.
using System.Collections.Generic;
using System.Linq;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// Stores type-tagged values by key for SFSCodec to encode, and a missing or null key gives the
    /// type's default from the Get methods. ToBinary returns a plain byte array and
    /// NewFromBinaryData takes one, where the real client uses its ByteArray class; the typed-array
    /// and class members are absent.
    /// </summary>
    public interface ISFSObject
    {
        bool ContainsKey(string key);
        bool IsNull(string key);
        string[] GetKeys();
        int Size();
        byte[] ToBinary();

        void PutNull(string key);
        void PutBool(string key, bool val);
        void PutByte(string key, byte val);
        void PutShort(string key, short val);
        void PutInt(string key, int val);
        void PutLong(string key, long val);
        void PutFloat(string key, float val);
        void PutDouble(string key, double val);
        void PutUtfString(string key, string val);
        void PutText(string key, string val);
        void PutSFSArray(string key, ISFSArray val);
        void PutSFSObject(string key, ISFSObject val);

        bool GetBool(string key);
        byte GetByte(string key);
        short GetShort(string key);
        int GetInt(string key);
        long GetLong(string key);
        float GetFloat(string key);
        double GetDouble(string key);
        string GetUtfString(string key);
        string GetText(string key);
        ISFSArray GetSFSArray(string key);
        ISFSObject GetSFSObject(string key);
    }

    public class SFSObject : ISFSObject
    {
        // Insertion order is kept (Dictionary without removals; Put on an existing key replaces in place).
        internal readonly Dictionary<string, SFSDataWrapper> data = new Dictionary<string, SFSDataWrapper>();

        public static SFSObject NewInstance() { return new SFSObject(); }
        public static SFSObject NewFromBinaryData(byte[] bytes) { return SFSCodec.DecodeObject(bytes); }
        public byte[] ToBinary() { return SFSCodec.Encode(this); }

        public bool ContainsKey(string key) { return data.ContainsKey(key); }
        public bool IsNull(string key) { return !data.TryGetValue(key, out var w) || w.Data == null; }
        public string[] GetKeys() { return data.Keys.ToArray(); }
        public int Size() { return data.Count; }

        void Put(string key, SFSDataType type, object val) { data[key] = val == null ? new SFSDataWrapper(SFSDataType.NULL, null) : new SFSDataWrapper(type, val); }
        T Get<T>(string key) { return data.TryGetValue(key, out var w) && w.Data != null ? (T)w.Data : default(T); }

        public void PutNull(string key) { Put(key, SFSDataType.NULL, null); }
        public void PutBool(string key, bool val) { Put(key, SFSDataType.BOOL, val); }
        public void PutByte(string key, byte val) { Put(key, SFSDataType.BYTE, val); }
        public void PutShort(string key, short val) { Put(key, SFSDataType.SHORT, val); }
        public void PutInt(string key, int val) { Put(key, SFSDataType.INT, val); }
        public void PutLong(string key, long val) { Put(key, SFSDataType.LONG, val); }
        public void PutFloat(string key, float val) { Put(key, SFSDataType.FLOAT, val); }
        public void PutDouble(string key, double val) { Put(key, SFSDataType.DOUBLE, val); }
        public void PutUtfString(string key, string val) { Put(key, SFSDataType.UTF_STRING, val); }
        public void PutText(string key, string val) { Put(key, SFSDataType.TEXT, val); }
        public void PutSFSArray(string key, ISFSArray val) { Put(key, SFSDataType.SFS_ARRAY, val); }
        public void PutSFSObject(string key, ISFSObject val) { Put(key, SFSDataType.SFS_OBJECT, val); }

        public bool GetBool(string key) { return Get<bool>(key); }
        public byte GetByte(string key) { return Get<byte>(key); }
        public short GetShort(string key) { return Get<short>(key); }
        public int GetInt(string key) { return Get<int>(key); }
        public long GetLong(string key) { return Get<long>(key); }
        public float GetFloat(string key) { return Get<float>(key); }
        public double GetDouble(string key) { return Get<double>(key); }
        public string GetUtfString(string key) { return Get<string>(key); }
        public string GetText(string key) { return Get<string>(key); }
        public ISFSArray GetSFSArray(string key) { return Get<ISFSArray>(key); }
        public ISFSObject GetSFSObject(string key) { return Get<ISFSObject>(key); }
    }
}
