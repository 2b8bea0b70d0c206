using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using IntegracaoSolviVel.Data;
using Xunit;

namespace IntegracaoSolviVel.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in at the address and login of the App.config's connection string and
    /// the portal stand-in, writes the portal's URL and environment to the parameter table, for every test
    /// of the collection, and stops both after them.
    /// </summary>
    public class StandIns : IDisposable
    {
        public static readonly string ConnectionString = ConfigurationManager.ConnectionStrings["DataBaseAccess"].ConnectionString;
        public const string PortalUrl = "http://127.0.0.1:18089/";
        private readonly Process sqlServer, portal;

        public StandIns()
        {
            SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder(ConnectionString);
            sqlServer = Start("SqlServer.exe", cs.DataSource.Split(',')[1] + " " + cs.UserID + " " + cs.Password);
            portal = Start("Portal.exe", "18089");
            new ParametrosConfig { parametroId = 1, parametroKey = "UrlSolviVel", parametroValue = PortalUrl }.Incluir();
            new ParametrosConfig { parametroId = 2, parametroKey = "AmbienteProdSolviVel", parametroValue = "false" }.Incluir();
        }

        /// <summary>
        /// Rows that the exchange log holds for an order and an action.
        /// </summary>
        public static int LogRows(string codPedidoPortal, string action)
        {
            using (SqlConnection cnn = new SqlConnection(ConnectionString))
            {
                cnn.Open();
                SqlCommand cmd = new SqlCommand("SELECT Action FROM dbo.ksLogOperacoes WHERE CodPedidoPortal = @cod AND Action = @action", cnn);
                cmd.Parameters.AddWithValue("@cod", codPedidoPortal);
                cmd.Parameters.AddWithValue("@action", action);
                DataTable dt = new DataTable();
                new SqlDataAdapter(cmd).Fill(dt);
                return dt.Rows.Count;
            }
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
            portal.Kill();
            portal.WaitForExit();
            sqlServer.Kill();
            sqlServer.WaitForExit();
        }
    }

    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns> { }
}
