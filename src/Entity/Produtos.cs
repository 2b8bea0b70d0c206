/*
 * Maps produtos to a list that holds one Struct for each repeated Struct child element, in
 * document order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IntegracaoSolviVel.Entity
{
    [System.Serializable()]
    [XmlRoot(ElementName = "produtos")]
    public class Produtos
    {
        [XmlElement(ElementName = "Struct")]
        public List<Struct> Struct { get; set; }
    }

}
