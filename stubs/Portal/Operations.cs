// Stand-in for the portal's server, which can't be had here: what each operation does, over the data of
// portal.xml kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Portal
{
    public class Operations
    {
        private class Order
        {
            public string Cod, Account, State = "PENDENTE", Chave;
        }

        private readonly XElement data;
        private readonly List<Order> orders;
        private readonly Dictionary<string, string> tokens = new Dictionary<string, string>();
        private readonly Dictionary<int, string> protocols = new Dictionary<int, string>();
        private int lastProtocol, lastNfReversa;

        public Operations(XElement data)
        {
            this.data = data;
            orders = data.Elements("conta").SelectMany(c => c.Elements("pedido").Select(p => new Order { Cod = (string)p.Attribute("cod_pedido"), Account = (string)c.Attribute("email") })).ToList();
        }

        /// <summary>
        /// The first element of that local name below the request, as text; nf_xml keeps its markup.
        /// </summary>
        private static string Field(XElement request, string name)
        {
            XElement e = request.Descendants().FirstOrDefault(d => d.Name.LocalName == name);
            if (e == null) return "";
            return e.HasElements ? string.Concat(e.Nodes()) : e.Value.Trim();
        }

        /// <summary>
        /// The reply of the operation, or null when the operation is unknown.
        /// </summary>
        public XElement Run(XElement request, XNamespace ns)
        {
            string op = request.Name.LocalName;
            object[] result;
            try
            {
                if (op == "logar") result = Logar(request);
                else
                {
                    string account;
                    if (!tokens.TryGetValue(Field(request, "token"), out account)) throw new Refused("Token invalido ou expirado.");
                    switch (op)
                    {
                        case "receberPedidos":
                            result = new object[] { new XElement("pedidos", orders.Where(o => o.Account == account && o.State == "PENDENTE").Select(o => new XElement("pedido", new XElement("cod_pedido", o.Cod)))) };
                            break;
                        case "aceitarPedido": result = Change(request, account, "PENDENTE", "ACEITO"); break;
                        case "recusarPedido":
                            if (!data.Elements("motivoRecusa").Any(m => (string)m.Attribute("id") == Field(request, "idMotivo"))) throw new Refused("Motivo de recusa '" + Field(request, "idMotivo") + "' inexistente.");
                            result = Change(request, account, "PENDENTE", "RECUSADO");
                            break;
                        case "motivosRecusaV2": result = new object[] { List("motivosRecusa", "motivoRecusa") }; break;
                        case "formasPagamentoV2": result = new object[] { List("formasPagamento", "formaPagamento") }; break;
                        case "faturarPedido":
                            if (Field(request, "nf_xml") == "") throw new Refused("nf_xml vazio.");
                            result = Change(request, account, "ACEITO", "FATURADO");
                            break;
                        case "entregarNfPedido": result = Entregar(request, account); break;
                        case "informarEstoque":
                            if (Field(request, "cnpj") == "" || !request.Descendants().Any(d => d.Name.LocalName == "itensEstoque" && d.HasElements)) throw new Refused("Informe o cnpj e ao menos um item de estoque.");
                            result = Protocol("ESTOQUE RECEBIDO");
                            break;
                        case "protocolo": result = Protocolo(request); break;
                        case "autorizacao": result = Autorizacao(request); break;
                        case "NFReversa":
                        case "NFReversaV2": result = NFReversa(request, op == "NFReversaV2"); break;
                        default: return null;
                    }
                }
                result = result.Concat(new object[] { new XElement("status", "OK"), new XElement("message", "") }).ToArray();
            }
            catch (Refused refused)
            {
                result = refused.Content.Concat(new object[] { new XElement("status", "ERRO"), new XElement("message", refused.Message) }).ToArray();
            }
            return new XElement(ns + (op + "Response"), new XElement(op + "Result", result));
        }

        private object[] Logar(XElement request)
        {
            XElement account = data.Elements("conta").FirstOrDefault(c => (string)c.Attribute("email") == Field(request, "email") && (string)c.Attribute("pwd") == Field(request, "pwd") && (string)c.Attribute("idProjeto") == Field(request, "idProjeto"));
            if (account == null) throw new Refused("Usuario, senha ou projeto invalidos.");
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = (string)account.Attribute("email");
            return new object[] { new XElement("token", token) };
        }

        /// <summary>
        /// Moves one of the account's orders from one state to the next and gives a protocol for it.
        /// </summary>
        private object[] Change(XElement request, string account, string from, string to)
        {
            Order order = orders.FirstOrDefault(o => o.Account == account && o.Cod == Field(request, "id_pedido"));
            if (order == null || order.State != from) throw new Refused("Pedido '" + Field(request, "id_pedido") + "' nao esta " + from + ".");
            if (to == "FATURADO")
            {
                XElement chave = XElement.Parse("<nf>" + Field(request, "nf_xml") + "</nf>").Descendants().FirstOrDefault(d => d.Name.LocalName == "chNFe");
                if (chave == null) throw new Refused("nf_xml sem chNFe.");
                order.Chave = chave.Value.Trim();
            }
            order.State = to;
            return Protocol(to);
        }

        private object[] Entregar(XElement request, string account)
        {
            Order order = orders.FirstOrDefault(o => o.Account == account && o.State == "FATURADO" && o.Chave == Field(request, "chave_nf"));
            if (order == null) throw new Refused("Nenhum pedido faturado com a chave '" + Field(request, "chave_nf") + "'.");
            if (Field(request, "data_recebimento") == "") throw new Refused("Informe data_recebimento.");
            order.State = "ENTREGUE";
            return Protocol("ENTREGUE");
        }

        private object[] Protocol(string status)
        {
            protocols[++lastProtocol] = status;
            return new object[] { new XElement("idProtocolo", lastProtocol) };
        }

        private object[] Protocolo(XElement request)
        {
            int id;
            string status;
            if (!int.TryParse(Field(request, "idProtocolo"), out id) || !protocols.TryGetValue(id, out status))
                throw new Refused("Protocolo nao encontrado.", new XElement("erros", new XElement("erro", "Protocolo " + Field(request, "idProtocolo") + " inexistente.")));
            return new object[] { new XElement("statusProtocolo", status) };
        }

        private XElement List(string list, string item)
        {
            return new XElement(list, data.Elements(item).Select(e => new XElement(item, new XElement("id", (string)e.Attribute("id")), new XElement("descricao", (string)e.Attribute("descricao")))));
        }

        private object[] Autorizacao(XElement request)
        {
            XElement a = data.Elements("autorizacao").FirstOrDefault(e => (string)e.Attribute("cpf_paciente") == Field(request, "cpf_paciente") && (string)e.Attribute("cnpj") == Field(request, "cnpj"));
            if (a == null)
                throw new Refused("Autorizacao nao encontrada.", new XElement("messages", new XElement("message", new XElement("codigo", "404"), new XElement("descricao", "Nenhuma autorizacao para o paciente e o cnpj informados."))));
            return new object[]
            {
                new XElement("id", (string)a.Attribute("id")),
                new XElement("protocolo", (string)a.Attribute("protocolo")),
                new XElement("valido_ate", (string)a.Attribute("valido_ate")),
                new XElement("produtos", a.Elements("produto").Select(p => new XElement("Struct", p.Attributes().Select(at => new XElement(at.Name.LocalName, at.Value)))))
            };
        }

        private object[] NFReversa(XElement request, bool v2)
        {
            if (!data.Elements("autorizacao").Any(a => (string)a.Attribute("protocolo") == Field(request, "protocolo"))) throw new Refused("Protocolo de autorizacao '" + Field(request, "protocolo") + "' inexistente.");
            if (Field(request, "nf_xml") == "") throw new Refused("nf_xml vazio.");
            if (v2 && (Field(request, "crm") == "" || Field(request, "uf") == "")) throw new Refused("Informe crm e uf.");
            return new object[] { new XElement("id", ++lastNfReversa) };
        }

        /// <summary>
        /// A request the portal turns down: status ERRO, the reason in message, and any content of its own.
        /// </summary>
        private class Refused : Exception
        {
            public readonly object[] Content;
            public Refused(string message, params object[] content) : base(message) { Content = content; }
        }
    }
}
