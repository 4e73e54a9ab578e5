// Stand-in for the Sfs2X client's ISFSArray / SFSArray: a typed list; foreach yields the stored values.
using System.Collections;
using System.Collections.Generic;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// Holds type-tagged values in a list that SFSCodec encodes directly, and a null argument to
    /// any Add is stored as a NULL entry; unlike the real ISFSArray it has no typed-array, class or
    /// generic element members, so those kinds of value can't be stored.
    /// </summary>
    public interface ISFSArray : IEnumerable
    {
        int Size();
        int Count { get; }
        bool IsNull(int index);

        void AddNull();
        void AddBool(bool val);
        void AddByte(byte val);
        void AddShort(short val);
        void AddInt(int val);
        void AddLong(long val);
        void AddFloat(float val);
        void AddDouble(double val);
        void AddUtfString(string val);
        void AddText(string val);
        void AddSFSArray(ISFSArray val);
        void AddSFSObject(ISFSObject val);

        bool GetBool(int index);
        byte GetByte(int index);
        short GetShort(int index);
        int GetInt(int index);
        long GetLong(int index);
        float GetFloat(int index);
        double GetDouble(int index);
        string GetUtfString(int index);
        string GetText(int index);
        ISFSArray GetSFSArray(int index);
        ISFSObject GetSFSObject(int index);
    }

    public class SFSArray : ISFSArray
    {
        internal readonly List<SFSDataWrapper> data = new List<SFSDataWrapper>();

        public static SFSArray NewInstance() { return new SFSArray(); }

        public int Size() { return data.Count; }
        public int Count { get { return data.Count; } }
        public bool IsNull(int index) { return data[index].Data == null; }
        public IEnumerator GetEnumerator() { foreach (var w in data) yield return w.Data; }

        void Add(SFSDataType type, object val) { data.Add(val == null ? new SFSDataWrapper(SFSDataType.NULL, null) : new SFSDataWrapper(type, val)); }
        T Get<T>(int index) { var d = data[index].Data; return d != null ? (T)d : default(T); }

        public void AddNull() { Add(SFSDataType.NULL, null); }
        public void AddBool(bool val) { Add(SFSDataType.BOOL, val); }
        public void AddByte(byte val) { Add(SFSDataType.BYTE, val); }
        public void AddShort(short val) { Add(SFSDataType.SHORT, val); }
        public void AddInt(int val) { Add(SFSDataType.INT, val); }
        public void AddLong(long val) { Add(SFSDataType.LONG, val); }
        public void AddFloat(float val) { Add(SFSDataType.FLOAT, val); }
        public void AddDouble(double val) { Add(SFSDataType.DOUBLE, val); }
        public void AddUtfString(string val) { Add(SFSDataType.UTF_STRING, val); }
        public void AddText(string val) { Add(SFSDataType.TEXT, val); }
        public void AddSFSArray(ISFSArray val) { Add(SFSDataType.SFS_ARRAY, val); }
        public void AddSFSObject(ISFSObject val) { Add(SFSDataType.SFS_OBJECT, val); }

        public bool GetBool(int index) { return Get<bool>(index); }
        public byte GetByte(int index) { return Get<byte>(index); }
        public short GetShort(int index) { return Get<short>(index); }
        public int GetInt(int index) { return Get<int>(index); }
        public long GetLong(int index) { return Get<long>(index); }
        public float GetFloat(int index) { return Get<float>(index); }
        public double GetDouble(int index) { return Get<double>(index); }
        public string GetUtfString(int index) { return Get<string>(index); }
        public string GetText(int index) { return Get<string>(index); }
        public ISFSArray GetSFSArray(int index) { return Get<ISFSArray>(index); }
        public ISFSObject GetSFSObject(int index) { return Get<ISFSObject>(index); }
    }
}
