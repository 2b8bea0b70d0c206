using System;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Property names are serialized as element names.
    /// </summary>
    [Serializable]
    public class protocoloRequest
    {
        public string token { get; set; }
        public int idProtocolo { get; set; }
    }
}
