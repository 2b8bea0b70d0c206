// Stand-in for the in-house DataBaseAccessLib's DataBaseAccess, which can't be had here: only the members
// that IntegracaoSolviVel calls, over System.Data.SqlClient.
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace DataBaseAccessLib
{
    /// <summary>
    /// One connection to the database named by the connection string "DataBaseAccess" of the calling
    /// program's App.config.
    /// </summary>
    public class DataBaseAccess
    {
        public string LastMessage { get; private set; } = "";
        public SqlConnection Connection { get; private set; }

        /// <summary>
        /// Opens the connection. False, with the reason in LastMessage, when it can't.
        /// </summary>
        public bool open()
        {
            try
            {
                ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings["DataBaseAccess"];
                if (cs == null) throw new Exception("Connection string DataBaseAccess missing from the App.config");
                Connection = new SqlConnection(cs.ConnectionString);
                Connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                LastMessage = ex.Message;
                Connection = null;
                return false;
            }
        }

        public void close()
        {
            if (Connection != null) Connection.Close();
            Connection = null;
        }

        public DataTable getDataTable(string sql, object obj)
        {
            DataTable dt = new DataTable();
            using (SqlDataAdapter da = new SqlDataAdapter(Command(sql, obj)))
                da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Runs a statement. False, with the server's message in LastMessage, when it fails.
        /// </summary>
        public bool executeNonQuery(string sql, object obj)
        {
            try
            {
                Command(sql, obj).ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                LastMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Each @name of the SQL takes the value of obj's public property of that name (null as DBNull).
        /// </summary>
        private SqlCommand Command(string sql, object obj)
        {
            SqlCommand cmd = new SqlCommand(sql, Connection);
            foreach (string name in Regex.Matches(sql, @"@(\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct())
            {
                var prop = obj == null ? null : obj.GetType().GetProperty(name);
                if (prop != null)
                    cmd.Parameters.AddWithValue("@" + name, prop.GetValue(obj, null) ?? DBNull.Value);
            }
            return cmd;
        }
    }
}
