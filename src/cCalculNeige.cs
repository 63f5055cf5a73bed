/*
 * Computes roof snow loads for one building. AffecteProjet copies the altitude, the building, the
 * thermal and exposure coefficients and the commune's snow zone, and it rebuilds the zone table so
 * the altitude increments match. Calcul then derives shape coefficients from the two roof angles
 * and computes the loads S1, S2, Sad1, Sad2, Sacc1, Sacc2 and Smaj, which the combination code
 * reads. Resultats reports the inputs and outputs, or only the error if Calcul failed.
 */
using System;
using System.Collections.Generic;
using EuroCodes.Modele;

namespace EuroCodes
{
    public class cCalculNeige
    {
        /// <summary>
        /// The zone table, rebuilt whenever the altitude changes because each zone stores an
        /// increment computed from Altitude.
        /// </summary>
        private List<cNeigeZones> colZonesNeige;

        // Entrees
        public cBatiment Batiment;
        public double Altitude;
        public double Ce;
        public double Ct;
        /// <summary>
        /// Null until AffecteProjet finds the commune's zone, and still null if the code is not in
        /// the table.
        /// </summary>
        public cNeigeZones ZoneNeige;

        // Sorties
        public double mu11;
        public double mu12;
        public double mu21;
        public double mu22;
        public double mu3;

        public double S1;
        public double S2;
        public double Smaj;
        public double Sad1;
        public double Sad2;

        public double Sacc1;
        public double Sacc2;
        
        // Autres
        public string ErreurMessage;

        public cCalculNeige()
        {
            // Both coefficients default to 1. The table is built while Altitude is still 0, so
            // every increment starts at 0.
            Ce = 1;
            Ct = 1;
            ErreurMessage = "";
            setZonesNeige();
            ZoneNeige = null;
        }

        /*
         * defini les zones de neige
         */
        private void setZonesNeige()
        {
            colZonesNeige = new List<cNeigeZones>();
            // Every zone except E takes its increment from getDeltaSj; zone E uses getDeltaSjE.
            colZonesNeige.Add(new cNeigeZones("A1", 45, 0, getDeltaSj(Altitude)));
            colZonesNeige.Add(new cNeigeZones("A2", 45, 100, getDeltaSj(Altitude)));
            colZonesNeige.Add(new cNeigeZones("B1", 55, 100, getDeltaSj(Altitude)));
            colZonesNeige.Add(new cNeigeZones("B2", 55, 135, getDeltaSj(Altitude)));
            colZonesNeige.Add(new cNeigeZones("C1", 65, 0, getDeltaSj(Altitude)));
            colZonesNeige.Add(new cNeigeZones("C2", 65, 135, getDeltaSj(Altitude)));
            colZonesNeige.Add(new cNeigeZones("D", 90, 180, getDeltaSj(Altitude)));
            colZonesNeige.Add(new cNeigeZones("E", 140, 0, getDeltaSjE(Altitude)));

        }

        /*
         * retourne la majoration du Sk en fonction de l'altitude
         */
        private double getDeltaSj(double altitude)
        {
            // The increment is piecewise linear in altitude. Example: 700 m gives (1.05 − 0.45) ×
            // 100 = 60. From 2000 m up the result is −1.
            if (altitude < 200)
            {
                return 0;
            }
            else if (altitude < 500)
            {
                return (altitude / 1000 - 0.2) * 100;
            }
            else if (altitude < 1000)
            {
                return (1.5 * altitude / 1000 - 0.45) * 100;
            }
            else if (altitude < 2000)
            {
                return (3.5 * altitude / 1000 - 2.45) * 100;
            }

            // ERREUR
            return -1;
        }

        /*
        * retourne la majoration du Sk en fonction de l'altitude
        */
        private double getDeltaSjE(double altitude)
        {
            // Same bands, with steeper slopes. Example: 700 m gives (2.45 − 1.3) × 100 = 115.
            if (altitude < 200)
            {
                return 0;
            }
            else if (altitude < 500)
            {
                return (1.5 * altitude / 1000 - 0.3) * 100;
            }
            else if (altitude < 1000)
            {
                return (3.5 * altitude / 1000 - 1.3) * 100;
            }
            else if (altitude < 2000)
            {
                return (7 * altitude / 1000 - 4.8) * 100;
            }

            // ERREUR
            return -1;
        }

        /*
         * retourne la zone de neige à partir de son code
         */
        public cNeigeZones GetZoneNeige(string code)
        {
            // Returns the first zone with an exact code match, or null if none matches.
            foreach(cNeigeZones zn in colZonesNeige)
            {
                if (zn.Code == code)
                {
                    return zn;
                }
            }

            return null;
        }

        /*
         * affecte les données du projet au calcul
         */
        public bool AffecteProjet(cProjet proj)
        {
            ErreurMessage = "";
            // Altitude must be set before setZonesNeige, because the table reads it to compute
            // each increment.
            Altitude = proj.Altitude;
            setZonesNeige();
            Batiment = proj.Batiment;
            Ct = proj.NeigeCoefThermique;
            Ce = proj.NeigeCoefExposition;
            ZoneNeige = GetZoneNeige(proj.Commune.Neige);

            // Always returns true. An out-of-range altitude is only detected later by Calcul.
            return true;
        }

        /*
         * Calcul
         */
        public bool Calcul()
        {
            ErreurMessage = "";
            // cas des angles supérieurs ou égaux à 60 degrés
            if (Batiment.Angle1 >= 60)
            {
                mu11 = 0;
                mu12 = 0;
            }
            // cas des angles inférieurs 30 degrés
            else if (Batiment.Angle1 <= 30)
            {
                mu11 = 0.8;
                // Example: Angle1 = 15 gives mu11 = 0.8 and mu12 = 0.8 + 0.4 = 1.2.
                mu12 = 0.8 + 0.8 * Batiment.Angle1 / 30;
            }
            // cas des angles entre 30 et 60 degrés
            else
            {
                // Example: Angle1 = 45 gives mu11 = 0.8 × 15 / 30 = 0.4.
                mu11 = 0.8 * (60 - Batiment.Angle1) / 30;
                mu12 = 1.6;
            }

            // Applies the same rules to Angle2 to get mu21 and mu22.
            if (Batiment.Angle2 >= 60)
            {
                mu21 = 0;
                mu22 = 0;
            }
            // cas des angles inférieurs 30 degrés
            else if (Batiment.Angle2 <= 30)
            {
                mu21 = 0.8;
                mu22 = 0.8 + 0.8 * Batiment.Angle2 / 30;
            }
            // cas des angles entre 30 et 60 degrés
            else
            {
                mu21 = 0.8 * (60 - Batiment.Angle2) / 30;
                mu22 = 1.6;
            }

            // Without a snow zone every load is 0, and the calculation still succeeds.
            if (ZoneNeige == null)
            {
                S1 = 0;
                S2 = 0;
                Sad1 = 0;
                Sad2 = 0;
                Sacc1 = 0;
                Sacc2 = 0;
                Smaj = 0;
            }
            // From 2000 m up getDeltaSj has no value and returns its error flag -1.
            else if (ZoneNeige.DeltaSj < 0)
            {
                ErreurMessage = "Altitude hors limites (supérieure ou égale à 2000m)";
                return false;
            }
            else
            {
                
                // The result is scaled by 10. Example: a zone total of 45 with mu11 = 0.8 and Ce =
                // Ct = 1 gives S1 = 45 × 0.8 × 10 = 360.
                S1 = (ZoneNeige.Sk + ZoneNeige.DeltaSj) * mu11 * Ce * Ct * 10;
                S2 = (ZoneNeige.Sk + ZoneNeige.DeltaSj) * mu21 * Ce * Ct * 10;
                Sad1 = ZoneNeige.Sad * mu11 * Ce * Ct * 10;
                Sad2 = ZoneNeige.Sad * mu21 * Ce * Ct * 10;
                Sacc1 = (ZoneNeige.Sk + ZoneNeige.DeltaSj) * mu11 * Ce * Ct * 10;
                Sacc2 = (ZoneNeige.Sk + ZoneNeige.DeltaSj) * mu21 * Ce * Ct * 10;

                Smaj = 0;
                // Smaj is 200 only for Typebatiment 2 with a negative Angle1; otherwise it is 0.
                if(Batiment.Typebatiment == 2)
                {
                    if(Batiment.Angle1 < 0)
                    {
                        Smaj = 200;
                    }
                }
            }

            // Every other case succeeds: only an altitude of 2000 m or more fails, above.
            return true;
        }

        /*
         * retourne les résultats du calcul sous forme d'une chaine de caractere
         */
        public string Resultats()
        {
            string r = "";
            // After a failed Calcul, only the error line is returned.
            if(ErreurMessage != "")
            {
                return "Erreur : " + ErreurMessage;
            }
            r += "Entrées : " + Environment.NewLine;
            r += "Angle1 = " + Batiment.Angle1.ToString("0.00") + Environment.NewLine;
            // The second angle and slope-2 outputs are printed only for Typebatiment 2.
            if(Batiment.Typebatiment == 2)
                r += "Angle2 = " + Batiment.Angle2.ToString("0.00") + Environment.NewLine;
            r += "Ce = " + Ce.ToString("0.00") + Environment.NewLine;
            r += "Ct = " + Ct.ToString("0.00") + Environment.NewLine;
            r += Environment.NewLine;
            r += "Sortie : " + Environment.NewLine;
            r += "µ1 = " + mu11.ToString("0.00") + Environment.NewLine;
            r += "S1 = " + S1.ToString("0.00") + Environment.NewLine;
            r += "Sad1 = " + Sad1.ToString("0.00") + Environment.NewLine;
            if (Batiment.Typebatiment == 2)
            {
                r += "µ2 = " + mu21.ToString("0.00") + Environment.NewLine;
                r += "S2 = " + S2.ToString("0.00") + Environment.NewLine;
                r += "Sad2 = " + Sad2.ToString("0.00") + Environment.NewLine;
            }
            return r;
        }
    }
}
