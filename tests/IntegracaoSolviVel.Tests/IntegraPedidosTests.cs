/*
 * Drives each IntegraPedidos operation against the portal and database processes that the StandIns
 * collection fixture runs, and checks the status, protocol and payload that each result carries.
 * Most tests first obtain a token with Logar. Several tests chain calls on one order so that the
 * later call finds the order in the state the earlier one left, for example accept, then invoice,
 * then confirm delivery. Log rows are counted with StandIns.LogRows by order code and action name,
 * which shows which operations write to TabelaLog and under which code. Each test uses its own
 * order code, since all of them share one database and portal.
 */
using System;
using System.IO;
using System.Linq;
using IntegracaoSolviVel.Data;
using IntegracaoSolviVel.Entity;
using IntegracaoSolviVel.Request;
using Xunit;

namespace IntegracaoSolviVel.Tests
{
    [Collection("stand-ins")]
    public class IntegraPedidosTests
    {
        /// <summary>
        /// The same access key is sent on its own in EntregarNfPedido, so the key inside this
        /// document and that literal must stay equal.
        /// </summary>
        private const string NotaFiscal = "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe><chNFe>35260011222333000181550010000000011000000017</chNFe></infNFe></NFe>";
        /// <summary>
        /// xUnit builds a new instance for each test, so a change one test makes to TabelaLog or
        /// CodPedidoPortal on this field does not carry into other tests.
        /// </summary>
        private readonly IntegraPedidos integra = new IntegraPedidos { TabelaLog = "dbo.ksLogOperacoes" };

        /// <summary>
        /// Builds the email and password from the account name by one pattern, so Token("receber")
        /// logs in as a different account than the default. A failed login stops the calling test
        /// here.
        /// </summary>
        private string Token(string conta = "pedidos")
        {
            LogarResult login = integra.Logar(new logarRequest { email = conta + "@distribuidor.local", pwd = "senha-" + conta, idProjeto = "1" });
            Assert.Equal("OK", login.status);
            return login.token;
        }

        private AceitarPedidoResult Aceitar(string token, string pedido)
        {
            // The distributor order number is derived from the order id: pedido 2001 gives D-2001.
            return integra.AceitarPedido(new AceitePedidoRequest { Token = token, Id_pedido = pedido, Nro_pedido_distribuidor = "D-" + pedido, Previsao_entrega = "2026-12-20" });
        }

        private FaturarPedidoResult Faturar(string token, string pedido)
        {
            // The whole invoice document travels as the nf_xml string.
            return integra.FaturarPedido(new FaturarPedidoRequest { token = token, id_pedido = pedido, nf_xml = NotaFiscal });
        }

        [Fact]
        public void Logar_gives_a_token_and_a_wrong_password_comes_back_as_ERRO()
        {
            Assert.False(string.IsNullOrEmpty(Token()));

            // A wrong password must not throw. Logar returns status ERRO, a null token and a
            // message containing the word senha.
            LogarResult refused = integra.Logar(new logarRequest { email = "pedidos@distribuidor.local", pwd = "errada", idProjeto = "1" });

            Assert.Equal("ERRO", refused.status);
            Assert.Null(refused.token);
            Assert.Contains("senha", refused.message);

            // A password with non-ASCII characters must reach the portal unchanged for this login
            // to succeed.
            Assert.Equal("OK", integra.Logar(new logarRequest { email = "acentos@distribuidor.local", pwd = "senha-ação", idProjeto = "1" }).status);
        }

        [Fact]
        public void ReceberPedidos_returns_the_pending_orders_and_logs_a_row_for_each()
        {
            // The receber account's pending list must be exactly 1001 and 1002 in that order, with
            // no orders that other tests accept through the default account.
            ReceberPedidosResult result = integra.ReceberPedidos(new ReceberPedidosRequest { token = Token("receber") });

            Assert.Equal("OK", result.status);
            Assert.Equal(new[] { "1001", "1002" }, result.pedidos.pedido.Select(p => p.Cod_pedido));
            // ReceberPedidos writes one log row per received order, each under that order's own
            // code.
            Assert.Equal(1, StandIns.LogRows("1001", "receberPedidos"));
            Assert.Equal(1, StandIns.LogRows("1002", "receberPedidos"));
        }

        [Fact]
        public void AceitarPedido_gives_a_protocol_logs_it_and_the_order_is_no_longer_pending()
        {
            string token = Token();

            AceitarPedidoResult result = Aceitar(token, "2001");

            Assert.Equal("OK", result.Status);
            // IdProtocolo is a string. The Protocolo test later parses it as an int.
            Assert.False(string.IsNullOrEmpty(result.IdProtocolo));
            Assert.Equal(1, StandIns.LogRows("2001", "aceitarPedido"));
            // Asking again with the same token must no longer list 2001, because accepting takes
            // it out of the pending list.
            Assert.DoesNotContain("2001", integra.ReceberPedidos(new ReceberPedidosRequest { token = token }).pedidos.pedido.Select(p => p.Cod_pedido));
        }

        [Fact]
        public void Without_TabelaLog_nothing_is_logged()
        {
            // An empty TabelaLog turns logging off. The operation still returns OK, and no row
            // appears for 2006.
            integra.TabelaLog = "";

            Assert.Equal("OK", Aceitar(Token(), "2006").Status);

            Assert.Equal(0, StandIns.LogRows("2006", "aceitarPedido"));
        }

        [Fact]
        public void MotivosRecusa_lists_the_reasons_with_their_ids()
        {
            MotivosRecusaV2Result result = integra.MotivosRecusa(new MotivosRecusaRequest { token = Token() });

            Assert.Equal("OK", result.Status);
            // Each reason is compared as id:description, in the order the portal returns them.
            Assert.Equal(new[] { "1:Produto sem estoque", "2:Cliente com restricao de credito" }, result.MotivosRecusa.motivoRecusa.Select(m => m.Id + ":" + m.Descricao));
        }

        [Fact]
        public void RecusarPedido_with_a_listed_reason_gives_a_protocol_and_logs_it()
        {
            string token = Token();
            // The reason id is taken from the portal's own list rather than written into the test,
            // so the refusal uses an id the portal knows.
            string motivo = integra.MotivosRecusa(new MotivosRecusaRequest { token = token }).MotivosRecusa.motivoRecusa[0].Id;

            RecusarPedidoResult result = integra.RecusarPedido(new RecusarPedidoRequest { token = token, id_pedido = "2002", nro_pedido_distribuidor = "D-2002", idMotivo = motivo });

            Assert.Equal("OK", result.Status);
            Assert.False(string.IsNullOrEmpty(result.IdProtocolo));
            Assert.Equal(1, StandIns.LogRows("2002", "recusarPedido"));
        }

        [Fact]
        public void FormasPagamento_lists_the_methods()
        {
            FormasPagamentoV2Result result = integra.FormasPagamento(new FormasPagamentoRequest { token = Token() });

            Assert.Equal("OK", result.Status);
            Assert.Equal(new[] { "Boleto", "Cartao de credito" }, result.formasPagamento.formaPagamento.Select(f => f.Descricao));
        }

        [Fact]
        public void FaturarPedido_sends_the_invoice_as_markup_gives_a_protocol_and_logs_it()
        {
            string token = Token();
            // Order 2003 is accepted first so that invoicing finds it accepted. The accept result
            // is not checked here.
            Aceitar(token, "2003");

            FaturarPedidoResult result = Faturar(token, "2003");

            Assert.Equal("OK", result.Status);
            Assert.False(string.IsNullOrEmpty(result.IdProtocolo));
            Assert.Equal(1, StandIns.LogRows("2003", "faturarPedido"));
        }

        [Fact]
        public void EntregarNfPedido_confirms_the_invoice_and_logs_it_under_CodPedidoPortal()
        {
            string token = Token();
            // Order 2004 is accepted and invoiced before its delivery is confirmed by invoice key.
            Aceitar(token, "2004");
            Faturar(token, "2004");
            // The delivery request carries only the invoice key and no order id, so the log row's
            // code comes from CodPedidoPortal set on the client beforehand.
            integra.CodPedidoPortal = "2004";

            EntregarNfPedidoResult result = integra.EntregarNfPedido(new EntregarNfPedidoRequest { token = token, chave_nf = "35260011222333000181550010000000011000000017", data_recebimento = "2026-12-13" });

            Assert.Equal("OK", result.Status);
            Assert.False(string.IsNullOrEmpty(result.IdProtocolo));
            Assert.Equal(1, StandIns.LogRows("2004", "entregarNfPedido"));
        }

        [Fact]
        public void InformarEstoque_gives_a_protocol()
        {
            // Sends one stock item, and all of its values, including Quantidade, travel as
            // strings.
            InformarEstoqueResult result = integra.InformarEstoque(new InformarEstoqueRequest
            {
                Token = Token(),
                Cnpj = "11222333000181",
                ItensEstoque = new ItensEstoque { Struct = new[] { new Struct { Produto = "Medicamento A", Ean = "7891234567895", Quantidade = "10" } }.ToList() }
            });

            Assert.Equal("OK", result.Status);
            Assert.False(string.IsNullOrEmpty(result.IdProtocolo));
        }

        [Fact]
        public void Protocolo_tells_the_status_of_an_operation_and_logs_it_under_CodPedidoPortal()
        {
            string token = Token();
            // The protocol returned by accepting 2005 is the one queried, so its status must read
            // ACEITO.
            string protocolo = Aceitar(token, "2005").IdProtocolo;
            integra.CodPedidoPortal = "2005";

            // The request takes idProtocolo as an int, so the string protocol must parse as an
            // integer.
            ProtocoloResult result = integra.Protocolo(new protocoloRequest { token = token, idProtocolo = int.Parse(protocolo) });

            Assert.Equal("OK", result.Status);
            Assert.Equal("ACEITO", result.StatusProtocolo);
            Assert.Equal(1, StandIns.LogRows("2005", "protocolo"));
        }

        [Fact]
        public void Autorizacao_returns_the_authorization_and_its_products()
        {
            Result.AutorizacaoResult result = integra.Autorizacao(new AutorizacaoRequest { Token = Token(), Cpf_comprador = "98765432100", Cpf_paciente = "12345678909", Cnpj = "11222333000181" });

            Assert.Equal("OK", result.Status);
            Assert.Equal("AUT-1", result.Id);
            Assert.Equal("PRT-1", result.Protocolo);
            Assert.Equal("2027-12-31", result.Valido_ate);
            // Products are compared as ean:quantity pairs, in the order the portal returns them.
            Assert.Equal(new[] { "7891234567895:2", "7899876543210:1" }, result.Produtos.Struct.Select(p => p.Ean + ":" + p.Quantidade));
        }

        [Fact]
        public void NFReversa_records_the_return_invoice()
        {
            // NFReversa nests its fields in NfReversaResult inside the request, and it returns an
            // Id rather than an IdProtocolo.
            Result.NFReversaResult result = integra.NFReversa(new NFReversaRequest { NfReversaResult = new NfReversa { Token = Token(), Nf_xml = NotaFiscal, Protocolo = "PRT-1" } });

            Assert.Equal("OK", result.Status);
            Assert.False(string.IsNullOrEmpty(result.Id));
        }

        [Fact]
        public void NFReversaV2_records_the_return_invoice_and_traces_the_exchange()
        {
            NfReversaV2Result result = integra.NFReversaV2(new NFReversaV2Request { nfReversaRequest = new NfReversaV2 { Token = Token(), Nf_xml = NotaFiscal, Protocolo = "PRT-1", Crm = "123456", Uf = "SP" } });

            Assert.Equal("OK", result.Status);
            Assert.False(string.IsNullOrEmpty(result.Id));
            // TRACK is a path format filled with today's date as dd-MM-yyyy. The file must hold
            // the sent XML with crm as an element, and the returned XML whose id matches the
            // result.
            string trace = File.ReadAllText(string.Format(IntegraPedidos.TRACK, DateTime.Now.ToString("dd-MM-yyyy")));
            Assert.Contains("XML ENVIO ", trace);
            Assert.Contains("<crm>123456</crm>", trace);
            Assert.Contains("XML Retorno  ", trace);
            Assert.Contains("<id>" + result.Id + "</id>", trace);
        }

        [Fact]
        public void Portal_refusals_come_back_as_ERRO()
        {
            // A token the portal never issued comes back as ERRO with a message mentioning Token,
            // not as an exception.
            MotivosRecusaV2Result foreign = integra.MotivosRecusa(new MotivosRecusaRequest { token = "nunca-dado" });
            Assert.Equal("ERRO", foreign.Status);
            Assert.Contains("Token", foreign.Message);

            // An unknown protocol gives ERRO with exactly one error entry, and that entry names
            // the number.
            ProtocoloResult unknown = integra.Protocolo(new protocoloRequest { token = Token(), idProtocolo = 999999 });
            Assert.Equal("ERRO", unknown.Status);
            Assert.Contains("999999", unknown.Erros.Erro.Single());

            // With no authorization for this patient, the portal's code "404" arrives as a string
            // in Messages.Message.Codigo.
            Result.AutorizacaoResult none = integra.Autorizacao(new AutorizacaoRequest { Token = Token(), Cpf_paciente = "00000000000", Cnpj = "11222333000181" });
            Assert.Equal("ERRO", none.Status);
            Assert.Equal("404", none.Messages.Message.Codigo);
        }

        [Fact]
        public void Without_UrlSolviVel_in_the_table_operations_throw_and_Logar_returns_ERRO()
        {
            // Removes the URL row that the StandIns fixture inserted with id 1. The finally block
            // restores it with the same key and value so later tests still reach the portal.
            new ParametrosConfig { parametroId = 1 }.Deletar();
            try
            {
                // Operations other than Logar let the missing-URL failure escape as an exception
                // of some type, so the test uses ThrowsAny.
                Assert.ThrowsAny<Exception>(() => integra.MotivosRecusa(new MotivosRecusaRequest { token = "t" }));
                // Logar catches the same failure, returns ERRO, and keeps the reason in the
                // client's RetornoErro.
                LogarResult login = integra.Logar(new logarRequest { email = "pedidos@distribuidor.local", pwd = "senha-pedidos", idProjeto = "1" });
                Assert.Equal("ERRO", login.status);
                Assert.NotEqual("", integra.RetornoErro);
            }
            finally
            {
                new ParametrosConfig { parametroId = 1, parametroKey = "UrlSolviVel", parametroValue = StandIns.PortalUrl }.Incluir();
            }
        }
    }
}
