using System;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Property names are the element names. nf_xml holds invoice XML, which is unescaped before
    /// sending.
    /// </summary>
    [Serializable]
    public class FaturarPedidoRequest
    {
        public string token { get; set; }
        public string id_pedido { get; set; }
        public string nf_xml { get; set; }
    }
}
