using System.Xml.Serialization;

namespace IntegracaoSolviVel
{
}
