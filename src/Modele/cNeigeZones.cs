/*
 * Snow values for one zone code, set once through the constructor.
 */
namespace EuroCodes.Modele
{
    public class cNeigeZones
    {
        public string Code;
        public double Sk;
        public double Sad;
        public double DeltaSj;
        public cNeigeZones(string code, double sk, double sad, double deltaSj)
        {
            Code = code;
            Sk = sk;
            Sad = sad;
            DeltaSj = deltaSj;
        }
    }
}
