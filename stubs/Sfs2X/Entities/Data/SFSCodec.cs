// Stand-in for the Sfs2X client's data types and binary serializer (big-endian, SFS2X type ids).
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// Converts SFSObject trees to and from SmartFox-style bytes: each value is a type-id byte
    /// followed by big-endian data, with 16-bit counts for arrays, objects, keys and UTF strings
    /// and a 32-bit length for TEXT. Only the ids listed here are known; the SFS2X format also
    /// defines typed arrays (ids 9 to 16) and CLASS (19), which this codec rejects as unknown.
    /// </summary>
    internal enum SFSDataType : byte
    {
        NULL = 0, BOOL = 1, BYTE = 2, SHORT = 3, INT = 4, LONG = 5, FLOAT = 6, DOUBLE = 7,
        UTF_STRING = 8, SFS_ARRAY = 17, SFS_OBJECT = 18, TEXT = 20
    }

    internal readonly struct SFSDataWrapper
    {
        public readonly SFSDataType Type;
        public readonly object Data;
        public SFSDataWrapper(SFSDataType type, object data) { Type = type; Data = data; }
    }

    internal static class SFSCodec
    {
        public static byte[] Encode(SFSObject obj)
        {
            var ms = new MemoryStream();
            WriteValue(ms, new SFSDataWrapper(SFSDataType.SFS_OBJECT, obj));
            return ms.ToArray();
        }

        public static SFSObject DecodeObject(byte[] bytes)
        {
            int pos = 0;
            if (bytes == null || bytes.Length < 3 || bytes[0] != (byte)SFSDataType.SFS_OBJECT)
                throw new InvalidDataException("Not an SFSObject");
            var o = (SFSObject)ReadValue(bytes, ref pos).Data;
            if (pos != bytes.Length) throw new InvalidDataException("Trailing bytes after SFSObject");
            return o;
        }

        static void WriteShortLen(Stream s, int n)
        {
            if (n > short.MaxValue) throw new InvalidDataException("Too long for a short length: " + n);
            Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteInt16BigEndian(b, (short)n); s.Write(b);
        }

        static void WriteValue(Stream s, SFSDataWrapper w)
        {
            Span<byte> b = stackalloc byte[8];
            s.WriteByte((byte)w.Type);
            switch (w.Type)
            {
                case SFSDataType.NULL: break;
                case SFSDataType.BOOL: s.WriteByte((bool)w.Data ? (byte)1 : (byte)0); break;
                case SFSDataType.BYTE: s.WriteByte((byte)w.Data); break;
                case SFSDataType.SHORT: BinaryPrimitives.WriteInt16BigEndian(b, (short)w.Data); s.Write(b.Slice(0, 2)); break;
                case SFSDataType.INT: BinaryPrimitives.WriteInt32BigEndian(b, (int)w.Data); s.Write(b.Slice(0, 4)); break;
                case SFSDataType.LONG: BinaryPrimitives.WriteInt64BigEndian(b, (long)w.Data); s.Write(b); break;
                case SFSDataType.FLOAT: BinaryPrimitives.WriteSingleBigEndian(b, (float)w.Data); s.Write(b.Slice(0, 4)); break;
                case SFSDataType.DOUBLE: BinaryPrimitives.WriteDoubleBigEndian(b, (double)w.Data); s.Write(b); break;
                case SFSDataType.UTF_STRING:
                    { var u = Encoding.UTF8.GetBytes((string)w.Data); WriteShortLen(s, u.Length); s.Write(u); break; }
                case SFSDataType.TEXT:
                    { var u = Encoding.UTF8.GetBytes((string)w.Data); BinaryPrimitives.WriteInt32BigEndian(b, u.Length); s.Write(b.Slice(0, 4)); s.Write(u); break; }
                case SFSDataType.SFS_ARRAY:
                    {
                        var a = (SFSArray)w.Data;
                        WriteShortLen(s, a.data.Count);
                        foreach (var e in a.data) WriteValue(s, e);
                        break;
                    }
                case SFSDataType.SFS_OBJECT:
                    {
                        var o = (SFSObject)w.Data;
                        WriteShortLen(s, o.data.Count);
                        foreach (var kv in o.data)
                        {
                            var k = Encoding.UTF8.GetBytes(kv.Key);
                            WriteShortLen(s, k.Length); s.Write(k);
                            WriteValue(s, kv.Value);
                        }
                        break;
                    }
                default: throw new InvalidDataException("Unknown SFS type " + w.Type);
            }
        }

        static ReadOnlySpan<byte> Take(byte[] d, ref int pos, int n)
        {
            if (n < 0 || pos + n > d.Length) throw new InvalidDataException("Truncated SFS data");
            var r = new ReadOnlySpan<byte>(d, pos, n); pos += n; return r;
        }

        static SFSDataWrapper ReadValue(byte[] d, ref int pos)
        {
            var type = (SFSDataType)Take(d, ref pos, 1)[0];
            switch (type)
            {
                case SFSDataType.NULL: return new SFSDataWrapper(type, null);
                case SFSDataType.BOOL: return new SFSDataWrapper(type, Take(d, ref pos, 1)[0] != 0);
                case SFSDataType.BYTE: return new SFSDataWrapper(type, Take(d, ref pos, 1)[0]);
                case SFSDataType.SHORT: return new SFSDataWrapper(type, BinaryPrimitives.ReadInt16BigEndian(Take(d, ref pos, 2)));
                case SFSDataType.INT: return new SFSDataWrapper(type, BinaryPrimitives.ReadInt32BigEndian(Take(d, ref pos, 4)));
                case SFSDataType.LONG: return new SFSDataWrapper(type, BinaryPrimitives.ReadInt64BigEndian(Take(d, ref pos, 8)));
                case SFSDataType.FLOAT: return new SFSDataWrapper(type, BinaryPrimitives.ReadSingleBigEndian(Take(d, ref pos, 4)));
                case SFSDataType.DOUBLE: return new SFSDataWrapper(type, BinaryPrimitives.ReadDoubleBigEndian(Take(d, ref pos, 8)));
                case SFSDataType.UTF_STRING:
                    return new SFSDataWrapper(type, Encoding.UTF8.GetString(Take(d, ref pos, BinaryPrimitives.ReadInt16BigEndian(Take(d, ref pos, 2)))));
                case SFSDataType.TEXT:
                    return new SFSDataWrapper(type, Encoding.UTF8.GetString(Take(d, ref pos, BinaryPrimitives.ReadInt32BigEndian(Take(d, ref pos, 4)))));
                case SFSDataType.SFS_ARRAY:
                    {
                        var a = new SFSArray();
                        int n = BinaryPrimitives.ReadInt16BigEndian(Take(d, ref pos, 2));
                        if (n < 0) throw new InvalidDataException("Negative SFSArray size");
                        for (int i = 0; i < n; i++) a.data.Add(ReadValue(d, ref pos));
                        return new SFSDataWrapper(type, a);
                    }
                case SFSDataType.SFS_OBJECT:
                    {
                        var o = new SFSObject();
                        int n = BinaryPrimitives.ReadInt16BigEndian(Take(d, ref pos, 2));
                        if (n < 0) throw new InvalidDataException("Negative SFSObject size");
                        for (int i = 0; i < n; i++)
                        {
                            var key = Encoding.UTF8.GetString(Take(d, ref pos, BinaryPrimitives.ReadInt16BigEndian(Take(d, ref pos, 2))));
                            o.data[key] = ReadValue(d, ref pos);
                        }
                        return new SFSDataWrapper(type, o);
                    }
                default: throw new InvalidDataException("Unknown SFS type id " + (byte)type);
            }
        }
    }
}
