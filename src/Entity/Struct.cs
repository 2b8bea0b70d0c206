/*
 * Maps one Struct entry of produtos. Clinica, produto, ean, quantidade and desconto are all
 * strings, so no value is parsed into a number during deserialization, and any conversion is left
 * to the caller.
 */
using System.Xml.Serialization;


namespace IntegracaoSolviVel.Entity
{
    [System.Serializable()]
    [XmlRoot(ElementName = "Struct")]
    public class Struct
    {

        [XmlElement(ElementName = "clinica")]
        public string Clinica { get; set; }

        [XmlElement(ElementName = "produto")]
        public string Produto { get; set; }

        [XmlElement(ElementName = "ean")]
        public string Ean { get; set; }

        [XmlElement(ElementName = "quantidade")]
        public string Quantidade { get; set; }

        [XmlElement(ElementName = "desconto")]
        public string Desconto { get; set; }

    }

}
