/*
 * Checks Util's two SOAP helpers without any server: ReturnXMLSoap turns an envelope object into
 * envelope XML, and Deserializar turns a portal reply back into result objects. The first test
 * parses the output with LINQ to XML and walks its namespaces and elements, which proves that the
 * invoice markup arrives as child elements. The second feeds replies with prefixes, xsi type and
 * nil attributes and extra namespace declarations, and checks that the values still reach the
 * typed properties.
 */
using System.Xml.Linq;
using Xunit;

namespace IntegracaoSolviVel.Tests
{
    public class SoapTests
    {
        [Fact]
        public void ReturnXMLSoap_writes_the_operation_in_a_bound_envelope_with_live_markup()
        {
            var envelope = new EnvelopeFaturarPedido(false)
            {
                body = new ResponseBodyFaturarPedido<faturarPedido>
                {
                    faturarPedido = new faturarPedido { faturarPedidoRequest = new FaturarPedidoRequest { token = "T1", id_pedido = "77", nf_xml = "<NFe><chNFe>123</chNFe></NFe>" } }
                }
            };

            // The output must carry nf_xml as child markup. The chNFe lookup below would fail if
            // the string were written as escaped text.
            string xml = Util.ReturnXMLSoap(envelope, true);

            XElement root = XElement.Parse(xml);
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            Assert.Equal(soap + "Envelope", root.Name);
            // The root must use the soapenv prefix and declare the dis prefix that the body refers
            // to.
            Assert.Equal("soapenv", root.GetPrefixOfNamespace(soap));
            Assert.Equal("http://middleware.sin-dev.com.br/api/server/distribuidor", root.GetNamespaceOfPrefix("dis").NamespaceName);
            // Operation and request elements are looked up with no namespace, so they must be
            // written unqualified even though dis is declared.
            XElement request = root.Element(soap + "Body").Element("faturarPedido").Element("faturarPedidoRequest");
            Assert.Equal("T1", request.Element("token").Value);
            Assert.Equal("77", request.Element("id_pedido").Value);
            Assert.Equal("123", request.Element("nf_xml").Element("NFe").Element("chNFe").Value);
        }

        [Fact]
        public void Deserializar_reaches_the_result_through_prefixes_and_namespace_declarations()
        {
            string reply = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<SOAP-ENV:Envelope xmlns:SOAP-ENV=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:ns1=""http://middleware.sin-dev.com.br/api/server/distribuidor"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <SOAP-ENV:Body>
    <ns1:receberPedidosResponse>
      <receberPedidosResult>
        <pedidos><pedido><cod_pedido xsi:type=""xsd:string"">10</cod_pedido></pedido><pedido><cod_pedido>11</cod_pedido></pedido></pedidos>
        <status>OK</status>
        <message xsi:nil=""true""/>
      </receberPedidosResult>
    </ns1:receberPedidosResponse>
  </SOAP-ENV:Body>
</SOAP-ENV:Envelope>";

            // The reply mixes prefixes: SOAP-ENV for the envelope, ns1 for the operation, and
            // unprefixed result elements.
            var envelope = (Envelope)Util.Deserializar(reply, typeof(Envelope));

            ReceberPedidosResult result = envelope.Body.ReceberPedidosResponse.receberPedidosResult;
            Assert.Equal("OK", result.status);
            // The xsi:type on the first cod_pedido and the nil message must not stop
            // deserialization, and both pedido entries are read in order.
            Assert.Equal(new[] { "10", "11" }, result.pedidos.pedido.ConvertAll(p => p.Cod_pedido));

            // A bare response element in a different namespace still deserializes, and its single
            // motivoRecusa maps to one object rather than a list.
            var motivos = (MotivosRecusaResponse)Util.Deserializar("<ns1:motivosRecusaResponse xmlns:ns1=\"urn:d\"><motivosRecusaResult><motivoRecusa><id>1</id></motivoRecusa><status>OK</status></motivosRecusaResult></ns1:motivosRecusaResponse>", typeof(MotivosRecusaResponse));
            Assert.Equal("1", motivos.MotivosRecusaResult.MotivoRecusa.Id);
        }
    }
}
