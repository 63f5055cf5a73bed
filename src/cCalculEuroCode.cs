/*
 * Combines wind and snow results into per-zone roof load combinations for a project. AffecteProjet
 * must run first: it stores the project, builds one wind calculation per studied wind orientation,
 * and passes the project to the shared snow calculation. Calcule then runs each wind calculation
 * and the snow calculation, stopping at the first failure with its text in ErreurMessage. Only
 * when all of them succeed does it call CalculeCombinaison. That method walks every wind zone of
 * every orientation and fills CombinaisonELS and CombinaisonELU, adding extra "+ NOUE" entries
 * when the roof angle is negative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EuroCodes.Modele;

namespace EuroCodes
{
    public class cCalculEuroCode
    {
        /// <summary>
        /// One wind calculation per orientation. AffecteProjet replaces this list, and its order
        /// sets the order of both combination lists.
        /// </summary>
        public List<cCalculVent> Vent;
        /// <summary>
        /// A single snow calculation, created here and reused by every AffecteProjet call, so its
        /// results reflect the last project assigned.
        /// </summary>
        public cCalculNeige Neige;
        public string ErreurMessage;

        /// <summary>
        /// The outer list parallels Vent by index. Each inner list holds one entry per wind zone,
        /// plus any noue entries, built by CalculeCombinaison.
        /// </summary>
        public List<List<cPressZones>> CombinaisonELS;
        public List<List<cPressZones>> CombinaisonELU;

        public cProjet Projet;

        public cCalculEuroCode()
        {
            Vent = new List<cCalculVent>();
            Neige = new cCalculNeige();
        }

        /// <summary>
        /// Needs Projet set by AffecteProjet and Neige already computed. Both result lists are
        /// rebuilt from scratch on every call, so earlier results are discarded.
        /// </summary>
        public void CalculeCombinaison()
        {
            CombinaisonELS = new List<List<cPressZones>>();
            CombinaisonELU = new List<List<cPressZones>>();
            double pz1, pz2;
            double pmax;
            double psucc;
            string sr;

            foreach (cCalculVent cv in Vent)
            {
                List<cPressZones> combELS = new List<cPressZones>();
                List<cPressZones> combELU = new List<cPressZones>();
                foreach (cPressZones pz in cv.Zones)
                {
                    // Combinaison ELS
                    psucc = Projet.Batiment.ChargePermanente + pz.Succion;
                    // Snow enters with factor 0.5 up to 1000 m of altitude and 0.7 above. The
                    // larger of the wind-led pz1 and the snow-led pz2 is kept, and pz2 wins a tie.
                    // Example: charge 100, pression 50 and S1 200 at 500 m give pz1 = 250 and pz2
                    // = 330, so the label is "Charge+Neige+Vent".
                    if(Projet.Altitude <= 1000)
                    {
                        pz1 = Projet.Batiment.ChargePermanente + pz.Pression + 0.5 * Neige.S1;
                    }
                    else
                    {
                        pz1 = Projet.Batiment.ChargePermanente + pz.Pression + 0.7 * Neige.S1;
                    }

                    pz2 = Projet.Batiment.ChargePermanente + Neige.S1 + 0.6 * pz.Pression;
                    if (pz1 > pz2)
                    {
                        pmax = pz1;
                        sr = "Charge+Vent+Neige";
                    }
                    else
                    {
                        pmax = pz2;
                        sr = "Charge+Neige+Vent";
                    }
                    // The entry keeps the zone's code and size. It carries the governing pressure
                    // with its label and the suction value psucc with the fixed label
                    // "Charge+Vent".
                    combELS.Add(new cPressZones(pz.Code, pz.Largeur, pz.Profondeur, pmax, psucc, sr, "Charge+Vent"));

                    // A negative Angle1 triggers a second ELS pass in which Smaj is added to S1 in
                    // both candidate sums.
                    if(cv.Batiment.Angle1 < 0)
                    {
                        // Combinaison ELS avec accumulation en noue
                        if (Projet.Altitude <= 1000)
                        {
                            pz1 = Projet.Batiment.ChargePermanente + pz.Pression + 0.5 * (Neige.S1 + Neige.Smaj);
                        }
                        else
                        {
                            pz1 = Projet.Batiment.ChargePermanente + pz.Pression + 0.7 * (Neige.S1 + Neige.Smaj);
                        }

                        pz2 = Projet.Batiment.ChargePermanente + Neige.S1 + Neige.Smaj + 0.6 * pz.Pression;
                        if (pz1 > pz2)
                        {
                            pmax = pz1;
                            sr = "Charge+Vent+Neige";
                        }
                        else
                        {
                            pmax = pz2;
                            sr = "Charge+Neige+Vent";
                        }

                        // The noue size depends on the zone code and the orientation. A result of
                        // 0 means no extra entry is added for this zone.
                        double dnoue = DimensionNoue(pz.Code, cv.Zones, cv.Batiment.OrientationVent);
                        if (dnoue > 0)
                        {
                            // At orientation 0 the noue size replaces the zone depth; at any other
                            // orientation it replaces the width.
                            if(cv.Batiment.OrientationVent == 0)
                            {
                                combELS.Add(new cPressZones(pz.Code + " + NOUE", pz.Largeur, dnoue, pmax, psucc, sr, "Charge+Vent"));
                            }
                            else
                            {
                                combELS.Add(new cPressZones(pz.Code + " + NOUE", dnoue, pz.Profondeur, pmax, psucc, sr, "Charge+Vent"));
                            }
                        }
                    }


                    // Combinaison ELU
                    psucc = Projet.Batiment.ChargePermanente + 1.5 * pz.Succion;
                    // In the ELU pass the permanent load is multiplied by 1.35 and the pressure
                    // and snow terms by 1.5. Suction is multiplied by 1.5 and added to the
                    // unfactored permanent load.
                    if (Projet.Altitude <= 1000)
                    {
                        pz1 = 1.35 * Projet.Batiment.ChargePermanente + 1.5 * pz.Pression + 1.5 * 0.5 * Neige.S1;
                    }
                    else
                    {
                        pz1 = 1.35 * Projet.Batiment.ChargePermanente + 1.5 * pz.Pression + 1.5 * 0.7 * Neige.S1;
                    }
                    pz2 = 1.35 * Projet.Batiment.ChargePermanente + 1.5 * Neige.S1 + 1.5 * 0.6 * pz.Pression;
                    if (pz1 > pz2)
                    {
                        pmax = pz1;
                        sr = "Charge+Vent+Neige";
                    }
                    else
                    {
                        pmax = pz2;
                        sr = "Charge+Neige+Vent";
                    }

                    // The accidental snow case, permanent load plus Sacc1 without factors,
                    // replaces the result only when it is strictly greater.
                    if(Projet.Batiment.ChargePermanente + Neige.Sacc1 > pmax)
                    {
                        pmax = Projet.Batiment.ChargePermanente + Neige.Sacc1;
                        sr = "Charge+Neige Acc";
                    }
                    combELU.Add(new cPressZones(pz.Code, pz.Largeur, pz.Profondeur, pmax, psucc, sr, "Charge+Vent"));

                    // Combinaison ELU avec accumulation en noue
                    if (cv.Batiment.Angle1 < 0)
                    {
                        // Recomputes the same suction value as the plain ELU pass, so the noue
                        // entry carries an identical psucc.
                        psucc = Projet.Batiment.ChargePermanente + 1.5 * pz.Succion;
                        if (Projet.Altitude <= 1000)
                        {
                            pz1 = 1.35 * Projet.Batiment.ChargePermanente + 1.5 * pz.Pression + 1.5 * 0.5 * (Neige.S1 + Neige.Smaj);
                        }
                        else
                        {
                            pz1 = 1.35 * Projet.Batiment.ChargePermanente + 1.5 * pz.Pression + 1.5 * 0.7 * (Neige.S1 + Neige.Smaj);
                        }
                        pz2 = 1.35 * Projet.Batiment.ChargePermanente + 1.5 * (Neige.S1 + Neige.Smaj) + 1.5 * 0.6 * pz.Pression;
                        if (pz1 > pz2)
                        {
                            pmax = pz1;
                            sr = "Charge+Vent+Neige";
                        }
                        else
                        {
                            pmax = pz2;
                            sr = "Charge+Neige+Vent";
                        }

                        // In the noue pass the accidental case also adds Smaj before it is
                        // compared with the governing result.
                        if (Projet.Batiment.ChargePermanente + Neige.Sacc1 + Neige.Smaj > pmax)
                        {
                            pmax = Projet.Batiment.ChargePermanente + Neige.Sacc1 + Neige.Smaj;
                            sr = "Charge+Neige Acc";
                        }

                        double dnoue = DimensionNoue(pz.Code, cv.Zones, cv.Batiment.OrientationVent);
                        if (dnoue > 0)
                        {
                            if(cv.Batiment.OrientationVent == 0)
                            {
                                combELU.Add(new cPressZones(pz.Code + " + NOUE", pz.Largeur, dnoue, pmax, psucc, sr, "Charge+Vent"));
                            }
                            else
                            {
                                combELU.Add(new cPressZones(pz.Code + " + NOUE", dnoue, pz.Profondeur, pmax, psucc, sr, "Charge+Vent"));
                            }
                        }
                    }
                }
                // One list per orientation is appended, even when it is empty.
                CombinaisonELS.Add(combELS);
                CombinaisonELU.Add(combELU);
            }


        }

        /*
         * calcul de la dimension de la noue
         * noue en zones F, H, I, J
         */
        public double DimensionNoue(string z, List<cPressZones> zones, int orrientation)
        {
            // si orientation est 0, alors la dimension est la hauteur de l'egout H et la largeur est 2
            // sinon, la dimension est 2 et la largeur de l'egout
            if(orrientation == 0)
            {
                // Both reference sizes are depths: with orientation 0, DimensionZone returns
                // Profondeur, or 0 when the zone is absent. Example: if zone H is 1.5 deep, zone F
                // or G gets 2 − 1.5 = 0.5, and zone H gets min(2, 1.5) = 1.5.
                double dh = DimensionZone("H", zones, 0);
                double dj = DimensionZone("J", zones, 0);
                // verif les dimension de h (si egout de hauteur < 2)
                if (z == "F" || z == "G")
                {
                    // verifier si egout de hauteur < alors retourn 2 - hauteur egout sinon retourn 0
                    if (dh < 2)
                        return 2 - dh;
                    else
                        return 0;
                }
                else if (z == "H")
                {
                    // Capped at 2, so a zone H 3 deep yields 2.
                    return Math.Min(2, dh);
                }
                else if (z == "J")
                {
                    return Math.Min(2, dj);
                }
                else if (z == "I")
                {
                    // verifier si egout de hauteur < alors retourn 2 - hauteur egout sinon retourn 0
                    if (dj < 2)
                        return 2 - dj;
                    else
                        return 0;
                }
            }
            else
            {
                // Other orientations use only the depth of zone G. Code F gets the remainder up to
                // 2, and every other code, known or not, gets that depth capped at 2.
                double dh = DimensionZone("G", zones, 0);
                // verif les dimension de h (si egout de hauteur < 2)
                if (z == "F")
                {
                    // verifier si egout de hauteur < alors retourn 2 - hauteur egout sinon retourn 0
                    if (dh < 2)
                        return 2 - dh;
                    else
                        return 0;
                }
                else 
                {
                    return Math.Min(2, dh);
                }
            }

            return 0;
        }

        /*
         * retourne la dimension de la zone d'un toit
         */
        public double DimensionZone(string z, List<cPressZones> zones, int orrientation)
        {
            // Returns the first zone whose Code matches exactly. With no match, or an empty list,
            // it returns 0.
            foreach (cPressZones pz in zones)
            {
                if (z == pz.Code)
                {
                    if (orrientation == 0)
                    {
                        return pz.Profondeur;
                    }
                    else
                    {
                        return pz.Largeur;
                    }
                }
            }
            return 0;
        }

        /*
         * met les attributs du projet dans les differentes classes de calcul
         */
        public bool AffecteProjet(cProjet proj)
        {
            ErreurMessage = "";

            // Projet is stored before any check, so it stays assigned even if a later step fails.
            Projet = proj;
            Vent = new List<cCalculVent>();
            cCalculVent vent1 = new cCalculVent();
            // On any failure the method returns at once. Vent keeps the orientations already
            // added, and the snow calculation is not updated.
            if (!vent1.AffecteProjet(proj))
            {
                ErreurMessage = "Calcul Vent - Orientation 0 : " + vent1.ErreurMessage;
                return false;
            }
            vent1.Batiment.OrientationVent = 0;
            Vent.Add(vent1);

            // Typebatiment 1 studies only orientation 0, and 0 studies 0, 90 and 180. Any other
            // value studies 0 and 90.
            if (proj.Batiment.Typebatiment != 1)
            {
                cCalculVent vent2 = new cCalculVent();
                if (!vent2.AffecteProjet(proj))
                {
                    ErreurMessage = "Calcul Vent - Orientation 90 : " + vent2.ErreurMessage;
                    return false;
                }
                vent2.Batiment.OrientationVent = 90;
                // At 90° the building's b and d are swapped, so the wind calculation sees the plan
                // turned a quarter turn.
                vent2.Batiment.b = proj.Batiment.d;
                vent2.Batiment.d = proj.Batiment.b;
                Vent.Add(vent2);
            }

            if (proj.Batiment.Typebatiment == 0)
            {
                cCalculVent vent3 = new cCalculVent();
                if (!vent3.AffecteProjet(proj))
                {
                    ErreurMessage = "Calcul Vent - Orientation 180 : " + vent3.ErreurMessage;
                    return false;
                }
                vent3.Batiment.OrientationVent = 180;
                Vent.Add(vent3);
            }

            // Snow is assigned last, so it runs only when every wind orientation was accepted.
            if (!Neige.AffecteProjet(proj))
            {
                ErreurMessage = "Calcul Neige : " + Neige.ErreurMessage;
                return false;
            }

            return true;
        }

        /*
         * lance le calcul des différents éléments
         */
        public bool Calcule()
        {
            ErreurMessage = "";

            // Orientations are computed in list order, and the first failure stops the rest
            // together with the snow calculation.
            foreach(cCalculVent cv in Vent)
            {
                if (!cv.Calcul())
                {
                    ErreurMessage = "Calcul Vent orientation " + cv.Batiment.OrientationVent.ToString() + " : " + cv.ErreurMessage;
                    return false;
                }
            }

            if (!Neige.Calcul())
            {
                ErreurMessage = "Calcul Neige : " + Neige.ErreurMessage;
                return false;
            }

            // Runs only after every wind and snow calculation succeeded, because it reads their
            // results.
            CalculeCombinaison();

            return true;
        }

        /*
         * retourne les résultats des calculs sous la forme d'une chaine de caractere
         */
        public string Resultats()
        {
            // Each wind calculation's report is prefixed by its orientation, then the snow report
            // follows. The combinations are not included.
            string r = "";
            r += "=================" + Environment.NewLine;
            r += "= CALCULS VENTS =" + Environment.NewLine;
            r += "=================" + Environment.NewLine;
            r += Environment.NewLine;
            foreach (cCalculVent cv in Vent)
            {
                r += "Orientation : " + cv.Batiment.OrientationVent.ToString() + Environment.NewLine;
                r += cv.Resultats();
            }

            r += Environment.NewLine;
            r += Environment.NewLine;
            r += "=================" + Environment.NewLine;
            r += "= CALCULS NEIGE =" + Environment.NewLine;
            r += "=================" + Environment.NewLine;
            r += Environment.NewLine;

            r += Neige.Resultats();

            return r;
        }

        public List<cCategorieTerrain> GetCategorieTerrain()
        {
            // A fresh wind calculation is built only to read its terrain category list; no project
            // is involved.
            cCalculVent cv = new cCalculVent();
            return cv.colCategorieTerrain;
        }
    }
}
