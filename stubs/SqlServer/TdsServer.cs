// SQL Server stand-in: not SQL Server. It listens on 127.0.0.1 and speaks the part of TDS 7.4 that
// Mono's System.Data.SqlClient uses with this project (PRELOGIN without encryption, LOGIN7, SQL
// batches, RPC calls), and hands the SQL to SQLite through Mono.Data.Sqlite. The tables come from the
// CREATE TABLE statements of CYBEREX.SQLServerDAL/sql/CYBEREX.sql; the stored procedures of that
// file that the project calls are done here in C#, with the same semantics.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServer
{
    public class TdsServer
    {
        const byte DoneToken = 0xFD, DoneProcToken = 0xFE, DoneInProcToken = 0xFF;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
        const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
        const int PacketSize = 4096;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        readonly TcpListener listener;
        readonly SqliteConnection db;
        readonly object dbLock = new object();

        TdsServer(int port, string schemaFile)
        {
            // The data lives in an in-memory SQLite database that is empty at each start and is
            // lost when the process ends, unlike SQL Server, which keeps its data.
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            // Only the CREATE TABLE batches of the schema file run here. Stored procedures are
            // answered in C# by Procedure, and a name it lacks fails, unlike SQL Server, which
            // runs any procedure its database holds.
            foreach (string batch in Regex.Split(File.ReadAllText(schemaFile), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (!Regex.IsMatch(batch, @"^\s*CREATE\s+TABLE", RegexOptions.IgnoreCase)) continue;
                string sql = Regex.Replace(batch, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)\s+(NOT\s+NULL\s+)?PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\bnvarchar\s*\(\s*\d+\s*\)", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
                using (var cmd = new SqliteCommand(sql.Replace("[dbo].", ""), db)) cmd.ExecuteNonQuery();
            }
            // Listens on the loopback address only, unlike SQL Server, which can also take remote
            // connections.
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Starts listening on 127.0.0.1:port with the tables of the schema file.</summary>
        public static TdsServer Start(int port, string schemaFile)
        {
            var server = new TdsServer(port, schemaFile);
            server.listener.Start();
            new Thread(server.Accept) { IsBackground = true }.Start();
            return server;
        }

        /// <summary>The port of a SqlClient connection string's Data Source (host,port), 1433 when none is given.</summary>
        public static int PortOf(string connectionString)
        {
            string[] parts = new SqlConnectionStringBuilder(connectionString).DataSource.Split(',');
            return parts.Length > 1 ? int.Parse(parts[1].Trim()) : 1433;
        }

        public void Stop()
        {
            listener.Stop();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while ((message = ReadMessage(stream, out type)) != null)
                    {
                        var w = new TokenWriter();
                        switch (type)
                        {
                            case 0x12: PreLogin(w); break;
                            // The LOGIN7 message is never read, so any user, password and database
                            // is accepted, unlike SQL Server, which authenticates the login and
                            // opens the requested database.
                            case 0x10: Login(w); break;
                            // Requests from all connections share one SQLite connection and run
                            // one at a time under dbLock, unlike SQL Server, where each connection
                            // has its own session and requests can run in parallel.
                            case 0x01: lock (dbLock) Batch(message, w); break;
                            case 0x03: lock (dbLock) Rpc(message, w); break;
                            case 0x06: w.Done(DoneToken, 0x20, 0, 0); break;
                            default: throw new InvalidDataException("TDS message type " + type + " is not served");
                        }
                        Send(stream, w.ToArray());
                    }
                }
                catch (IOException) { }
            }
        }

        static byte[] ReadMessage(Stream stream, out byte type)
        {
            var body = new MemoryStream();
            type = 0;
            while (true)
            {
                byte[] header = ReadExactly(stream, 8);
                if (header == null) return null;
                type = header[0];
                byte[] data = ReadExactly(stream, ((header[2] << 8) | header[3]) - 8);
                if (data == null) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) return body.ToArray();
            }
        }

        static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                n = stream.Read(buffer, read, count - read);
                if (n <= 0) return null;
            }
            return buffer;
        }

        static void Send(Stream stream, byte[] payload)
        {
            byte packetId = 1;
            int offset = 0;
            do
            {
                int size = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + size == payload.Length;
                byte[] header = { 0x04, (byte)(last ? 0x01 : 0x00), (byte)((size + 8) >> 8), (byte)(size + 8), 0, 0, packetId++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(payload, offset, size);
                offset += size;
            } while (offset < payload.Length);
            stream.Flush();
        }

        // PRELOGIN answer: version, encryption not supported (no TLS), default instance, no MARS.
        static void PreLogin(TokenWriter w)
        {
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Bytes((byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length);
                offset += options[i].Length;
            }
            w.Bytes(0xFF);
            foreach (byte[] option in options) w.Bytes(option);
        }

        static void Login(TokenWriter w)
        {
            w.EnvChange(1, "CYBEREX", "master");
            w.Bytes(0xE3);
            w.UShort(8);
            w.Bytes(7, 5);
            w.Bytes(Collation);
            w.Bytes(0);
            var ack = new TokenWriter();
            ack.Bytes(1, 0x74, 0x00, 0x00, 0x04);
            ack.BVarChar("SqlServer stand-in");
            ack.Bytes(15, 0, 0x07, 0xD0);
            w.Bytes(0xAD);
            w.UShort(ack.Length);
            w.Bytes(ack.ToArray());
            w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
            w.Done(DoneToken, 0, 0, 0);
        }

        void Batch(byte[] message, TokenWriter w)
        {
            var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.ReadBytes(r.ReadInt32() - 4);
            string sql = Encoding.Unicode.GetString(r.ReadBytes(message.Length - (int)r.BaseStream.Position));
            try
            {
                Run(sql, new Dictionary<string, object>(), w, DoneToken);
                w.Done(DoneToken, 0, 0, 0);
            }
            catch (Exception e)
            {
                w.Error(e.Message);
                w.Done(DoneToken, DoneError, 0, 0);
            }
        }

        // Runs SQL against SQLite with named values, sending each result set and the count of each
        // insert, update or delete; SQL Server's "select top N" becomes a LIMIT.
        void Run(string sql, IDictionary<string, object> values, TokenWriter w, byte doneToken)
        {
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
            // SQL runs in SQLite's dialect, and only a leading "select top N" is rewritten, so
            // other T-SQL syntax that SQLite lacks fails here where SQL Server would accept it.
            if (top.Success) sql = "select " + sql.Substring(top.Length).TrimEnd().TrimEnd(';') + " limit " + top.Groups[1].Value;
            using (SqliteCommand cmd = Command(sql, values))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                bool hadResult = false;
                do
                {
                    if (reader.FieldCount == 0) continue;
                    hadResult = true;
                    w.Done(doneToken, DoneMore | DoneCount, CmdSelect, w.Rows(reader));
                } while (reader.NextResult());
                string verb = Regex.Match(sql, @"^\s*(\w+)").Groups[1].Value.ToLowerInvariant();
                ushort command = verb == "insert" ? CmdInsert : verb == "update" ? CmdUpdate : verb == "delete" ? CmdDelete : (ushort)0;
                if (!hadResult) w.Done(doneToken, (ushort)(DoneMore | (command != 0 ? DoneCount : 0)), command, Math.Max(reader.RecordsAffected, 0));
            }
        }

        SqliteCommand Command(string sql, IDictionary<string, object> values)
        {
            var cmd = new SqliteCommand(sql, db);
            foreach (KeyValuePair<string, object> value in values) cmd.Parameters.Add(new SqliteParameter(value.Key, value.Value));
            return cmd;
        }

        object Scalar(string sql, IDictionary<string, object> values)
        {
            using (SqliteCommand cmd = Command(sql, values)) return cmd.ExecuteScalar();
        }

        class Param
        {
            public string Name;
            public bool Output;
            public object Value;
        }

        void Rpc(byte[] message, TokenWriter w)
        {
            var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.ReadBytes(r.ReadInt32() - 4);
            int nameLength = r.ReadUInt16();
            // An RPC by procedure id other than 10 is named "procedure id" and then fails as
            // unknown, unlike SQL Server, which also serves its other special procedures such as
            // sp_prepare.
            string proc = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "procedure id") : new string(r.ReadChars(nameLength));
            r.ReadUInt16();
            var parameters = new List<Param>();
            var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (r.BaseStream.Position < message.Length && message[r.BaseStream.Position] != 0x80 && message[r.BaseStream.Position] != 0xFF)
            {
                var p = new Param { Name = new string(r.ReadChars(r.ReadByte())) };
                p.Output = (r.ReadByte() & 0x01) != 0;
                p.Value = ReadValue(r);
                parameters.Add(p);
                if (p.Name.Length > 0) values[p.Name] = p.Value;
            }
            proc = proc.Substring(proc.LastIndexOf('.') + 1).Trim('[', ']');
            int status = 0;
            try
            {
                status = Procedure(proc.ToLowerInvariant(), parameters, values, w);
            }
            catch (Exception e)
            {
                w.Error(e.Message);
                w.Done(DoneProcToken, DoneError, 0, 0);
                return;
            }
            w.Bytes(0x79);
            w.Int(status);
            for (int i = 0; i < parameters.Count; i++)
            {
                if (!parameters[i].Output) continue;
                w.Bytes(0xAC);
                w.UShort(i);
                w.BVarChar(parameters[i].Name);
                w.Bytes(0x01);
                w.Int(0);
                w.UShort(0);
                object value = values[parameters[i].Name];
                char kind = KindOf(value);
                w.TypeInfo(kind);
                w.Value(kind, value);
            }
            w.Done(DoneProcToken, 0, 0, 0);
        }

        // The stored procedures of CYBEREX.sql that the project calls; the return value is the
        // procedure's return status.
        int Procedure(string name, List<Param> parameters, Dictionary<string, object> v, TokenWriter w)
        {
            switch (name)
            {
                case "sp_executesql":
                    Run((string)parameters[0].Value, v, w, DoneInProcToken);
                    return 0;
                case "cyberex_menuandlink_exists":
                    return Convert.ToInt64(Scalar("select count(*) from CYBEREX_MenuAndLink where ID=@ID", Pick(v, "@ID"))) > 0 ? 1 : 0;
                case "cyberex_menuandlink_add":
                    Run("insert into CYBEREX_MenuAndLink(MName,MDesc,PCode,Url,Display,OrderNum) values(@mname,@mdesc,@PCode,@url,@display,@ordernum)",
                        Pick(v, "@mname", "@mdesc", "@PCode", "@url", "@display", "@ordernum"), w, DoneInProcToken);
                    v["@id"] = Convert.ToInt32(Scalar("select last_insert_rowid()", Pick(v)));
                    return 0;
                case "cyberex_menuandlink_update":
                    Run("update CYBEREX_MenuAndLink set MName=@mname,MDesc=@mdesc,PCode=@PCode,Url=@url,Display=@display,OrderNum=@ordernum where ID=@id",
                        Pick(v, "@id", "@mname", "@mdesc", "@PCode", "@url", "@display", "@ordernum"), w, DoneInProcToken);
                    return 0;
                case "cyberex_menuandlink_delete":
                    Run("delete from CYBEREX_MenuAndLink where ID=@ID", Pick(v, "@ID"), w, DoneInProcToken);
                    return 0;
                case "cyberex_menuandlink_getmodel":
                    Run("select * from CYBEREX_MenuAndLink where ID=@ID", Pick(v, "@ID"), w, DoneInProcToken);
                    return 0;
                case "sp_page":
                case "sp_page_multi_table":
                    string columns = Text(v, "@collist") == "" ? "*" : Text(v, "@collist");
                    string tables = Text(v, "@tb");
                    if (name == "sp_page_multi_table")
                    {
                        if (Text(v, "@OtherTableCollist") != "") columns += "," + Text(v, "@OtherTableCollist");
                        tables += " " + Text(v, "@OtherTableAndCondition");
                    }
                    int pageSize = Convert.ToInt32(v["@pagesize"]);
                    var page = new Dictionary<string, object> { { "@pagesize", pageSize }, { "@skip", (Math.Max(Convert.ToInt32(v["@page"]), 1) - 1) * pageSize } };
                    Run("select " + columns + " from " + tables + Where(v) + " order by " + Text(v, "@col") + (Convert.ToInt32(v["@orderby"]) == 0 ? " desc" : " asc")
                        + " limit @pagesize offset @skip", page, w, DoneInProcToken);
                    return 0;
                case "sp_page_count":
                    long count = Convert.ToInt64(Scalar("select count(*) from " + Text(v, "@tablename") + Where(v), Pick(v)));
                    w.Done(DoneInProcToken, DoneMore | DoneCount, CmdInsert, count);
                    return 0;
                default:
                    throw new InvalidDataException("Could not find stored procedure '" + name + "'.");
            }
        }

        static Dictionary<string, object> Pick(Dictionary<string, object> values, params string[] names)
        {
            var picked = new Dictionary<string, object>();
            foreach (string name in names) picked[name] = values[name];
            return picked;
        }

        static string Text(Dictionary<string, object> values, string name)
        {
            object value;
            return values.TryGetValue(name, out value) && value is string ? ((string)value).Trim() : "";
        }

        static string Where(Dictionary<string, object> values)
        {
            return Text(values, "@condition") == "" ? "" : " where " + Text(values, "@condition");
        }

        // One parameter value of an RPC call: its TYPE_INFO, then the value of the types that the
        // project sends (int, bit, datetime, float, nvarchar, varchar, each nullable).
        static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F:
                    r.ReadByte();
                    int length = r.ReadByte();
                    if (length == 0) return DBNull.Value;
                    if (type == 0x68) return r.ReadByte() != 0;
                    if (type == 0x6D) return length == 8 ? r.ReadDouble() : r.ReadSingle();
                    if (type == 0x6F) return BaseDate.AddDays(r.ReadInt32()).AddTicks(r.ReadUInt32() * TimeSpan.TicksPerSecond / 300);
                    return length == 8 ? r.ReadInt64() : length == 4 ? r.ReadInt32() : length == 2 ? r.ReadInt16() : (object)(int)r.ReadByte();
                case 0xE7: case 0xA7:
                    int maxLength = r.ReadUInt16();
                    r.ReadBytes(5);
                    byte[] data;
                    if (maxLength == 0xFFFF)
                    {
                        if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
                        var plp = new MemoryStream();
                        for (int chunk; (chunk = r.ReadInt32()) > 0;) plp.Write(r.ReadBytes(chunk), 0, chunk);
                        data = plp.ToArray();
                    }
                    else
                    {
                        int size = r.ReadUInt16();
                        if (size == 0xFFFF) return DBNull.Value;
                        data = r.ReadBytes(size);
                    }
                    return (type == 0xE7 ? Encoding.Unicode : Encoding.GetEncoding(1252)).GetString(data);
                default:
                    // Parameters of any other TDS type raise an error, unlike SQL Server, which
                    // accepts every TDS type.
                    throw new InvalidDataException("TDS type 0x" + type.ToString("X2") + " is not served");
            }
        }

        // How a value goes back: i int, b bit, d datetime, f float, s nvarchar.
        static char KindOf(object value)
        {
            if (value is int || value is long || value is short) return 'i';
            if (value is bool) return 'b';
            if (value is DateTime) return 'd';
            if (value is double || value is float) return 'f';
            return 's';
        }

        static char KindOf(string declared)
        {
            declared = declared.ToUpperInvariant();
            if (declared.Contains("INT")) return 'i';
            if (declared.Contains("BIT")) return 'b';
            if (declared.Contains("DATE")) return 'd';
            if (declared.Contains("REAL") || declared.Contains("FLOA") || declared.Contains("DOUB")) return 'f';
            if (declared.Contains("CHAR") || declared.Contains("TEXT")) return 's';
            return '?';
        }

        class TokenWriter
        {
            readonly MemoryStream buffer = new MemoryStream();
            readonly BinaryWriter w;

            public TokenWriter() { w = new BinaryWriter(buffer, Encoding.Unicode); }

            public int Length { get { return (int)buffer.Length; } }
            public byte[] ToArray() { return buffer.ToArray(); }
            public void Bytes(params byte[] bytes) { w.Write(bytes); }
            public void UShort(int value) { w.Write((ushort)value); }
            public void Int(int value) { w.Write(value); }
            public void BVarChar(string text) { w.Write((byte)text.Length); w.Write(Encoding.Unicode.GetBytes(text)); }

            public void EnvChange(byte type, string newValue, string oldValue)
            {
                w.Write((byte)0xE3);
                UShort(3 + 2 * (newValue.Length + oldValue.Length));
                w.Write(type);
                BVarChar(newValue);
                BVarChar(oldValue);
            }

            public void Done(byte token, ushort status, ushort command, long count)
            {
                w.Write(token);
                w.Write(status);
                w.Write(command);
                w.Write(count);
            }

            public void Error(string message)
            {
                byte[] text = Encoding.Unicode.GetBytes(message);
                string server = "SqlServer";
                w.Write((byte)0xAA);
                UShort(4 + 1 + 1 + 2 + text.Length + 1 + 2 * server.Length + 1 + 4);
                // Every error goes out as number 50000 with state 1 and severity 16, carrying
                // SQLite's or this code's message, unlike SQL Server, which sends the number and
                // text of each error.
                w.Write(50000);
                w.Write((byte)1);
                w.Write((byte)16);
                UShort(message.Length);
                w.Write(text);
                BVarChar(server);
                w.Write((byte)0);
                w.Write(1);
            }

            public void TypeInfo(char kind)
            {
                switch (kind)
                {
                    // Every integer goes out as a 4-byte int, unlike SQL Server, which keeps the
                    // tinyint, smallint and bigint types.
                    case 'i': Bytes(0x26, 4); break;
                    case 'b': Bytes(0x68, 1); break;
                    case 'd': Bytes(0x6F, 8); break;
                    case 'f': Bytes(0x6D, 8); break;
                    // Strings always go out as nvarchar(4000) with one fixed collation, whatever
                    // the column's declared length, unlike SQL Server, which reports each column's
                    // own type, length and collation.
                    default: Bytes(0xE7); UShort(8000); Bytes(Collation); break;
                }
            }

            public void Value(char kind, object value)
            {
                if (value == null || value is DBNull)
                {
                    if (kind == 's') UShort(0xFFFF); else w.Write((byte)0);
                    return;
                }
                switch (kind)
                {
                    case 'i': Bytes(4); w.Write(Convert.ToInt32(value)); break;
                    case 'b': Bytes(1, (byte)(Convert.ToBoolean(value) ? 1 : 0)); break;
                    case 'f': Bytes(8); w.Write(Convert.ToDouble(value)); break;
                    case 'd':
                        DateTime date = value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
                        long ticks = (long)Math.Round(date.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                        Bytes(8);
                        w.Write((date.Date - BaseDate).Days + (int)(ticks / 25920000));
                        w.Write((uint)(ticks % 25920000));
                        break;
                    default:
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                        UShort(text.Length);
                        w.Write(text);
                        break;
                }
            }

            // COLMETADATA and one ROW a row; a column with no declared type takes the kind of its
            // first value. Returns the number of rows.
            public int Rows(SqliteDataReader reader)
            {
                var rows = new List<object[]>();
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                    rows.Add(row);
                }
                var kinds = new char[reader.FieldCount];
                w.Write((byte)0x81);
                UShort(kinds.Length);
                for (int i = 0; i < kinds.Length; i++)
                {
                    kinds[i] = KindOf(reader.GetDataTypeName(i) ?? "");
                    if (kinds[i] == '?') kinds[i] = rows.Count > 0 && rows[0][i] != null ? KindOf(rows[0][i]) : 's';
                    w.Write(0);
                    // Every column is sent with user type 0 and flagged nullable, unlike SQL
                    // Server, which sends each column's own flags.
                    UShort(0x0001);
                    TypeInfo(kinds[i]);
                    BVarChar(reader.GetName(i));
                }
                foreach (object[] row in rows)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < row.Length; i++) Value(kinds[i], row[i]);
                }
                return rows.Count;
            }
        }
    }
}
