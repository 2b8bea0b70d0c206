/*
 * Writes one log row per call. The caller fills the public fields, then GravarLog opens a
 * DataBaseAccess connection, inserts those fields with the current local time into the table named
 * by TabelaLog, and closes the connection. Failures are not thrown: their message is left in
 * retorno_erro, which is empty after a successful write.
 */
using DataBaseAccessLib;
using System;
using System.Data.SqlClient;

namespace IntegracaoSolviVel.Data
{
    public class LogOperacoes
    {
        public string TabelaLog;

        public string retorno_erro;
        public string CodPedidoPortal;
        public string Action;
        public string Protocolo;
        public string Request;
        public string Response;
        public void GravarLog()
        {
            // Cleared first so that a message from an earlier failed call on the same instance
            // does not survive a later success.
            retorno_erro = "";
            DataBaseAccess dba = new DataBaseAccess();
            try
            {
                if (!dba.open())
                {
                    retorno_erro = dba.LastMessage;
                    // The return still runs the finally block, so close is called even when open
                    // failed.
                    return;
                }

                SqlConnection cnn = dba.Connection;
                string sql = "INSERT INTO " + TabelaLog + " (DataHora,CodPedidoPortal,Action,Protocolo,Request,Response) VALUES (@DataHora,@CodPedidoPortal,@Action,@Protocolo,@Request,@Response)";

                SqlCommand cmd = new SqlCommand(sql, cnn);
                cmd.Parameters.AddWithValue("@DataHora", DateTime.Now);
                cmd.Parameters.AddWithValue("@CodPedidoPortal", CodPedidoPortal);
                cmd.Parameters.AddWithValue("@Action", Action);
                cmd.Parameters.AddWithValue("@Protocolo", Protocolo);
                cmd.Parameters.AddWithValue("@Request", Request);
                cmd.Parameters.AddWithValue("@Response", Response);
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                retorno_erro = ex.Message;
                return;
            }
            finally
            {
                dba.close();
            }
        }        
    }
}
