using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// SOAP Body of the formasPagamentoV2 call; its one element is the operation.
    /// </summary>
    public class ResponseBodyFormasPagamento<T>
    {
        [XmlElement(ElementName = "formasPagamentoV2", Namespace = "")]
        public T formasPagamentoV2 { get; set; }
    }
}
