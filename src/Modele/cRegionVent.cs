/*
 * Wind region record: code, speed and pressure, set by the constructor but still settable
 * afterwards.
 */
namespace EuroCodes.Modele
{
    public class cRegionVent
    {
        public string Code { get; set; }
        public int Vitesse { get; set; }
        public double Pression { get; set;}
        public cRegionVent(string code, int vitesse, double pression)
        {
            Code = code;
            Vitesse = vitesse;
            Pression = pression;
        }
    }
}
