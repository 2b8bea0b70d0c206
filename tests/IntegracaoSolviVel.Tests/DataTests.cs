/*
 * Exercises the ParametrosConfig and LogOperacoes data classes against the database that the
 * StandIns collection fixture starts, and reads results back through DataTable rows or a direct
 * SqlConnection query. The parameter test runs insert, list, filter, existence check, update,
 * delete and a duplicate insert in sequence, so each assertion depends on the rows the earlier
 * calls left behind. The wrong-password test repeats the database calls in a second AppDomain
 * whose configuration file holds an altered connection string. Error messages come back through
 * AppDomain data slots, because the exceptions and objects stay inside that domain.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using IntegracaoSolviVel.Data;
using Xunit;

namespace IntegracaoSolviVel.Tests
{
    /// <summary>
    /// Shares one StandIns fixture with IntegraPedidosTests, and xUnit does not run classes of one
    /// collection in parallel, so the parameter ids and order codes used here must not collide with
    /// the ones used there.
    /// </summary>
    [Collection("stand-ins")]
    public class DataTests
    {
        /// <summary>
        /// Returns each row's parametroId in row order. The cast throws if the column does not hold
        /// a boxed int, and an empty table gives an empty array.
        /// </summary>
        private static int[] Ids(DataTable dt)
        {
            return dt.Rows.Cast<DataRow>().Select(r => (int)r["parametroId"]).ToArray();
        }

        [Fact]
        public void ParametrosConfig_keeps_the_parameter_table()
        {
            // Id 902 is inserted before 901, so the later expectation of {901, 902} from Listar
            // checks that rows come back in id order rather than insertion order. The apostrophe
            // in the key must also survive the insert.
            Assert.True(new ParametrosConfig { parametroId = 902, parametroKey = "Teste'Aspas", parametroValue = "b" }.Incluir());
            Assert.True(new ParametrosConfig { parametroId = 901, parametroKey = "TesteChave", parametroValue = "a" }.Incluir());

            // Only ids above 900 are kept, so rows 1 and 2, which the StandIns fixture writes,
            // stay out of the comparison.
            int[] listed = Ids(new ParametrosConfig().Listar()).Where(id => id > 900).ToArray();
            Assert.Equal(new[] { 901, 902 }, listed);
            // The filter matches part of the key regardless of case: "techav" lies inside
            // "TesteChave" but not inside "Teste'Aspas".
            Assert.Equal(new[] { 901 }, Ids(new ParametrosConfig { parametroKey = "techav" }.ListarFiltro()));
            // A filter value that holds an apostrophe must reach the query intact and match only
            // the key "Teste'Aspas".
            Assert.Equal(new[] { 902 }, Ids(new ParametrosConfig { parametroKey = "e'A" }.ListarFiltro()));
            Assert.True(new ParametrosConfig { parametroId = 901 }.IdJaInformado());

            // Alterar finds the row by parametroId 901 and rewrites its value. The next line reads
            // that value back through a key filter.
            Assert.True(new ParametrosConfig { parametroId = 901, parametroKey = "TesteChave", parametroValue = "mudado" }.Alterar());
            Assert.Equal("mudado", new ParametrosConfig { parametroKey = "TesteChave" }.ListarFiltro().Rows[0]["parametroValue"]);

            Assert.True(new ParametrosConfig { parametroId = 902 }.Deletar());
            // After Deletar, IdJaInformado reports false for the same id, so it checks existence
            // by parametroId alone.
            Assert.False(new ParametrosConfig { parametroId = 902 }.IdJaInformado());

            // Assert.Throws needs the exact type, so the duplicate insert must surface as a plain
            // Exception, not a SqlException, while its message still carries the server's primary
            // key violation text.
            Exception dup = Assert.Throws<Exception>(() => new ParametrosConfig { parametroId = 901, parametroKey = "Outra", parametroValue = "c" }.Incluir());
            Assert.Contains("Violation of PRIMARY KEY constraint", dup.Message);
        }

        [Fact]
        public void With_a_wrong_password_ParametrosConfig_throws_and_GravarLog_keeps_the_reason()
        {
            string config = Path.GetTempFileName();
            // Copies the test host's configuration into a temporary file with the password
            // replaced, so only the second domain sees the failing login.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile).Replace("Password=senha-teste", "Password=errada"));
            // The new domain keeps the same ApplicationBase, so it loads the same assemblies. It
            // reads the altered file, so ConfigurationManager inside it yields the failing
            // connection string.
            AppDomain domain = AppDomain.CreateDomain("wrong-password", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // UseTheDatabase runs inside the other domain, and its results reach this test
                // only through the "listar" and "gravarLog" data slots.
                domain.DoCallBack(UseTheDatabase);
                // The first slot comes from the exception that Listar throws. The second comes
                // from the text that GravarLog leaves in retorno_erro, with no exception escaping
                // DoCallBack.
                Assert.StartsWith("Login failed for user 'integracao'.", (string)domain.GetData("listar"));
                Assert.StartsWith("Login failed for user 'integracao'.", (string)domain.GetData("gravarLog"));
            }
            finally
            {
                // Unload runs before the file is deleted, and it runs even when an assertion
                // fails, so neither the extra domain nor the temporary config outlives the test.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        /// <summary>
        /// Static, so the delegate handed to DoCallBack carries no reference to a test instance
        /// that would have to cross into the other domain.
        /// </summary>
        private static void UseTheDatabase()
        {
            try
            {
                new ParametrosConfig().Listar();
            }
            catch (Exception ex)
            {
                // If Listar does not throw, this slot stays null and the caller's StartsWith
                // assertion fails.
                AppDomain.CurrentDomain.SetData("listar", ex.Message);
            }
            // Empty Protocolo, Request and Response are enough here, because the login fails
            // before anything is written.
            LogOperacoes log = new LogOperacoes { TabelaLog = "dbo.ksLogOperacoes", CodPedidoPortal = "LOG-2", Action = "a", Protocolo = "", Request = "", Response = "" };
            log.GravarLog();
            AppDomain.CurrentDomain.SetData("gravarLog", log.retorno_erro);
        }

        [Fact]
        public void LogOperacoes_writes_a_row_with_its_six_values()
        {
            // A 5000-character response checks that GravarLog and the Response column keep long
            // values without truncation.
            string response = new string('r', 5000);
            LogOperacoes log = new LogOperacoes { TabelaLog = "dbo.ksLogOperacoes", CodPedidoPortal = "LOG-1", Action = "aceitarPedido", Protocolo = "55", Request = "<pedido/>", Response = response };
            log.GravarLog();
            // GravarLog reports failure only through retorno_erro, so an empty string here means
            // the insert succeeded.
            Assert.Equal("", log.retorno_erro);

            using (SqlConnection cnn = new SqlConnection(StandIns.ConnectionString))
            {
                cnn.Open();
                // Reads the row back with its own parameterized query, independently of
                // LogOperacoes.
                SqlCommand cmd = new SqlCommand("SELECT DataHora, Action, Protocolo, Request, Response FROM dbo.ksLogOperacoes WHERE CodPedidoPortal = @cod", cnn);
                cmd.Parameters.AddWithValue("@cod", "LOG-1");
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    Assert.True(r.Read());
                    // DataHora must hold the time of the write: not in the future, and at most one
                    // minute before now.
                    Assert.InRange(DateTime.Now - r.GetDateTime(0), TimeSpan.Zero, TimeSpan.FromMinutes(1));
                    Assert.Equal("aceitarPedido", r.GetString(1));
                    Assert.Equal("55", r.GetString(2));
                    Assert.Equal("<pedido/>", r.GetString(3));
                    Assert.Equal(response, r.GetString(4));
                    // A second row must not exist, so one GravarLog call inserts exactly one row.
                    Assert.False(r.Read());
                }
            }
        }
    }
}
