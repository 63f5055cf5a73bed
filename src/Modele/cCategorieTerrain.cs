/*
 * Holds one terrain category with its roughness parameters z0 and zmin, a derived coefficient kl,
 * and a picture for display. The public parameterless constructor lets XmlSerializer rebuild the
 * category when a saved cProjet is loaded.
 */
using System;
using System.Drawing;

namespace EuroCodes.Modele
{
    public class cCategorieTerrain
    {
        public string id { get; set; }
        public string Nom { get; set; }
        public string Description { get; set; }
        public double z0 { get; set; }
        public double zmin { get; set; }
        public cCategorieTerrain()
        {

        }
        public cCategorieTerrain(string _id, string _nom, string _description, double _z0, double _zmin)
        {
            id = _id;
            Nom = _nom;
            Description = _description;
            z0 = _z0;
            zmin = _zmin;
        }
        /// <summary>
        /// Computes 1 − 0.0002 × (log10 z0 + 3)^6. For z0 = 0.05, log10 gives −1.301, and 1.699^6 ≈
        /// 24.06, so kl ≈ 0.995. z0 must be positive: 0 makes Log10 return negative infinity and kl
        /// negative infinity.
        /// </summary>
        public double kl()
        {
            return 1.0 - 0.0002 * Math.Pow(Math.Log10(z0) + 3, 6);
        }

        public override string ToString()
        {
            return id + " - " + Nom;
        }

        /// <summary>
        /// Maps the id to an embedded image; any id not listed returns null, so callers must allow
        /// for a missing image.
        /// </summary>
        public Image GetImage()
        {
            switch (id)
            {
                case "0": return EuroCodes.Properties.Resources.catterrains0;
                case "II": return EuroCodes.Properties.Resources.catterrains2;
                case "IIIa": return EuroCodes.Properties.Resources.catterrains3a;
                case "IIIb": return EuroCodes.Properties.Resources.catterrains3b;
                case "IV": return EuroCodes.Properties.Resources.catterrains4;
            }
            return null;
        }
    }
}
