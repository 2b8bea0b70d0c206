/*
 * Stores the portal URL and the environment flag, then logs in, fetches the pending orders and
 * accepts the first one. It stops early when the login fails or no order is pending.
 */
using System;
using System.Configuration;
using IntegracaoSolviVel;
using IntegracaoSolviVel.Data;

namespace Example
{
    /// <summary>
    /// Points the library at the portal, logs in, receives the pending orders and accepts the first one.
    /// </summary>
    public static class Program
    {
        private static void Parametro(int id, string key, string value)
        {
            ParametrosConfig p = new ParametrosConfig { parametroId = id, parametroKey = key, parametroValue = value };
            if (p.IdJaInformado()) p.Alterar();
            else p.Incluir();
        }

        public static void Main()
        {
            Parametro(1, "UrlSolviVel", ConfigurationManager.AppSettings["UrlSolviVel"]);
            Parametro(2, "AmbienteProdSolviVel", "false");
            IntegraPedidos integra = new IntegraPedidos { TabelaLog = "dbo.ksLogOperacoes" };

            LogarResult login = integra.Logar(new logarRequest { email = "exemplo@distribuidor.local", pwd = "senha-exemplo", idProjeto = "1" });
            Console.WriteLine("Logar: " + login.status + " token " + login.token + " " + login.message + integra.RetornoErro);
            // Only the exact status "OK" goes on; any other value, an error reply included, ends
            // the run before the token is used.
            if (login.status != "OK") return;

            ReceberPedidosResult pedidos = integra.ReceberPedidos(new ReceberPedidosRequest { token = login.token });
            // ConvertAll reduces each Pedido to its Cod_pedido, so the line lists only the codes,
            // e.g. "ReceberPedidos: OK pedidos 10, 11".
            Console.WriteLine("ReceberPedidos: " + pedidos.status + " pedidos " + string.Join(", ", pedidos.pedidos.pedido.ConvertAll(p => p.Cod_pedido)));
            if (pedidos.pedidos.pedido.Count == 0) return;

            // Reuses the login token in a second request; Previsao_entrega is three days after
            // today in yyyy-MM-dd form, and Nro_pedido_distribuidor is a fixed example value.
            AceitarPedidoResult aceite = integra.AceitarPedido(new AceitePedidoRequest { Token = login.token, Id_pedido = pedidos.pedidos.pedido[0].Cod_pedido, Nro_pedido_distribuidor = "D-1", Previsao_entrega = DateTime.Today.AddDays(3).ToString("yyyy-MM-dd") });
            Console.WriteLine("AceitarPedido " + pedidos.pedidos.pedido[0].Cod_pedido + ": " + aceite.Status + " idProtocolo " + aceite.IdProtocolo + " " + aceite.Message);
        }
    }
}
