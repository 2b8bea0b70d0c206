/*
 * Maps logarResult to lower-case token, status and message properties whose names match the XML
 * elements; the token is kept exactly as received.
 */
using System.Xml.Serialization;
using System;

namespace IntegracaoSolviVel
{
    [Serializable]
    [XmlRoot(ElementName = "logarResult")]
    public class LogarResult
    {
        [XmlElement(ElementName = "token")]
        public string token { get; set; }
        [XmlElement(ElementName = "status")]
        public string status { get; set; }
        [XmlElement(ElementName = "message")]
        public string message { get; set; }
    }


}
