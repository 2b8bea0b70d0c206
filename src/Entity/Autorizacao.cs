/*
 * Root autorizacao element in a fixed XML namespace, wrapping one autorizacaoRequest child for
 * XmlSerializer.
 */
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Entity
{
    [XmlRoot(ElementName = "autorizacao", Namespace = "http://middleware.example/api/server/distribuidor")]
    public class Autorizacao
    {      
        [XmlElement(ElementName = "autorizacaoRequest")]        
        public IntegracaoSolviVel.AutorizacaoRequest AutorizacaoRequest { get; set; }
    }

}
