// Stand-in for SQL Server, which can't run here: serves the TDS that System.Data.SqlClient speaks
// (Encrypt=false) on 127.0.0.1, over tables kept in memory and created at start from db/schema.sql.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    public static class Program
    {
        /// <summary>
        /// Arguments: PORT USER PASSWORD [SCHEMA], SCHEMA defaulting to the schema.sql copied beside the program.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: mono SqlServer.exe PORT USER PASSWORD [SCHEMA.sql]");
                Environment.Exit(2);
            }
            string schema = args.Length > 3 ? args[3] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql");
            Database db = new Database();
            db.Execute(File.ReadAllText(schema), null);

            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => new TdsSession(client, db, args[1], args[2]).Run()) { IsBackground = true }.Start();
            }
        }
    }
}
