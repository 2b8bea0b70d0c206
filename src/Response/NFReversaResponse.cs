/*
 * Outer NFReversaResponse element, capitalised unlike most roots here, holding one NFReversaResult
 * child.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Response
{
    [XmlRoot(ElementName = "NFReversaResponse")]
    public class NFReversaResponse
    {
        [XmlElement(ElementName = "NFReversaResult")]
        public IntegracaoSolviVel.Result.NFReversaResult NFReversaResult { get; set; }
    }

}
