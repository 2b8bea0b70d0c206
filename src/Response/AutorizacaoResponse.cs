/*
 * Outer autorizacaoResponse element with one autorizacaoResult child, mapped to
 * Result.AutorizacaoResult.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Response
{
    [XmlRoot(ElementName = "autorizacaoResponse")]
    public class AutorizacaoResponse
    {
        [XmlElement(ElementName = "autorizacaoResult")]
        public Result.AutorizacaoResult AutorizacaoResult { get; set; }
    }

}
