using System;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Serialized using its property names as element names, so renaming a property changes the
    /// XML.
    /// </summary>
    [Serializable]
    public class EntregarNfPedidoRequest
    {
        public string token { get; set; }
        public string chave_nf { get; set; }
        public string data_recebimento { get; set; }
    }
}
