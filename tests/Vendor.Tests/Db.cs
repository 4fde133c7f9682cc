using System.Xml;
using MySqlConnector;

// Puts a test's own rows into the MariaDB database behind the SQL Server stand-in (stubs/start.sh), and reads
// the XML files the jobs write.
static class Db
{
    static readonly string ConnectionString = new MySqlConnectionStringBuilder
    {
        Server = Environment.GetEnvironmentVariable("MARIADB_HOST") ?? "127.0.0.1",
        Port = uint.Parse(Environment.GetEnvironmentVariable("MARIADB_PORT") ?? "3306"),
        UserID = "vendor",
        Password = "vendor",
        Database = "vendor",
    }.ConnectionString;

    public static void Run(string sql)
    {
        using MySqlConnection connection = new MySqlConnection(ConnectionString);
        connection.Open();
        new MySqlCommand(sql, connection).ExecuteNonQuery();
    }

    // Runs the action while the table is renamed away, so that the procedures reading it fail in MariaDB.
    public static void WithoutTable(string table, Action action)
    {
        Run($"RENAME TABLE {table} TO {table}Away;");
        try
        {
            action();
        }
        finally
        {
            // This runs even when the action throws, so a failed assertion does not leave the
            // table renamed for later tests.
            Run($"RENAME TABLE {table}Away TO {table};");
        }
    }

    public static XmlDocument Xml(Func<string, bool> job)
    {
        string path = Path.GetTempFileName();
        Assert.True(job(path));
        XmlDocument doc = new XmlDocument();
        // The file is loaded before it is deleted. A job returning false fails the test before
        // anything is loaded.
        doc.Load(path);
        File.Delete(path);
        return doc;
    }

    public static string[] Texts(XmlDocument doc, string xpath)
    {
        // Nodes come in document order, and no match gives an empty array.
        return doc.SelectNodes(xpath).Cast<XmlNode>().Select(n => n.InnerText).ToArray();
    }
}
