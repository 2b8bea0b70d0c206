/*
 * Maps the Body element of a deserialised reply, with one property per operation's response
 * element, so a single Envelope type can read the reply of any operation listed here.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Reply body: each operation's reply is read from its own property; the others stay null.
    /// </summary>
    [XmlRoot(ElementName = "Body")]
    public class Body
    {
        /// <summary>
        /// Names must match the reply's element names exactly, case included; XmlSerializer skips
        /// an element with no matching property instead of failing.
        /// </summary>
        [XmlElement(ElementName = "aceitarPedidoResponse")]
        public AceitarPedidoResponse AceitarPedidoResponse { get; set; }
        [XmlElement(ElementName = "autorizacaoResponse")]
        public Response.AutorizacaoResponse AutorizacaoResponse { get; set; }
        [XmlElement(ElementName = "entregarNfPedidoResponse")]
        public EntregarNfPedidoResponse EntregarNfPedidoResponse { get; set; }
        [XmlElement(ElementName = "faturarPedidoResponse")]
        public FaturarPedidoResponse FaturarPedidoResponse { get; set; }
        /// <summary>
        /// Only ElementName drives the match, so the lowercase property names of the two V2 replies
        /// have no effect on the XML.
        /// </summary>
        [XmlElement(ElementName = "formasPagamentoV2Response")]
        public FormasPagamentoV2Response formasPagamentoV2Response { get; set; }
        [XmlElement(ElementName = "motivosRecusaV2Response")]
        public MotivosRecusaV2Response motivosRecusaV2Response { get; set; }
        [XmlElement(ElementName = "informarEstoqueResponse")]
        public InformarEstoqueResponse InformarEstoqueResponse { get; set; }
        [XmlElement(ElementName = "logarResponse")]
        public LogarResponse LogarResponse { get; set; }
        [XmlElement(ElementName = "protocoloResponse")]
        public ProtocoloResponse ProtocoloResponse { get; set; }
        [XmlElement(ElementName = "receberPedidosResponse")]
        public ReceberPedidosResponse ReceberPedidosResponse { get; set; }
        [XmlElement(ElementName = "recusarPedidoResponse")]
        public RecusarPedidoResponse RecusarPedidoResponse { get; set; }
        /// <summary>
        /// The autorizacao reply and both NFReversa replies use classes from the Response
        /// namespace, with separate types for V1 and V2.
        /// </summary>
        [XmlElement(ElementName = "NFReversaResponse")]
        public Response.NFReversaResponse NFReversaResponse { get; set; }
        [XmlElement(ElementName = "NFReversaV2Response")]
        public Response.NFReversaV2Response NFReversaV2Response { get; set; }
    }
}
