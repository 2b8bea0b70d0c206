/*
 * Outer logarResponse element with one logarResult child, mapped to LogarResult.
 */
using System.Xml.Serialization;
using System;
namespace IntegracaoSolviVel
{
    [Serializable]
    [XmlRoot(ElementName = "logarResponse")]
    public class LogarResponse
    {
        [XmlElement(ElementName = "logarResult")]
        public LogarResult LogarResult { get; set; }
    }
}
