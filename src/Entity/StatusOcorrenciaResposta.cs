/*
 * Four plain string properties with no serialization attributes; DataEntrega is held as text and
 * never parsed.
 */
namespace IntegracaoSolviVel.Entity
{
    public class StatusOcorrenciaResposta
    {

        public string chave { get; set; }

        public string DataEntrega { get; set; }

        public string Recebedor { get; set; }
        
        public string PathFile { get; set; }

    }
}
