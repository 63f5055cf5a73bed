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
        static string Enregistre(cProjet p)
        {
            CommunesTests.ImporteCommunes("31499;Saint-Lys;31499;31470;31;Léguevin;553600;6265900;163;229;1;C2;2\n");
            string fichier = Path.Combine(Program.serv.appFolder, "projet.prj");
            Program.serv.appFolder = System.AppDomain.CurrentDomain.BaseDirectory;
            Assert.True(Program.serv.SaveProject(p, fichier));
            return fichier;
        }

        [Fact]
        public void UnCdirChangeSurLaPageVentRecalculeToutesLesOrientations()
        {
            string fichier = Enregistre(Projets.Nouveau(0, 15));
            using (FormProjet f = new FormProjet())
            {
                Assert.True(f.Ouvre(fichier));
                f.Show();
                f.tabControl1.SelectedIndex = 2;
                double qp = f._EuroCodes.Vent[0].qp;

                f.numVentCdir.Value = 0.9m;

                Assert.All(f._EuroCodes.Vent, v => Assert.Equal(0.9, v.Cdir));
                Assert.True(f._EuroCodes.Vent[0].qp < qp);
                Assert.Equal(f._EuroCodes.Vent[2].qp.ToString("0") + " Pa", f.txtVentQp3.Text);
                f.Saved = true;
            }
            Program.serv.Close();
        }

        [Fact]
        public void UnProjetOuvertPuisEnregistreRedonneLeMemeFichier()
        {
            cProjet p = Projets.Nouveau(2, -20);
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

                Assert.True(f.Save());
            }
            Assert.Equal(File.ReadAllText(fichier), File.ReadAllText(copie));
            Program.serv.Close();
        }
    }
}
