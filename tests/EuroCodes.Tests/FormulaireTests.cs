/*
 * Drives FormProjet as a user would, on projects built by Projets.Nouveau and saved by Enregistre
 * into a freshly imported commune folder. Each test opens the saved file with Ouvre, changes
 * controls, and then checks computed values, message texts, the saved file or the report. Every
 * test marks the form Saved before it is disposed, and the tests that import communes close the
 * base at their end.
 */
using System.IO;
using EuroCodes.Modele;
using Xunit;

namespace EuroCodes.Tests
{
    /// <summary>
    /// Le formulaire de projet tel que l'utilisateur le mène : ouvrir, calculer, changer un coefficient, enregistrer.
    /// </summary>
    public class FormulaireTests
    {
        /// <summary>
        /// The file path is taken from appFolder while it still points at the new import folder.
        /// appFolder is then reset to the test output folder before SaveProject runs, so swapping
        /// these two steps would put the project elsewhere.
        /// </summary>
        static string Enregistre(cProjet p)
        {
            CommunesTests.ImporteCommunes("31499;Saint-Lys;31499;31470;31;Léguevin;553600;6265900;163;229;1;C2;2\n");
            string fichier = Path.Combine(Program.serv.appFolder, "projet.prj");
            Program.serv.appFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            Assert.True(Program.serv.SaveProject(p, fichier));
            return fichier;
        }

        [Fact]
        public void LeTypeDeToitureDonneSesOrientationsEtLAngleSeSaisitEnDegresOuEnPourcentage()
        {
            Program.serv.appFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            using (FormProjet f = new FormProjet())
            {
                // Each building type gives its own number of orientations: three for type 0, one
                // for type 1 and two for type 2.
                foreach (var (type, orientations) in new[] { (0, 3), (1, 1), (2, 2) })
                {
                    f.cbTypeBatiment.SelectedIndex = type;
                    Assert.Equal(orientations, f.cbOrientation.Items.Count);
                }
                f.cbOrientation.SelectedIndex = 1;
                Assert.NotNull(f.picIllustation.Image);

                // An angle of 45° is a slope of 100 % because tan 45° = 1. The second side runs
                // the other way, with -100 % giving -45°, and both are compared to six decimals.
                f.numA.Value = 45;
                Assert.Equal(100, f.numPercent.Value, 6);
                f.numPercent2.Value = -100;
                Assert.Equal(-45, f.numA2.Value, 6);
                f.Saved = true;
            }
        }

        [Fact]
        public void UnCdirChangeSurLaPageVentRecalculeToutesLesOrientations()
        {
            // A type 0 project with a 15° angle is saved, reopened and shown, and the third tab is
            // selected before the coefficient changes.
            string fichier = Enregistre(Projets.Nouveau(0, 15));
            using (FormProjet f = new FormProjet())
            {
                Assert.True(f.Ouvre(fichier));
                f.Show();
                f.tabControl1.SelectedIndex = 2;
                double qp = f._EuroCodes.Vent[0].qp;

                // A single Cdir change must reach every entry of Vent and lower qp. It must also
                // refresh the third orientation's text box, which shows qp rounded to whole
                // pascals.
                f.numVentCdir.Value = 0.9m;

                Assert.All(f._EuroCodes.Vent, v => Assert.Equal(0.9, v.Cdir));
                Assert.True(f._EuroCodes.Vent[0].qp < qp);
                Assert.Equal(f._EuroCodes.Vent[2].qp.ToString("0") + " Pa", f.txtVentQp3.Text);
                f.Saved = true;
            }
            Program.serv.Close();
        }

        [Fact]
        public void UnCalculQuiEchoueEstSignaleSansRechargerNiImprimerLesAnciensResultats()
        {
            // Chamonix : le calcul passe à 1500 m ; à 2100 m la neige n'est plus définie.
            cProjet p = Projets.Nouveau(0, 15, 1500, "E");
            // The commune keeps the Saint-Lys code but takes a much wider altitude range before
            // the project is saved.
            p.Commune.Zmin = 995;
            p.Commune.Zmax = 4807;
            string fichier = Enregistre(p);
            // The report's name comes from the project's creation date and it goes to the user's
            // Documents folder. It is deleted first, so its absence afterwards shows that Print
            // wrote nothing.
            string rapport = Path.Combine(OneIDTools.Folders.WinFolders.GetPath(OneIDTools.Folders.KnownFolder.Documents), "EuroCodes_2026-01-02 00-00-00.pdf");
            File.Delete(rapport);
            using (FormProjet f = new FormProjet())
            {
                Assert.True(f.Ouvre(fichier));
                f.Show();
                // Going to tab 4 and back first computes with the valid 1500 m, so earlier results
                // exist when the altitude is raised to 2100.
                f.tabControl1.SelectedIndex = 4;
                f.tabControl1.SelectedIndex = 0;
                f.numAltitude.Value = 2100;

                var messages = Projets.Messages(() =>
                {
                    f.tabControl1.SelectedIndex = 4;
                    f.numNeigeCe.Value = 1.2m;
                    f.Print();
                });

                // Three actions, three messages: entering the tab, changing Ce and printing each
                // report the same failed snow calculation, and no report file is written.
                Assert.Equal(3, messages.Count);
                Assert.All(messages, m => Assert.StartsWith("Calcul Neige : Altitude hors limites", m));
                Assert.False(File.Exists(rapport));
                f.Saved = true;
            }
            Program.serv.Close();
        }

        [Fact]
        public void UnProjetOuvertPuisEnregistreRedonneLeMemeFichier()
        {
            cProjet p = Projets.Nouveau(2, -20);
            // The stored comment separates lines with ¤, and the text box must show them as two
            // lines.
            p.Commentaires = "ligne 1¤ligne 2";
            p.VentCoefDirection = 0.9;
            p.NeigeCoefExposition = 1.2;
            string fichier = Enregistre(p);
            string copie = fichier + ".copie.prj";
            File.Copy(fichier, copie);
            using (FormProjet f = new FormProjet())
            {
                Assert.True(f.Ouvre(copie));
                Assert.Equal(new[] { "ligne 1", "ligne 2" }, f.txtCommentaire.Lines);

                // Saving writes back to the copy, which must end with the same text as the file
                // SaveProject wrote.
                Assert.True(f.Save());

                // Un enregistrement qui échoue est signalé et laisse le projet à enregistrer.
                f._filename = Path.Combine(fichier, "sous-un-fichier.prj");
                Assert.Single(Projets.Messages(() => Assert.False(f.Save())));
                Assert.False(f.Saved);
            }
            Assert.Equal(File.ReadAllText(fichier), File.ReadAllText(copie));
            Program.serv.Close();
        }

        [Fact]
        public void EnModeDemoLOuvertureImposeLaCommuneExemple()
        {
            cProjet p = Projets.Nouveau(0, 15);
            p.Adresse = "3 place du Marché";
            p.Commune.Nom = p.Ville = "Ailleurs";
            string fichier = Enregistre(p);
            // Demo mode is process-wide. The finally block clears it and closes the base even when
            // an assertion fails.
            Program.demo = true;
            try
            {
                using (FormProjet f = new FormProjet())
                {
                    Assert.True(f.Ouvre(fichier));

                    // In demo mode, Ouvre replaces the saved commune with Saint-Lys, drops the
                    // saved address and disables the postal-code box.
                    Assert.Equal("Saint-Lys", f._commune.Nom);
                    Assert.NotEqual(p.Adresse, f.txtAdresse.Text);
                    Assert.False(f.txtCP.Enabled);
                }
            }
            finally
            {
                Program.demo = false;
                Program.serv.Close();
            }
        }
    }
}
