// Stand-in for Microsoft SQL Server, used only to run the service on this machine: TDS byte layouts.
using System.Globalization;
using System.Numerics;
using System.Text;
using NpgsqlTypes;

/// <summary>A TDS TYPE_INFO: reads and writes values of one column or parameter type.</summary>
sealed class TypeInfo
{
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS
    static readonly DateTime Base1900 = new DateTime(1900, 1, 1), Base0001 = new DateTime(1, 1, 1);

    public byte Type; public int Len; public byte Prec, Scale;

    public static TypeInfo Int(int len) => new TypeInfo { Type = 0x26, Len = len };
    public static TypeInfo Bit() => new TypeInfo { Type = 0x68, Len = 1 };
    public static TypeInfo Float() => new TypeInfo { Type = 0x6D, Len = 8 };
    public static TypeInfo DateTime8() => new TypeInfo { Type = 0x6F, Len = 8 };
    public static TypeInfo Decimal(byte scale) => new TypeInfo { Type = 0x6A, Len = 17, Prec = 38, Scale = scale };
    public static TypeInfo NVarCharMax() => new TypeInfo { Type = 0xE7, Len = 0xFFFF };

    bool ByteLen => Type is 0x26 or 0x68 or 0x6D or 0x6F or 0x24 or 0x6A or 0x6C;
    bool ShortLen => Type is 0xE7 or 0xEF or 0xA7 or 0xAF or 0xA5 or 0xAD;
    bool Chars => Type is 0xE7 or 0xEF or 0xA7 or 0xAF;
    bool Unicode => Type is 0xE7 or 0xEF;
    bool Plp => ShortLen && Len == 0xFFFF;
    int TimeLen => Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;

    public static TypeInfo Read(Reader r)
    {
        var t = new TypeInfo { Type = r.U8() };
        if (t.ByteLen) t.Len = r.U8();
        else if (t.ShortLen) t.Len = r.U16();
        else if (t.Type is 0x29 or 0x2A or 0x2B) t.Scale = r.U8();
        else if (t.Type != 0x28) throw new NotSupportedException($"parameter type 0x{t.Type:X2} is not supported by the stand-in");
        if (t.Type is 0x6A or 0x6C) { t.Prec = r.U8(); t.Scale = r.U8(); }
        if (t.Chars) r.Skip(5);
        return t;
    }

    public void Write(BinaryWriter w)
    {
        w.Write(Type);
        if (ByteLen) w.Write((byte)Len);
        else if (ShortLen) w.Write((ushort)Len);
        else if (Type is 0x29 or 0x2A or 0x2B) w.Write(Scale);
        if (Type is 0x6A or 0x6C) { w.Write(Prec); w.Write(Scale); }
        if (Chars) w.Write(Collation);
    }

    public NpgsqlDbType PgType => Type switch
    {
        0x26 => Len == 8 ? NpgsqlDbType.Bigint : Len == 4 ? NpgsqlDbType.Integer : NpgsqlDbType.Smallint,
        0x68 => NpgsqlDbType.Boolean,
        0x6D => Len == 4 ? NpgsqlDbType.Real : NpgsqlDbType.Double,
        0x6A or 0x6C => NpgsqlDbType.Numeric,
        0x6F or 0x2A => NpgsqlDbType.Timestamp,
        0x28 => NpgsqlDbType.Date,
        0x24 => NpgsqlDbType.Uuid,
        0xA5 or 0xAD => NpgsqlDbType.Bytea,
        _ => NpgsqlDbType.Unknown, // strings: PostgreSQL converts them by context, as SQL Server converts implicitly
    };

    public object ReadValue(Reader r)
    {
        if (Plp)
        {
            ulong total = r.U64();
            if (total == ulong.MaxValue) return DBNull.Value;
            var ms = new MemoryStream();
            for (uint n; (n = r.U32()) != 0;) ms.Write(r.Bytes((int)n));
            return Decode(ms.ToArray());
        }
        if (ShortLen) { int n = r.U16(); return n == 0xFFFF ? DBNull.Value : Decode(r.Bytes(n)); }
        int len = r.U8();
        if (len == 0) return DBNull.Value;
        var b = r.Bytes(len);
        switch (Type)
        {
            case 0x26: return len == 1 ? (short)b[0] : len == 2 ? BitConverter.ToInt16(b) : len == 4 ? BitConverter.ToInt32(b) : BitConverter.ToInt64(b);
            case 0x68: return b[0] != 0;
            case 0x6D: return len == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
            case 0x24: return new Guid(b);
            case 0x6F:
                if (len == 4) return Base1900.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2));
                return Base1900.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10.0 / 3.0));
            case 0x28: return Base0001.AddDays(b[0] | b[1] << 8 | b[2] << 16);
            case 0x2A:
                long time = 0;
                for (int i = TimeLen - 1; i >= 0; i--) time = time << 8 | b[i];
                int d = TimeLen;
                return Base0001.AddDays(b[d] | b[d + 1] << 8 | b[d + 2] << 16).AddTicks(time * (long)Math.Pow(10, 7 - Scale));
            default: // 0x6A, 0x6C
                var m = new byte[16];
                Array.Copy(b, 1, m, 0, len - 1);
                // A value whose mantissa needs more than 96 bits throws here instead of being
                // read, although SQL Server decimals of up to 38 digits can need that many.
                if (BitConverter.ToInt32(m, 12) != 0) throw new OverflowException("decimal parameter out of range");
                return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), b[0] == 0, Scale);
        }
    }

    /// <summary>
    /// Non-Unicode text is decoded and encoded as Latin-1, while SQL Server uses the collation's
    /// code page, 1252 for the collation above; the two differ on bytes 0x80 to 0x9F.
    /// </summary>
    object Decode(byte[] b) => !Chars ? b : Unicode ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);

    public void WriteValue(BinaryWriter w, object v)
    {
        bool isNull = v == null || v is DBNull;
        if (ShortLen)
        {
            byte[] b = isNull ? null : v is byte[] raw ? raw
                : (Unicode ? Encoding.Unicode : Encoding.Latin1).GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
            if (Plp)
            {
                if (b == null) { w.Write(ulong.MaxValue); return; }
                w.Write((ulong)b.Length);
                if (b.Length > 0) { w.Write((uint)b.Length); w.Write(b); }
                w.Write(0u);
            }
            else if (b == null) w.Write((ushort)0xFFFF);
            else { w.Write((ushort)b.Length); w.Write(b); }
            return;
        }
        if (isNull) { w.Write((byte)0); return; }
        switch (Type)
        {
            case 0x26:
                long x = Convert.ToInt64(v);
                w.Write((byte)Len);
                if (Len == 1) w.Write((byte)x); else if (Len == 2) w.Write((short)x); else if (Len == 4) w.Write(checked((int)x)); else w.Write(x);
                break;
            case 0x68: w.Write((byte)1); w.Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
            case 0x6D:
                w.Write((byte)Len);
                if (Len == 4) w.Write(Convert.ToSingle(v)); else w.Write(Convert.ToDouble(v));
                break;
            case 0x24: w.Write((byte)16); w.Write(v is Guid g ? g.ToByteArray() : Guid.Parse(v.ToString()).ToByteArray()); break;
            case 0x6F:
                var t = ToDateTime(v);
                w.Write((byte)Len);
                if (Len == 4) { w.Write((ushort)(t.Date - Base1900).Days); w.Write((ushort)t.TimeOfDay.TotalMinutes); break; }
                int days = (t.Date - Base1900).Days;
                long ticks = (long)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                if (ticks >= 300L * 86400) { days++; ticks = 0; }
                w.Write(days); w.Write((uint)ticks);
                break;
            case 0x28:
            case 0x2A:
                var dt = ToDateTime(v);
                int dd = (dt.Date - Base0001).Days;
                if (Type == 0x28) { w.Write((byte)3); }
                else
                {
                    w.Write((byte)(TimeLen + 3));
                    long units = dt.TimeOfDay.Ticks / (long)Math.Pow(10, 7 - Scale);
                    for (int i = 0; i < TimeLen; i++) w.Write((byte)(units >> (8 * i)));
                }
                w.Write((byte)dd); w.Write((byte)(dd >> 8)); w.Write((byte)(dd >> 16));
                break;
            default: // 0x6A, 0x6C
                // Math.Round rounds half to even by default, so 2.5 at scale 0 is sent as 2,
                // whereas SQL Server's conversion to decimal rounds half away from zero and gives
                // 3.
                decimal dec = Math.Round(Convert.ToDecimal(v), Scale);
                int[] bits = decimal.GetBits(dec);
                int s = (bits[3] >> 16) & 0xFF;
                var mant = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
                mant *= BigInteger.Pow(10, Scale - s);
                int n = Prec <= 9 ? 4 : Prec <= 19 ? 8 : Prec <= 28 ? 12 : 16;
                var mb = new byte[n];
                mant.ToByteArray(true).CopyTo(mb, 0);
                w.Write((byte)(n + 1)); w.Write((byte)(bits[3] < 0 ? 0 : 1)); w.Write(mb);
                break;
        }
    }

    static DateTime ToDateTime(object v) => v is DateOnly d ? d.ToDateTime(TimeOnly.MinValue) : Convert.ToDateTime(v);

    /// <summary>The type a PostgreSQL result column goes back as, so the service's casts hold as on SQL Server.</summary>
    public static TypeInfo ForColumn(string pgType, IEnumerable<object> values)
    {
        switch (pgType)
        {
            // A bigint column goes out as a 4-byte int, so a value beyond the int range makes the
            // checked cast in WriteValue throw, where SQL Server sends a bigint column as 8 bytes.
            case "integer": case "bigint": return Int(4); // bigint: count(*) and the like, an int on SQL Server
            case "smallint": return Int(2);
            case "boolean": return Bit();
            case "double precision": case "real": return Float();
            case "date": return DateTime8();
            case "numeric":
                int scale = 0;
                foreach (var v in values) if (v is decimal m) scale = Math.Max(scale, m.Scale);
                return Decimal((byte)Math.Min(scale, 38));
        }
        if (pgType.StartsWith("timestamp")) return DateTime8();
        if (pgType.StartsWith("numeric")) return ForColumn("numeric", values);
        return NVarCharMax();
    }
}

/// <summary>Reads a TDS message body.</summary>
sealed class Reader(byte[] b, int pos = 0)
{
    public int Pos = pos;
    public bool End => Pos >= b.Length;
    public byte U8() => b[Pos++];
    public ushort U16() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
    public uint U32() { Pos += 4; return BitConverter.ToUInt32(b, Pos - 4); }
    public ulong U64() { Pos += 8; return BitConverter.ToUInt64(b, Pos - 8); }
    public void Skip(int n) => Pos += n;
    public byte[] Bytes(int n) { var r = b[Pos..(Pos + n)]; Pos += n; return r; }
    public string Chars(int n) => Encoding.Unicode.GetString(Bytes(2 * n));
}

/// <summary>Builds a token stream for one response message.</summary>
sealed class Tokens
{
    public readonly MemoryStream M = new();
    public readonly BinaryWriter W;
    public Tokens() { W = new BinaryWriter(M, Encoding.Unicode); }

    public void BVar(string s) { W.Write((byte)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }
    public void UsVar(string s) { W.Write((ushort)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }

    public void Done(byte token, ushort status, ushort curCmd, long count)
    {
        W.Write(token); W.Write(status); W.Write(curCmd); W.Write(count);
    }

    public void Error(int number, string message, byte cls = 16)
    {
        if (message.Length > 4000) message = message[..4000];
        var t = new Tokens();
        t.W.Write(number); t.W.Write((byte)1); t.W.Write(cls);
        // The server name, state and line number are fixed here, while SQL Server reports its own
        // name and the line of the failing statement.
        t.UsVar(message); t.BVar("SQLSTANDIN"); t.BVar(""); t.W.Write(1);
        W.Write((byte)0xAA); W.Write((ushort)t.M.Length); W.Write(t.M.ToArray());
    }

    public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        W.Write((byte)0xE3); W.Write((ushort)(1 + newValue.Length + oldValue.Length));
        W.Write(type); W.Write(newValue); W.Write(oldValue);
    }

    public static byte[] BVarBytes(string s) { var t = new Tokens(); t.BVar(s); return t.M.ToArray(); }
}
