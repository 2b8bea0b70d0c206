/*
 * Holder with one statusOcorrenciaResposta property, which RetornoTnix nests under tnix.
 */
namespace IntegracaoSolviVel.Entity
{
    public class Tnix
    {
        public StatusOcorrenciaResposta statusOcorrenciaResposta { get; set; }
    }
}
