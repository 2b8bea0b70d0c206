/*
 * Plain holder with one tnix property of type Tnix and no serialization attributes.
 */
namespace IntegracaoSolviVel.Entity
{
    public class RetornoTnix
    {
        public Tnix tnix { get; set; }
    }       
}
