/*
 * Plain record for one commune row, filled by MapCommune in the database layer. ToString returns
 * the name, so anything displaying it shows the commune name.
 */
namespace EuroCodes.Modele
{
    public class cCommune
    {
        public string Code;
        public string Nom;
        public string CodePostal;
        public string Departement;
        public string Canton;
        /// <summary>
        /// The numeric fields hold 0 when the database column was null.
        /// </summary>
        public int L93_X;
        public int L93_Y;
        public int Zmin;
        public int Zmax;
        public int Seisme;
        public string Neige;
        public string Vent;

        public override string ToString()
        {
            return Nom;
        }
    }
}
