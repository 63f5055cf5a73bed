using System.Collections.Generic;
using System.Linq;
using EuroCodes.Modele;
using Xunit;

namespace EuroCodes.Tests
{
    public class CalculTests
    {
        static string[] Codes(IEnumerable<cPressZones> zones) => zones.Select(z => z.Code).ToArray();

        [Fact]
        public void OrientationsZonesEtPressionsParTypeDeToiture()
        {
            cCalculEuroCode un = Projets.Calcule(Projets.Nouveau(0, 15));
            cCalculEuroCode isole = Projets.Calcule(Projets.Nouveau(1, 15));
            cCalculEuroCode deux = Projets.Calcule(Projets.Nouveau(2, 15));

            Assert.Equal(new[] { 0, 90, 180 }, un.Vent.Select(v => v.Batiment.OrientationVent));
            Assert.Equal(new[] { 0 }, isole.Vent.Select(v => v.Batiment.OrientationVent));
            Assert.Equal(new[] { 0, 90 }, deux.Vent.Select(v => v.Batiment.OrientationVent));
            Assert.Equal(new[] { "F", "G", "H" }, Codes(un.Vent[0].Zones));
            Assert.Equal(new[] { "Fup", "Flow", "G", "H", "I" }, Codes(un.Vent[1].Zones));
            Assert.Equal(new[] { "A", "B", "C", "BC" }, Codes(isole.Vent[0].Zones));
            Assert.Equal(new[] { "F", "G", "H", "I", "J" }, Codes(deux.Vent[0].Zones));
            foreach (cCalculVent v in un.Vent.Concat(isole.Vent).Concat(deux.Vent))
            {
                Assert.Equal(0.6125 * v.Vb * v.Vb, v.qb, 6);
                Assert.Equal(v.Zones.Max(z => z.Pression), v.ELS.Pression, 6);
                Assert.Equal(v.Zones.Min(z => z.Succion), v.ELS.Succion, 6);
                Assert.Equal(1.5 * v.ELS.Succion, v.ELU.Succion, 6);
            }
            // La largeur de la zone F vaut e/4, e = min(b, 2h) = 16 m.
            Assert.Equal(4, un.Vent[0].Zones[0].Largeur, 6);
        }

        [Fact]
        public void NeigeSelonAltitudeAngleRegionEtNoue()
        {
            cCalculNeige n = new cCalculNeige();
            // (altitude, région, majoration) : une valeur par tranche, et la courbe propre à la zone E.
            foreach (var (altitude, region, majoration) in new[] { (150, "C2", 0.0), (300, "C2", 10.0), (800, "C2", 75.0), (1500, "C2", 280.0), (300, "E", 15.0), (800, "E", 150.0), (1500, "E", 570.0) })
            {
                n.AffecteProjet(Projets.Nouveau(0, 15, altitude, region));
                Assert.Equal(majoration, n.ZoneNeige.DeltaSj, 6);
            }
            // À 2000 m et plus, la majoration n'est pas définie : le calcul s'arrête sur une erreur.
            cCalculEuroCode haut = new cCalculEuroCode();
            Assert.True(haut.AffecteProjet(Projets.Nouveau(0, 15, 2000, "E")));
            Assert.False(haut.Calcule());
            Assert.StartsWith("Calcul Neige : Altitude hors limites", haut.ErreurMessage);

            // µ selon l'angle : 0,8 jusqu'à 30°, décroissant jusqu'à 60°, nul au-delà.
            foreach (var (angle, mu) in new[] { (15.0, 0.8), (45.0, 0.4), (60.0, 0.0) })
            {
                n.AffecteProjet(Projets.Nouveau(0, angle));
                n.Calcul();
                Assert.Equal(mu, n.mu11, 6);
                Assert.Equal((65 + 0) * mu * 10, n.S1, 6);
                Assert.Equal(0, n.Smaj);
            }

            n.AffecteProjet(Projets.Nouveau(2, -15));
            n.Calcul();
            Assert.Equal(200, n.Smaj);
            n.AffecteProjet(Projets.Nouveau(2, 15));
            n.Calcul();
            Assert.Equal(0, n.Smaj);
            // Le µ2 affiché est celui de S2.
            Assert.Contains("µ2 = " + n.mu21.ToString("0.00") + System.Environment.NewLine + "S2 = ", n.Resultats());

            n.AffecteProjet(Projets.Nouveau(2, -15, neige: "Z9"));
            n.Calcul();
            Assert.Null(n.ZoneNeige);
            Assert.Equal(new double[] { 0, 0, 0, 0 }, new[] { n.S1, n.Sad1, n.Sacc1, n.Smaj });
        }

        [Fact]
        public void VentRegionHauteurRugositeEtCoefficients()
        {
            cCalculEuroCode e = new cCalculEuroCode();
            Assert.False(e.AffecteProjet(Projets.Nouveau(0, 15, vent: "9")));
            Assert.Equal("Calcul Vent - Orientation 0 : RegionVent [9] non trouvée !", e.ErreurMessage);

            cProjet haut = Projets.Nouveau(0, 15);
            haut.Batiment.HauteurFaitage = 250;
            Assert.True(e.AffecteProjet(haut));
            Assert.False(e.Calcule());
            Assert.Contains("Z hors limites", e.ErreurMessage);

            // Sous zmin (5 m en catégorie IIIa), la hauteur est prise à zmin.
            cProjet bas = Projets.Nouveau(0, 15);
            bas.Batiment.HauteurFaitage = 2;
            cProjet zmin = Projets.Nouveau(0, 15);
            zmin.Batiment.HauteurFaitage = 5;
            Assert.Equal(Projets.Calcule(zmin).Vent[0].qp, Projets.Calcule(bas).Vent[0].qp, 6);

            // Un z0 entre deux catégories interpole zmin : 0,1 entre II (0,05 ; 2) et IIIa (0,2 ; 5).
            cProjet rugosite = Projets.Nouveau(0, 15);
            rugosite.VentCoefRugosite = 0.1;
            Assert.Equal(3, Projets.Calcule(rugosite).Vent[0].zmin, 6);
            // Revenu au z0 de la catégorie, le calcul suivant reprend son zmin (5 m).
            rugosite.VentCoefRugosite = rugosite.CategorieTerrain.z0;
            Assert.Equal(5, Projets.Calcule(rugosite).Vent[0].zmin, 6);

            // Cpe interpolé entre les angles de la table : F à 10°, vent à 0°.
            cCalculVent v = Projets.Calcule(Projets.Nouveau(0, 10)).Vent[0];
            Assert.Equal(-1.3, v.Cpe.Zones[0].Cpe10_suc, 6);
            Assert.Equal(0.1, v.Cpe.Zones[0].Cpe10_pres, 6);
            // Sous le premier angle de la table, c'est la première ligne (5°) qui vaut.
            Assert.Equal(-1.7, Projets.Calcule(Projets.Nouveau(0, 2)).Vent[0].Cpe.Zones[0].Cpe10_suc, 6);
            // Le facteur de terrain de la catégorie est celui du calcul : il dépend de z0.
            Assert.Equal(v.kl, v.CatTerrain.kl() * v.C0, 6);

            // Cpi : bâtiment fermé, puis ouvert selon Z/d.
            Assert.Equal((-0.3, 0.2), (v.CpiPression(), v.CpiSuccion()));
            foreach (var (hauteur, pression, succion) in new[] { (2.0, -0.27, 0.63), (6.0, 0.9 * (-0.5 + 0.5 * 0.2 / 0.75), 0.9 * (0.8 - 0.5 * 0.1 / 0.75)), (60.0, -0.63, 0.72) })
            {
                cProjet ouvert = Projets.Nouveau(0, 15);
                ouvert.Batiment.Ouvertures = 1;
                ouvert.Batiment.HauteurFaitage = hauteur;
                cCalculVent o = Projets.Calcule(ouvert).Vent[0];
                Assert.Equal(pression, o.CpiPression(), 6);
                Assert.Equal(succion, o.CpiSuccion(), 6);
            }

            // Toiture isolée : la zone BC prend la plus forte pression et la plus forte succion de B et C.
            List<cPressZones> tente = Projets.Calcule(Projets.Nouveau(1, 15)).Vent[0].Zones;
            cPressZones bc = tente.Last();
            Assert.Equal(tente.Where(z => z.Code == "B" || z.Code == "C").Max(z => z.Pression), bc.Pression, 6);
            Assert.Equal(tente.Where(z => z.Code == "B" || z.Code == "C").Min(z => z.Succion), bc.Succion, 6);
        }

        [Fact]
        public void CombinaisonsNeigeOuVentDominantAltitudeEtNoue()
        {
            cCalculEuroCode neige = Projets.Calcule(Projets.Nouveau(0, 15));
            cPressZones f = neige.Vent[0].Zones[0];
            cPressZones els = neige.CombinaisonELS[0][0];
            Assert.Equal("Charge+Neige+Vent", els.ActionsPression);
            Assert.Equal(250 + neige.Neige.S1 + 0.6 * f.Pression, els.Pression, 6);
            Assert.Equal(250 + f.Succion, els.Succion, 6);
            Assert.Equal(1.35 * 250 + 1.5 * neige.Neige.S1 + 1.5 * 0.6 * f.Pression, neige.CombinaisonELU[0][0].Pression, 6);

            // Vent dominant : la neige l'accompagne à 0,5 jusqu'à 1000 m, à 0,7 au-dessus.
            foreach (var (altitude, facteur) in new[] { (1000, 0.5), (1001, 0.7) })
            {
                cCalculEuroCode vent = Projets.Calcule(Projets.Nouveau(0, 45, altitude, "A1", "5d"));
                cPressZones z = vent.Vent[0].Zones[0];
                Assert.Equal("Charge+Vent+Neige", vent.CombinaisonELS[0][0].ActionsPression);
                Assert.Equal(250 + z.Pression + facteur * vent.Neige.S1, vent.CombinaisonELS[0][0].Pression, 6);
            }

            // Noue : une ligne de plus par zone dont la bande de 2 m n'est pas nulle.
            cCalculEuroCode noue = Projets.Calcule(Projets.Nouveau(2, -15));
            Assert.Equal(new[] { "F", "G", "H", "H + NOUE", "I", "I + NOUE", "J", "J + NOUE" }, Codes(noue.CombinaisonELS[0]));
            Assert.Equal(Codes(noue.CombinaisonELS[0]), Codes(noue.CombinaisonELU[0]));
            cPressZones hNoue = noue.CombinaisonELS[0][3];
            Assert.Equal(2, hNoue.Profondeur, 6);
            Assert.Equal(250 + noue.Neige.S1 + 200 + 0.6 * noue.Vent[0].Zones[2].Pression, hNoue.Pression, 6);

            var zones = new List<cPressZones> { new cPressZones("H", 10, 0.8, 0, 0), new cPressZones("J", 10, 3, 0, 0), new cPressZones("G", 10, 1.5, 0, 0) };
            Assert.Equal(new[] { 1.2, 1.2, 0.8, 2, 0 }, new[] { "F", "G", "H", "J", "I" }.Select(c => noue.DimensionNoue(c, zones, 0)));
            Assert.Equal(new[] { 0.5, 1.5 }, new[] { "F", "H" }.Select(c => noue.DimensionNoue(c, zones, 90)));
        }
    }
}
