using System;

namespace IntegracaoSolviVel
{
    /// <summary>
    /// Requires only the session token.
    /// </summary>
    [Serializable]
    public class ReceberPedidosRequest
    {
        public string token { get; set; }
    }
}
