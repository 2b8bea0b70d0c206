using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace IntegracaoSolviVel.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in at the address and login of the App.config's connection string, for
    /// every test of the collection, and stops it after them.
    /// </summary>
    public class StandIns : IDisposable
    {
        public static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["DataBaseAccess"].ConnectionString;
        private readonly Process sqlServer;

        public StandIns()
        {
            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(ConnectionString);
            sqlServer = Start("SqlServer.exe", cs.DataSource.Split(',')[1] + " " + cs.UserID + " " + cs.Password);
        }

        public static Process Start(string program, string arguments)
        {
            Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string line = p.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening")) throw new Exception(program + " did not start: " + line);
            return p;
        }

        public void Dispose()
        {
            sqlServer.Kill();
            sqlServer.WaitForExit();
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns> { }
}
