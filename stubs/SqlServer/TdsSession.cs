// Stand-in for SQL Server, which can't run here: one client connection in TDS 7.4, as Mono's
// System.Data.SqlClient speaks it with Encrypt=false (see ../shared/TDS.md for the formats).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
    public class TdsSession
    {
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly TcpClient client;
        private readonly Stream stream;
        private readonly Database db;
        private readonly string user, password;

        public TdsSession(TcpClient client, Database db, string user, string password)
        {
            this.client = client;
            stream = client.GetStream();
            this.db = db;
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// Serves the connection's messages, one after another, until the client closes it.
        /// </summary>
        public void Run()
        {
            try
            {
                byte type;
                byte[] data;
                while ((data = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        // The client's PRELOGIN contents are not read, and the reply is fixed and
                        // states encryption not supported whatever the client asks for.
                        case 0x12: Send(PreLogin()); break;
                        case 0x10: Send(Login(data)); break;
                        case 0x01: Send(Batch(data)); break;
                        case 0x03: Send(Rpc(data)); break;
                        // An attention gets its acknowledging DONE right away, because each batch
                        // has already run to its end before the next message is read, while SQL
                        // Server stops a running batch.
                        case 0x06: Send(Done(0xFD, 0x0020, 0)); break;
                        default: return;
                    }
                }
            }
            catch (IOException) { }
            finally { client.Close(); }
        }

        private byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(header)) return null;
                type = header[0];
                byte[] payload = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(payload)) return null;
                message.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        private bool ReadFully(byte[] buffer)
        {
            for (int read = 0, n; read < buffer.Length; read += n)
            {
                if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a server message (type 0x04) in packets of PacketSize, the last flagged end of message.
        /// </summary>
        private void Send(byte[] message)
        {
            byte id = 1;
            int offset = 0;
            do
            {
                int n = Math.Min(PacketSize - 8, message.Length - offset);
                bool last = offset + n == message.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[5] = 0x33;
                packet[6] = id++;
                Buffer.BlockCopy(message, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < message.Length);
            stream.Flush();
        }

        private static byte[] PreLogin()
        {
            return new byte[]
            {
                0x00, 0, 26, 0, 6,   // VERSION
                0x01, 0, 32, 0, 1,   // ENCRYPTION
                0x02, 0, 33, 0, 1,   // INSTOPT
                0x03, 0, 34, 0, 0,   // THREADID
                0x04, 0, 34, 0, 1,   // MARS
                0xFF,
                0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00,
                0x02,                // encryption not supported
                0x00,
                0x00
            };
        }

        private static string LoginString(byte[] data, int at)
        {
            int offset = BitConverter.ToUInt16(data, at), length = BitConverter.ToUInt16(data, at + 2);
            return Encoding.Unicode.GetString(data, offset, length * 2);
        }

        private byte[] Login(byte[] data)
        {
            string name = LoginString(data, 40), database = LoginString(data, 68);
            byte[] pwd = new byte[BitConverter.ToUInt16(data, 46) * 2];
            Buffer.BlockCopy(data, BitConverter.ToUInt16(data, 44), pwd, 0, pwd.Length);
            for (int i = 0; i < pwd.Length; i++)
            {
                int b = pwd[i] ^ 0xA5;
                pwd[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            BinaryWriter w = Writer();
            if (name != user || Encoding.Unicode.GetString(pwd) != password)
            {
                Error(w, new SqlError(18456, 14, "Login failed for user '" + name + "'."));
                w.Write(Done(0xFD, 0x0002, 0));
                return ((MemoryStream)w.BaseStream).ToArray();
            }
            byte[] program = BVarchar("Microsoft SQL Server");
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + program.Length + 4));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Write(program);
            w.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
            // Any database name is accepted and echoed back, while SQL Server fails the login when
            // the database does not exist or cannot be opened.
            EnvChange(w, 1, BVarchar(database == "" ? "master" : database), BVarchar("master"));
            byte[] collation = new byte[6];
            collation[0] = 5;
            Buffer.BlockCopy(Collation, 0, collation, 1, 5);
            EnvChange(w, 7, collation, new byte[] { 0 });
            // The packet size is fixed at PacketSize and ignores the size the client asks for in
            // LOGIN7, which SQL Server would grant within its limits.
            EnvChange(w, 4, BVarchar(PacketSize.ToString()), BVarchar(PacketSize.ToString()));
            w.Write(Done(0xFD, 0x0000, 0));
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        private static void EnvChange(BinaryWriter w, byte type, byte[] value, byte[] old)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + value.Length + old.Length));
            w.Write(type);
            w.Write(value);
            w.Write(old);
        }

        private byte[] Batch(byte[] data)
        {
            int headers = BitConverter.ToInt32(data, 0);
            string sql = Encoding.Unicode.GetString(data, headers, data.Length - headers);
            return Results(sql, null, false);
        }

        /// <summary>
        /// sp_executesql (proc id 10): the statement, its declarations, then one value per parameter.
        /// </summary>
        private byte[] Rpc(byte[] data)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(data));
            r.BaseStream.Position = r.ReadInt32();
            ushort nameLength = r.ReadUInt16();
            string proc = nameLength == 0xFFFF ? r.ReadUInt16().ToString() : Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
            r.ReadUInt16(); // option flags
            List<object> positional = new List<object>();
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte(); // status flags
                object value = Value(r);
                if (name == "") positional.Add(value);
                else parameters[name] = value;
            }
            // Only sp_executesql, by id or by name, is run, and any other procedure gets error
            // 2812, while SQL Server would run it if it existed.
            if ((proc != "10" && !proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) || positional.Count == 0)
            {
                BinaryWriter w = Writer();
                Error(w, new SqlError(2812, 16, "Could not find stored procedure '" + proc + "'."));
                w.Write(Done(0xFE, 0x0002, 0));
                return ((MemoryStream)w.BaseStream).ToArray();
            }
            return Results((string)positional[0], parameters, true);
        }

        /// <summary>
        /// Reads one parameter's TYPE_INFO and value.
        /// </summary>
        private static object Value(BinaryReader r)
        {
            // Only the integer, bit, datetime, nvarchar and varchar parameter types are read,
            // while SQL Server accepts every TDS type, such as decimal, float or varbinary.
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                    r.ReadByte();
                    switch (r.ReadByte())
                    {
                        case 0: return null;
                        case 1: return (int)r.ReadByte();
                        case 2: return (int)r.ReadInt16();
                        case 4: return r.ReadInt32();
                        default: return checked((int)r.ReadInt64());
                    }
                case 0x6F: // DATETIMN
                    r.ReadByte();
                    switch (r.ReadByte())
                    {
                        case 0: return null;
                        case 4: return new DateTime(1900, 1, 1).AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16());
                        default: return new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0));
                    }
                case 0xE7: // NVARCHAR
                case 0xA7: // VARCHAR
                    ushort max = r.ReadUInt16();
                    r.ReadBytes(5); // collation
                    byte[] bytes = max == 0xFFFF ? Plp(r) : Short(r);
                    if (bytes == null) return null;
                    // Varchar parameters are decoded as code page 1252 whatever collation the
                    // client sent, while SQL Server uses the code page of that collation.
                    return type == 0xE7 ? Encoding.Unicode.GetString(bytes) : Encoding.GetEncoding(1252).GetString(bytes);
                default:
                    throw new SqlError(8016, 16, "The parameter type 0x" + type.ToString("X2") + " is not supported by this SQL Server stand-in.");
            }
        }

        private static byte[] Short(BinaryReader r)
        {
            ushort length = r.ReadUInt16();
            return length == 0xFFFF ? null : r.ReadBytes(length);
        }

        private static byte[] Plp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            MemoryStream bytes = new MemoryStream();
            for (uint chunk; (chunk = r.ReadUInt32()) != 0;)
                bytes.Write(r.ReadBytes((int)chunk), 0, (int)chunk);
            return bytes.ToArray();
        }

        /// <summary>
        /// Runs the SQL and writes each statement's result set and DONE; an error ends the batch with
        /// ERROR and DONE flagged error. An RPC closes with RETURNSTATUS and DONEPROC.
        /// </summary>
        private byte[] Results(string sql, Dictionary<string, object> parameters, bool rpc)
        {
            BinaryWriter w = Writer();
            List<Result> results = new List<Result>();
            SqlError error = null;
            try
            {
                db.Execute(sql, parameters, results);
            }
            catch (SqlError e) { error = e; }
            catch (Exception e) { error = new SqlError(50000, 16, e.Message); }
            int count = 0;
            for (int i = 0; i < results.Count; i++)
            {
                Result result = results[i];
                if (result.Columns != null) Rows(w, result);
                count = result.Count;
                bool last = i == results.Count - 1 && error == null;
                if (!last || !rpc) w.Write(Done(rpc ? (byte)0xFF : (byte)0xFD, (ushort)(0x0010 | (last ? 0 : 0x0001)), count));
            }
            if (error != null)
            {
                Error(w, error);
                if (!rpc) w.Write(Done(0xFD, 0x0002, 0));
            }
            if (rpc)
            {
                w.Write((byte)0x79);
                w.Write(error == null ? 0 : -6);
                w.Write(Done(0xFE, (ushort)(error == null ? 0x0010 : 0x0002), error == null ? count : 0));
            }
            return ((MemoryStream)w.BaseStream).ToArray();
        }

        private static void Rows(BinaryWriter w, Result result)
        {
            w.Write((byte)0x81);
            w.Write((ushort)result.Columns.Count);
            foreach (Column c in result.Columns)
            {
                w.Write(0);
                w.Write((ushort)0x0009); // nullable, as the INTN, DATETIMN and NVARCHAR types below are

                switch (c.Type)
                {
                    case "int": w.Write(new byte[] { 0x26, 4 }); break;
                    case "datetime": w.Write(new byte[] { 0x6F, 8 }); break;
                    // varchar columns are also sent as NVARCHAR, and NOT NULL columns are still
                    // flagged nullable above, while SQL Server reports each column's own type and
                    // nullability.
                    default:
                        w.Write((byte)0xE7);
                        w.Write((ushort)(Max(c) ? 0xFFFF : c.Length * 2));
                        w.Write(Collation);
                        break;
                }
                w.Write(BVarchar(c.Name));
            }
            foreach (object[] row in result.Rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < row.Length; i++)
                {
                    Column c = result.Columns[i];
                    object v = row[i];
                    if (c.Type == "int")
                    {
                        w.Write((byte)(v == null ? 0 : 4));
                        if (v != null) w.Write((int)v);
                    }
                    else if (c.Type == "datetime")
                    {
                        w.Write((byte)(v == null ? 0 : 8));
                        if (v == null) continue;
                        DateTime d = (DateTime)v;
                        w.Write((int)(d.Date - new DateTime(1900, 1, 1)).TotalDays);
                        w.Write((uint)Math.Round(d.TimeOfDay.TotalMilliseconds * 3 / 10));
                    }
                    else
                    {
                        byte[] bytes = v == null ? null : Encoding.Unicode.GetBytes((string)v);
                        if (!Max(c))
                        {
                            w.Write(bytes == null ? (ushort)0xFFFF : (ushort)bytes.Length);
                            if (bytes != null) w.Write(bytes);
                        }
                        else if (bytes == null) w.Write(ulong.MaxValue);
                        else
                        {
                            w.Write((ulong)bytes.Length);
                            if (bytes.Length > 0) { w.Write(bytes.Length); w.Write(bytes); }
                            w.Write(0);
                        }
                    }
                }
            }
        }

        private static bool Max(Column c)
        {
            return c.Length < 0 || c.Length > 4000;
        }

        private static void Error(BinaryWriter w, SqlError e)
        {
            byte[] server = BVarchar("SqlServerStandIn"), proc = BVarchar("");
            byte[] message = Encoding.Unicode.GetBytes(e.Message);
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + message.Length + server.Length + proc.Length + 4));
            w.Write(e.Number);
            w.Write((byte)1);
            w.Write(e.Class);
            w.Write((ushort)e.Message.Length);
            w.Write(message);
            w.Write(server);
            w.Write(proc);
            // The line number is always 1 and the server name is fixed, unlike SQL Server, which
            // reports the line of the failing statement and its own instance name.
            w.Write(1);
        }

        private static byte[] Done(byte token, ushort status, long count)
        {
            byte[] done = new byte[13];
            done[0] = token;
            BitConverter.GetBytes(status).CopyTo(done, 1);
            BitConverter.GetBytes(count).CopyTo(done, 5);
            return done;
        }

        private static byte[] BVarchar(string s)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(s);
            byte[] result = new byte[bytes.Length + 1];
            result[0] = (byte)s.Length;
            bytes.CopyTo(result, 1);
            return result;
        }

        private static BinaryWriter Writer()
        {
            return new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        }
    }
}
