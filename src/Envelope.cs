using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Reply envelope of every operation, read after Util.Deserializar has stripped the namespaces.
    /// </summary>
    [XmlRoot(ElementName = "Envelope")]
    public class Envelope
    {
        [XmlElement(ElementName = "Body")]
        public Body Body { get; set; }
    }
}
