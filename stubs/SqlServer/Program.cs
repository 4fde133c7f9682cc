// Stand-in for SQL Server, which can't be had here: a small TDS 7.4 server on 127.0.0.1 that speaks the part of
// the protocol System.Data.SqlClient uses for stored procedures (PRELOGIN without TLS, LOGIN7, RPC calls with
// INTN and NVARCHAR parameters) and hands each call on to the MariaDB procedure of the same name, logging in
// to MariaDB with the user, password and database of the SQL Server login. Result sets, row counts and errors
// all come from MariaDB.
// Settings: SQLSERVER_STUB_PORT (default 1433), MARIADB_HOST (default 127.0.0.1), MARIADB_PORT (default 3306).
using System.Data;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using MySqlConnector;

int port = int.Parse(Environment.GetEnvironmentVariable("SQLSERVER_STUB_PORT") ?? "1433");
// It accepts connections from this machine only, on the loopback address.
TcpListener listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
while (true)
{
    TcpClient client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new TdsSession(client).Serve());
}

class TdsSession
{
    const int PacketSize = 4096;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    readonly TcpClient client;
    readonly NetworkStream stream;
    MySqlConnection db;

    public TdsSession(TcpClient client)
    {
        this.client = client;
        client.NoDelay = true;
        stream = client.GetStream();
    }

    public void Serve()
    {
        try
        {
            while (ReadMessage(out byte type, out byte[] data))
            {
                // Only PRELOGIN, LOGIN7, RPC and attention messages are handled. A SQL batch or
                // any other message gets error 50000, where SQL Server would run it.
                if (type == 0x12)
                    Send(PreLoginReply());
                else if (type == 0x10)
                {
                    if (!Login(data))
                        break;
                }
                else if (type == 0x03)
                    Send(Call(data));
                else if (type == 0x06)
                    Send(Done(new MemoryStream(), 0xFD, 0x20, 0, 0));
                else
                    Send(Error(new MemoryStream(), 50000, "The SQL Server stand-in takes only RPC calls", 0xFD));
            }
        }
        catch (Exception ex) when (ex is IOException || ex is SocketException)
        {
        }
        finally
        {
            db?.Dispose();
            client.Dispose();
        }
    }

    bool ReadMessage(out byte type, out byte[] data)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        do
        {
            if (stream.ReadAtLeast(header, 8, false) < 8)
            {
                data = null;
                return false;
            }
            type = header[0];
            byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 0x01) == 0);
        data = message.ToArray();
        return true;
    }

    void Send(MemoryStream tokens)
    {
        byte[] data = tokens.ToArray();
        int offset = 0;
        byte packetId = 1;
        do
        {
            int length = Math.Min(PacketSize - 8, data.Length - offset);
            bool last = offset + length == data.Length;
            byte[] packet = new byte[length + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((length + 8) >> 8);
            packet[3] = (byte)(length + 8);
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, length);
            stream.Write(packet);
            offset += length;
        } while (offset < data.Length);
    }

    static MemoryStream PreLoginReply()
    {
        // Options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID (empty) and MARS (off), then their data.
        byte[][] values = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
        MemoryStream reply = new MemoryStream();
        int offset = values.Length * 5 + 1;
        for (int i = 0; i < values.Length; i++)
        {
            reply.Write(new byte[] { (byte)i, (byte)(offset >> 8), (byte)offset, 0, (byte)values[i].Length });
            offset += values[i].Length;
        }
        reply.WriteByte(0xFF);
        foreach (byte[] value in values)
            reply.Write(value);
        return reply;
    }

    bool Login(byte[] data)
    {
        string Field(int at, bool password = false)
        {
            int offset = BitConverter.ToUInt16(data, at);
            byte[] text = data.AsSpan(offset, BitConverter.ToUInt16(data, at + 2) * 2).ToArray();
            for (int i = 0; password && i < text.Length; i++)
            {
                int b = text[i] ^ 0xA5;
                text[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            return Encoding.Unicode.GetString(text);
        }

        string user = Field(40);
        MySqlConnectionStringBuilder settings = new MySqlConnectionStringBuilder
        {
            Server = Environment.GetEnvironmentVariable("MARIADB_HOST") ?? "127.0.0.1",
            Port = uint.Parse(Environment.GetEnvironmentVariable("MARIADB_PORT") ?? "3306"),
            UserID = user,
            Password = Field(44, true),
            Database = Field(68),
            TreatTinyAsBoolean = false,
        };
        MemoryStream reply = new MemoryStream();
        try
        {
            db = new MySqlConnection(settings.ConnectionString);
            db.Open();
        }
        catch (MySqlException ex)
        {
            Send(Error(reply, 18456, "Login failed for user '" + user + "'. " + ex.Message, 0xFD));
            return false;
        }

        BinaryWriter w = new BinaryWriter(reply);
        w.Write((byte)0xE3); // ENVCHANGE: SQL collation
        w.Write((ushort)(3 + Collation.Length));
        w.Write((byte)7);
        w.Write((byte)Collation.Length);
        w.Write(Collation);
        w.Write((byte)0);

        byte[] name = Encoding.Unicode.GetBytes("SQL Server stand-in");
        w.Write((byte)0xAD); // LOGINACK: interface 1, TDS 7.4, program name and version
        w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
        w.Write((byte)1);
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        w.Write((byte)(name.Length / 2));
        w.Write(name);
        w.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        Send(Done(reply, 0xFD, 0, 0, 0));
        return true;
    }

    MemoryStream Call(byte[] data)
    {
        MemoryStream reply = new MemoryStream();
        try
        {
            int at = BitConverter.ToInt32(data, 0);
            int nameLength = BitConverter.ToUInt16(data, at);
            // A call by procedure number, which SQL Server accepts for its own system procedures,
            // fails here.
            if (nameLength == 0xFFFF)
                throw new NotSupportedException("The SQL Server stand-in takes procedures by name only");
            MySqlCommand command = new MySqlCommand(Encoding.Unicode.GetString(data, at + 2, nameLength * 2), db);
            command.CommandType = CommandType.StoredProcedure;
            at += 2 + nameLength * 2 + 2;
            while (at < data.Length)
            {
                int length = data[at];
                string name = Encoding.Unicode.GetString(data, at + 1, length * 2).TrimStart('@');
                // The status flags byte is skipped, so output parameters are sent to MariaDB as
                // plain inputs. No RETURNVALUE token ever comes back, unlike SQL Server, which
                // returns their values.
                at += 1 + length * 2 + 1;
                command.Parameters.AddWithValue(name, ReadValue(data, ref at));
            }

            long affected;
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount > 0)
                        WriteResult(reply, reader);
                } while (reader.NextResult());
                affected = reader.RecordsAffected;
            }
            BinaryWriter w = new BinaryWriter(reply);
            // The status is 0 whatever the procedure returns, unlike SQL Server, which passes on
            // the procedure's RETURN value.
            w.Write((byte)0x79); // RETURNSTATUS 0
            w.Write(0);
            return Done(reply, 0xFE, affected >= 0 ? 0x10 : 0x00, 0xE0, Math.Max(affected, 0));
        }
        catch (Exception ex)
        {
            return Error(reply, ex is MySqlException mex ? mex.Number : 50000, ex.Message, 0xFE);
        }
    }

    static object ReadValue(byte[] data, ref int at)
    {
        byte type = data[at++];
        // Only INTN and NVARCHAR parameters are read. Bit, datetime, decimal or any other
        // parameter type throws, where SQL Server would accept it.
        if (type == 0x26)
        {
            int length = data[at + 1];
            at += 2;
            long value = length == 8 ? BitConverter.ToInt64(data, at) : length == 4 ? BitConverter.ToInt32(data, at)
                : length == 2 ? BitConverter.ToInt16(data, at) : data[at];
            at += length;
            return length == 0 ? DBNull.Value : value;
        }
        // An NVARCHAR(MAX) parameter, which has a 0xFFFF maximum length, also ends in the throw
        // below. SqlClient sends strings over 4000 characters that way.
        if (type == 0xE7 && BitConverter.ToUInt16(data, at) != 0xFFFF)
        {
            int length = BitConverter.ToUInt16(data, at + 7);
            at += 9;
            if (length == 0xFFFF)
                return DBNull.Value;
            at += length;
            return Encoding.Unicode.GetString(data, at - length, length);
        }
        throw new NotSupportedException("The SQL Server stand-in takes no parameter of TDS type 0x" + type.ToString("X2"));
    }

    enum Kind { Integer, Decimal, Double, DateTime, Text, LongText }

    static void WriteResult(MemoryStream reply, MySqlDataReader reader)
    {
        BinaryWriter w = new BinaryWriter(reply);
        var schema = reader.GetColumnSchema();
        Kind[] kinds = new Kind[reader.FieldCount];
        int[] scales = new int[reader.FieldCount];
        w.Write((byte)0x81); // COLMETADATA
        w.Write((ushort)kinds.Length);
        for (int i = 0; i < kinds.Length; i++)
        {
            Type type = reader.GetFieldType(i);
            // Every integer column goes out as an 8-byte INTN and every decimal as precision 38,
            // not as the column's own type. For example, an INT column reads back as Int64, so
            // SqlDataReader.GetInt32 on it throws InvalidCastException, which it would not against
            // SQL Server. Bool and char columns go out as text.
            kinds[i] = type == typeof(decimal) ? Kind.Decimal
                : type == typeof(double) || type == typeof(float) ? Kind.Double
                : type == typeof(DateTime) ? Kind.DateTime
                : type.IsPrimitive && type != typeof(bool) && type != typeof(char) ? Kind.Integer
                : (schema[i].ColumnSize ?? int.MaxValue) <= 4000 ? Kind.Text : Kind.LongText;
            scales[i] = Math.Min(schema[i].NumericScale ?? 0, 38);
            w.Write(0);
            w.Write((ushort)0x0001);
            switch (kinds[i])
            {
                case Kind.Integer: w.Write(new byte[] { 0x26, 8 }); break;
                case Kind.Decimal: w.Write(new byte[] { 0x6A, 17, 38, (byte)scales[i] }); break;
                case Kind.Double: w.Write(new byte[] { 0x6D, 8 }); break;
                case Kind.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
                default:
                    w.Write((byte)0xE7);
                    w.Write((ushort)(kinds[i] == Kind.Text ? 8000 : 0xFFFF));
                    w.Write(Collation);
                    break;
            }
            byte[] name = Encoding.Unicode.GetBytes(reader.GetName(i));
            w.Write((byte)(name.Length / 2));
            w.Write(name);
        }

        long rows = 0;
        while (reader.Read())
        {
            rows++;
            w.Write((byte)0xD1); // ROW
            for (int i = 0; i < kinds.Length; i++)
                WriteValue(w, kinds[i], scales[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
        }
        Done(reply, 0xFF, 0x11, 0xC1, rows);
    }

    static void WriteValue(BinaryWriter w, Kind kind, int scale, object value)
    {
        switch (kind)
        {
            case Kind.Integer:
                w.Write((byte)(value == null ? 0 : 8));
                if (value != null)
                    w.Write(Convert.ToInt64(value));
                break;
            case Kind.Double:
                w.Write((byte)(value == null ? 0 : 8));
                if (value != null)
                    w.Write(Convert.ToDouble(value));
                break;
            case Kind.Decimal:
                w.Write((byte)(value == null ? 0 : 17));
                if (value != null)
                {
                    decimal number = (decimal)value;
                    byte[] magnitude = new BigInteger(Math.Abs(number) * (decimal)Math.Pow(10, scale)).ToByteArray();
                    w.Write((byte)(number < 0 ? 0 : 1));
                    w.Write(magnitude, 0, Math.Min(magnitude.Length, 16));
                    w.Write(new byte[16 - Math.Min(magnitude.Length, 16)]);
                }
                break;
            case Kind.DateTime:
                w.Write((byte)(value == null ? 0 : 8));
                if (value != null)
                {
                    DateTime time = (DateTime)value;
                    w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Min(Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3), 25919999));
                }
                break;
            default:
                byte[] text = value == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                if (kind == Kind.Text)
                {
                    w.Write((ushort)(text == null ? 0xFFFF : text.Length));
                }
                else
                {
                    w.Write(text == null ? ulong.MaxValue : (ulong)text.Length);
                    if (text != null && text.Length > 0)
                        w.Write(text.Length);
                }
                if (text != null)
                    w.Write(text);
                if (kind == Kind.LongText && text != null)
                    w.Write(0);
                break;
        }
    }

    static MemoryStream Done(MemoryStream reply, byte token, int status, int command, long rows)
    {
        BinaryWriter w = new BinaryWriter(reply);
        w.Write(token);
        w.Write((ushort)status);
        w.Write((ushort)command);
        w.Write(rows);
        return reply;
    }

    static MemoryStream Error(MemoryStream reply, int number, string message, byte doneToken)
    {
        byte[] text = Encoding.Unicode.GetBytes(message);
        byte[] server = Encoding.Unicode.GetBytes("127.0.0.1");
        BinaryWriter w = new BinaryWriter(reply);
        w.Write((byte)0xAA); // ERROR, class 16
        w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4));
        w.Write(number);
        w.Write((byte)1);
        w.Write((byte)16);
        w.Write((ushort)(text.Length / 2));
        w.Write(text);
        w.Write((byte)(server.Length / 2));
        w.Write(server);
        w.Write((byte)0);
        w.Write(0);
        return Done(reply, doneToken, 0x02, 0, 0);
    }
}
