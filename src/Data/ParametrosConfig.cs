/*
 * Reads and writes key/value rows of the ksParametroConfig table, using the object itself as the
 * row, so set parametroId, parametroKey or parametroValue before calling a method. Each method
 * opens its own DataBaseAccess connection, gets SQL either from the SQLAutomator made in the
 * constructor or by building it by hand, runs it and closes the connection in a finally block.
 * Failures surface as exceptions, including a connection that will not open, which carries
 * DataBaseAccess.LastMessage.
 */
using DataBaseAccessLib;
using System;
using System.Data;

namespace IntegracaoSolviVel.Data
{
    [Serializable]
    public class ParametrosConfig
    {
        /// <summary>
        /// Id and Descricao are read-only aliases for parametroKey and parametroValue, and stay
        /// null until those are set.
        /// </summary>
        public string Id
        {
            get
            {
                return this.parametroKey;
            }
        }
        public string Descricao
        {
            get
            {
                return this.parametroValue;
            }
        }

        public int parametroId { get; set; }
        public string parametroKey { get; set; }
        public string parametroValue { get; set; }

        private void CreateSA()
        {
            sa = new SQLAutomator(this, "ksParametroConfig", "parametroId", null, "Id,Descricao");
        }
        public SQLAutomator sa = null;
        /// <summary>
        /// Creates sa up front so it is set before any CRUD method uses it; SQLAutomator receives
        /// this instance, the table name ksParametroConfig and the name parametroId.
        /// </summary>
        public ParametrosConfig()
        {
            CreateSA();
        }

        public DataTable Listar()
        {
            DataBaseAccess dba = new DataBaseAccess();
            try
            {
                if (!dba.open()) throw new Exception(dba.LastMessage);
                string sql = sa.getSelectAllSQL("parametroId");
                DataTable dt = dba.getDataTable(sql, this);
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dba.close();
            }
        }
        public DataTable ListarFiltro()
        {
            DataBaseAccess dba = new DataBaseAccess();
            try
            {
                if (!dba.open()) throw new Exception(dba.LastMessage);
                // With parametroKey null or empty, no filter is added and every row comes back.
                // Otherwise single quotes are doubled before the key goes into a LIKE pattern, so
                // the key a'b becomes LIKE '%a''b%' and matches every key that contains a'b.
                string sql = string.Format(@"SELECT kpc.parametroId, kpc.parametroKey, kpc.parametroValue FROM dbo.ksParametroConfig kpc WITH(NOLOCK) WHERE 1=1  {0} ", string.IsNullOrEmpty(this.parametroKey) ? string.Empty : "and parametroKey LIKE '%" + this.parametroKey.Replace("'", "''") + "%'  ");
                DataTable dt = dba.getDataTable(sql, this);
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dba.close();
            }
        }

        public bool Incluir()
        {
            DataBaseAccess dba = new DataBaseAccess();

            try
            {
                if (!dba.open()) throw new Exception(dba.LastMessage);
                string sql = sa.getInsertSQL();
                // A false result from executeNonQuery is turned into an exception, so Incluir,
                // Deletar and Alterar either return true or throw; they never return false.
                if (!dba.executeNonQuery(sql, this)) throw new Exception(dba.LastMessage);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dba.close();
            }
        }
        public bool Deletar()
        {
            DataBaseAccess dba = new DataBaseAccess();

            try
            {
                if (!dba.open()) throw new Exception(dba.LastMessage);
                string sql = sa.getDeleteSQL();

                if (!dba.executeNonQuery(sql, this)) throw new Exception(dba.LastMessage);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dba.close();
            }
        }

        public bool Alterar()
        {
            DataBaseAccess dba = new DataBaseAccess();

            try
            {
                if (!dba.open()) throw new Exception(dba.LastMessage);
                string sql = sa.getUpdateSQL();
                if (!dba.executeNonQuery(sql, this)) throw new Exception(dba.LastMessage);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dba.close();
            }
        }

        public bool IdJaInformado()
        {
            DataBaseAccess dba = new DataBaseAccess();
            try
            {
                if (!dba.open()) throw new Exception(dba.LastMessage);
                // parametroId is placed inside quotes, so id 5 gives WHERE parametroId = '5'.
                // Under NOLOCK, rows from uncommitted transactions can also be read, and any row
                // at all makes the method return true.
                string sql = string.Format(@"SELECT kpc.parametroId, kpc.parametroKey, kpc.parametroValue FROM dbo.ksParametroConfig kpc WITH(NOLOCK) WHERE parametroId = '{0}'", this.parametroId);
                DataTable dt = dba.getDataTable(sql, this);
                if (dt.Rows.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dba.close();
            }
        }
    }
}
