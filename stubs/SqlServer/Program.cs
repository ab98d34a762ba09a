// Stand-in for Microsoft SQL Server, used only to run the service on this machine: a small TDS server that
// hands every statement on to PostgreSQL through Npgsql.
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

static class Program
{
    public const string PgBase = "Host=/var/run/postgresql;Username=root";

    static void Main()
    {
        var listener = new TcpListener(IPAddress.Loopback, 1433);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

sealed class Param
{
    public string Name; public byte Status; public TypeInfo Type; public object Value;
    public bool Output => (Status & 1) != 0;
    public bool Default => (Status & 2) != 0;

    public NpgsqlParameter ToNpgsql(string name)
    {
        var value = Value is DateTime d && Type.Type == 0x28 ? DateOnly.FromDateTime(d) : Value;
        return new NpgsqlParameter { ParameterName = name, NpgsqlDbType = Type.PgType, Value = value };
    }
}

sealed class Session(TcpClient tcp)
{
    const int PacketSize = 4096;
    const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
    const ushort More = 0x01, Error = 0x02, Count = 0x10, Attention = 0x20;
    static readonly HashSet<string> CompatApplied = new();

    readonly Stream net = tcp.GetStream();
    NpgsqlConnection pg;
    string db;
    byte packetId;

    public void Run()
    {
        try
        {
            for (var (type, msg) = Receive(); msg != null; (type, msg) = Receive())
            {
                switch (type)
                {
                    case 0x12: Prelogin(); break;
                    case 0x10: if (!Login(msg)) return; break;
                    case 0x01: Batch(msg); break;
                    case 0x03: Rpc(msg); break;
                    case 0x06: var t = new Tokens(); t.Done(Done, Attention, 0, 0); Send(t); break;
                    default:
                        var e = new Tokens(); e.Error(50000, $"message type 0x{type:X2} is not supported by the stand-in");
                        e.Done(Done, Error, 0, 0); Send(e); break;
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { pg?.Dispose(); tcp.Close(); }
    }

    (int, byte[]) Receive()
    {
        var body = new MemoryStream();
        var h = new byte[8];
        int type = -1;
        while (true)
        {
            if (!Fill(h)) return (-1, null);
            if (type < 0) type = h[0]; // status 0x08 (reset connection) needs nothing: each session keeps one database
            var b = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(b)) return (-1, null);
            body.Write(b);
            if ((h[1] & 1) != 0) return (type, body.ToArray());
        }
    }

    bool Fill(byte[] b)
    {
        for (int o = 0, r; o < b.Length; o += r)
            if ((r = net.Read(b, o, b.Length - o)) <= 0) return false;
        return true;
    }

    void Send(Tokens t, byte type = 4)
    {
        var payload = t.M.ToArray();
        var buf = new byte[PacketSize];
        int i = 0;
        do
        {
            int n = Math.Min(PacketSize - 8, payload.Length - i);
            bool last = i + n >= payload.Length;
            buf[0] = type; buf[1] = (byte)(last ? 1 : 0); buf[2] = (byte)((n + 8) >> 8); buf[3] = (byte)(n + 8);
            buf[4] = buf[5] = 0; buf[6] = ++packetId; buf[7] = 0;
            Array.Copy(payload, i, buf, 8, n);
            net.Write(buf, 0, n + 8);
            i += n;
        } while (i < payload.Length);
    }

    void Prelogin()
    {
        // VERSION, ENCRYPTION = 2 (not supported), INSTOPT, THREADID, MARS = 0
        var opts = new (byte, byte[])[] { (0, new byte[] { 15, 0, 0, 0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, Array.Empty<byte>()), (4, new byte[] { 0 }) };
        var t = new Tokens();
        int offset = opts.Length * 5 + 1;
        foreach (var (token, value) in opts)
        {
            t.W.Write(token); t.W.Write((byte)(offset >> 8)); t.W.Write((byte)offset);
            t.W.Write((byte)(value.Length >> 8)); t.W.Write((byte)value.Length);
            offset += value.Length;
        }
        t.W.Write((byte)0xFF);
        foreach (var (_, value) in opts) t.W.Write(value);
        Send(t);
    }

    bool Login(byte[] m)
    {
        var r = new Reader(m, 68);
        int offset = r.U16(), length = r.U16();
        string name = Encoding.Unicode.GetString(m, offset, length * 2);
        // An empty login database becomes postgres, and names are lowercased for PostgreSQL; SQL
        // Server would use the login's default database instead.
        db = name.Length == 0 ? "postgres" : name.ToLowerInvariant();
        var t = new Tokens();
        try
        {
            pg = Open();
            lock (CompatApplied)
            {
                if (CompatApplied.Add(db))
                {
                    using var cmd = new NpgsqlCommand(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "compat.sql")), pg);
                    try { cmd.ExecuteNonQuery(); }
                    catch (PostgresException e) { Console.Error.WriteLine($"compat.sql on {db}: {e.MessageText}"); }
                }
            }
        }
        catch (Exception e)
        {
            t.Error(50000, $"Cannot open database \"{name}\" requested by the login. {(e as PostgresException)?.MessageText ?? e.Message}");
            t.Done(Done, Error, 0, 0);
            Send(t);
            return false;
        }
        t.EnvChange(1, Tokens.BVarBytes(name), Tokens.BVarBytes("master"));
        t.EnvChange(7, [5, .. TypeInfo.Collation], [0]);
        t.EnvChange(4, Tokens.BVarBytes(PacketSize.ToString()), Tokens.BVarBytes(PacketSize.ToString()));
        var ack = new Tokens();
        ack.W.Write((byte)1); ack.W.Write(new byte[] { 0x74, 0, 0, 4 }); ack.BVar("Microsoft SQL Server"); ack.W.Write(new byte[] { 15, 0, 0, 0 });
        t.W.Write((byte)0xAD); t.W.Write((ushort)ack.M.Length); t.W.Write(ack.M.ToArray());
        t.Done(Done, 0, 0, 0);
        Send(t);
        return true;
    }

    NpgsqlConnection Open()
    {
        var cs = new NpgsqlConnectionStringBuilder(Program.PgBase) { Database = db };
        var c = new NpgsqlConnection(cs.ConnectionString);
        c.Open();
        return c;
    }

    static int SkipHeaders(byte[] m) => BitConverter.ToInt32(m, 0); // ALL_HEADERS: total length first

    void Batch(byte[] m)
    {
        int h = SkipHeaders(m);
        var t = new Tokens();
        RunStatements(t, Encoding.Unicode.GetString(m, h, m.Length - h), new List<Param>(), false);
        Send(t);
    }

    void Rpc(byte[] m)
    {
        var r = new Reader(m, SkipHeaders(m));
        int nameLen = r.U16();
        // Of the numbered system procedures only sp_executesql, id 10, is handled; SQL Server also
        // accepts the others, such as sp_prepare.
        string proc = nameLen == 0xFFFF ? (r.U16() is var id && id == 10 ? "sp_executesql" : $"system procedure id {id}") : r.Chars(nameLen);
        r.Skip(2); // option flags
        var ps = new List<Param>();
        var t = new Tokens();
        try
        {
            while (!r.End)
            {
                var p = new Param { Name = r.Chars(r.U8()), Status = r.U8() };
                p.Type = TypeInfo.Read(r);
                p.Value = p.Type.ReadValue(r);
                ps.Add(p);
            }
        }
        catch (Exception e)
        {
            t.Error(50000, e.Message); t.Done(DoneProc, Error, 0, 0); Send(t); return;
        }
        if (proc.StartsWith("system procedure id"))
        {
            t.Error(50000, proc + " is not supported by the stand-in"); t.Done(DoneProc, Error, 0, 0);
        }
        else if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            RunStatements(t, ps[0].Value as string ?? "", ps.Skip(2).ToList(), true);
        else
            CallProcedure(t, proc, ps);
        Send(t);
    }

    /// <summary>Runs a batch statement by statement (autocommit each), writing result sets and counts.</summary>
    void RunStatements(Tokens t, string sql, List<Param> ps, bool inProc)
    {
        var stmts = SqlText.Statements(sql);
        for (int i = 0; i < stmts.Count; i++)
        {
            bool last = i == stmts.Count - 1;
            try
            {
                using var cmd = Command(stmts[i]);
                foreach (var p in ps) cmd.Parameters.Add(p.ToNpgsql(p.Name.TrimStart('@')));
                using var rd = cmd.ExecuteReader();
                bool any = false;
                do
                {
                    if (rd.FieldCount == 0) continue;
                    any = true;
                    int rows = WriteResult(t, rd);
                    t.Done(inProc ? DoneInProc : Done, (ushort)(Count | (last && !inProc ? 0 : More)), 0xC1, rows);
                } while (rd.NextResult());
                if (!any)
                {
                    int n = rd.RecordsAffected;
                    t.Done(inProc ? DoneInProc : Done, (ushort)((n >= 0 ? Count : 0) | (last && !inProc ? 0 : More)), 0xC3, Math.Max(n, 0));
                }
            }
            catch (Exception e)
            {
                Failed(t, e, inProc ? DoneProc : Done);
                // The rest of the batch is dropped after the first failing statement, whereas SQL
                // Server goes on after many statement-level errors.
                return;
            }
        }
        if (inProc) t.Done(DoneProc, 0, 0, 0);
        else if (stmts.Count == 0) t.Done(Done, 0, 0, 0);
    }

    NpgsqlCommand Command(string sql)
    {
        if (pg.State != ConnectionState.Open) { pg.Dispose(); pg = Open(); }
        return new NpgsqlCommand(sql, pg);
    }

    static int WriteResult(Tokens output, NpgsqlDataReader rd)
    {
        var t = new Tokens(); // built apart, so that a failure part way leaves no half result in the output
        var rows = new List<object[]>();
        while (rd.Read()) { var v = new object[rd.FieldCount]; rd.GetValues(v); rows.Add(v); }
        var types = new TypeInfo[rd.FieldCount];
        t.W.Write((byte)0x81); t.W.Write((ushort)rd.FieldCount);
        for (int c = 0; c < types.Length; c++)
        {
            types[c] = TypeInfo.ForColumn(rd.GetDataTypeName(c), rows.Select(v => v[c]));
            // Every column is announced as nullable with user type 0, whatever PostgreSQL knows
            // about it.
            t.W.Write(0u); t.W.Write((ushort)1); // user type, flags: nullable
            types[c].Write(t.W);
            t.BVar(rd.GetName(c));
        }
        foreach (var v in rows)
        {
            t.W.Write((byte)0xD1);
            for (int c = 0; c < types.Length; c++) types[c].WriteValue(t.W, v[c]);
        }
        output.W.Write(t.M.ToArray());
        return rows.Count;
    }

    /// <summary>A stored procedure is a PostgreSQL function: SELECT * FROM name(p => $1, ...). Output parameters
    /// come back from the result column of the same name, the remaining column is the return status.</summary>
    void CallProcedure(Tokens t, string proc, List<Param> ps)
    {
        string name = proc.Split('.')[^1].Trim('[', ']', '"').ToLowerInvariant();
        var args = ps.Where(p => !p.Output && !p.Default).ToList();
        string sql = $"SELECT * FROM \"{name}\"({string.Join(", ", args.Select((p, i) => $"\"{p.Name.TrimStart('@').ToLowerInvariant()}\" => ${i + 1}"))})";
        try
        {
            using var cmd = Command(sql);
            foreach (var p in args) cmd.Parameters.Add(p.ToNpgsql(""));
            var columns = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            string status = null;
            using (var rd = cmd.ExecuteReader())
            {
                bool row = rd.Read();
                for (int c = 0; c < rd.FieldCount; c++)
                {
                    string col = rd.GetName(c);
                    columns[col] = row && rd.GetDataTypeName(c) != "void" ? rd.GetValue(c) : DBNull.Value;
                    if (status == null && !ps.Any(p => p.Output && p.Name.TrimStart('@').Equals(col, StringComparison.OrdinalIgnoreCase))) status = col;
                }
            }
            object ret = status == null ? DBNull.Value : columns[status];
            t.W.Write((byte)0x79); t.W.Write(ret is DBNull ? 0 : Convert.ToInt32(ret));
            for (int i = 0; i < ps.Count; i++)
            {
                if (!ps[i].Output) continue;
                t.W.Write((byte)0xAC); t.W.Write((ushort)i); t.BVar(ps[i].Name); t.W.Write((byte)1);
                t.W.Write(0u); t.W.Write((ushort)1);
                ps[i].Type.Write(t.W);
                ps[i].Type.WriteValue(t.W, columns.GetValueOrDefault(ps[i].Name.TrimStart('@'), DBNull.Value));
            }
            t.Done(DoneProc, 0, 0, 0);
        }
        catch (Exception e)
        {
            t.M.SetLength(0);
            Failed(t, e, DoneProc);
        }
    }

    void Failed(Tokens t, Exception e, byte doneToken)
    {
        string msg = e is PostgresException pe ? pe.MessageText : e.Message;
        // Every error carries number 50000 instead of SQL Server's own error numbers.
        t.Error(50000, msg);
        t.Done(doneToken, Error, 0, 0);
    }
}
