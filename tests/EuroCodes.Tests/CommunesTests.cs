/*
 * Checks the commune import and lookups on the shared Program.serv. ImporteCommunes writes the
 * header plus the test rows to a new temporary folder, points appFolder there, builds the base
 * from that file and opens it, so each caller starts from its own table. The first test queries by
 * postal code, name and code, then closes the base and re-imports a faulty file to see the earlier
 * rows kept. The second drives FormProjet's postal-code box and commune list, and each test closes
 * the base at its end.
 */
using System;
using System.IO;
using EuroCodes.Modele;
using Xunit;

namespace EuroCodes.Tests
{
    public class CommunesTests
    {
        /// <summary>
        /// Thirteen semicolon-separated columns. A row that gives fewer of them makes InitBase
        /// throw, as the second half of the first test shows.
        /// </summary>
        const string Entete = "Insee;Nom;Code;CodePostal;Departement;Canton;L93_X;L93_Y;Zmin;Zmax;Seisme;Neige;Vent\n";

        /// <summary>
        /// Importe un fichier écrit par le test dans une base neuve, ouverte comme le programme l'ouvre.
        /// </summary>
        internal static void ImporteCommunes(string lignes)
        {
            // A new GUID-named folder per call keeps one test's import from reusing another's
            // files.
            string dossier = Path.Combine(Path.GetTempPath(), "eurocodes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dossier);
            File.WriteAllText(Path.Combine(dossier, "communes.csv"), Entete + lignes);
            // Set before InitBase and Open, which then work in this folder. Callers such as
            // FormulaireTests.Enregistre read it back to place their own files next to the base.
            Program.serv.appFolder = dossier;
            Program.serv.InitBase(Path.Combine(dossier, "communes.csv"));
            Program.serv.Open();
        }

        [Fact]
        public void ImportPuisRechercheParCodePostalNomEtCode()
        {
            ImporteCommunes("31499;Saint-Lys;31499;31470;31;Léguevin;553600;6265900;163;229;1;C2;2\n"
                + "38185;Grenoble;38185;38000-38100;38;Grenoble;913400;6458200;204;600;4;C2;2\n"
                + "33385;Sainte-Hélène;33385;33480;33;Castelnau;390000;6440000;9;57;1;A1;2\n");

            Assert.Equal("Saint-Lys", Assert.Single(Program.serv.GetCommunesFromCP("31470")).Nom);
            cCommune grenoble = Assert.Single(Program.serv.GetCommunesFromCP("38100"));
            // The file gives 38185, but the entry found through the second of Grenoble's
            // hyphen-joined postal codes comes back as 38185_1.
            Assert.Equal("38185_1", grenoble.Code);
            // Only Grenoble's row has postal codes starting with 38. A count of two therefore
            // means its two codes give two entries, and the search matches on a prefix.
            Assert.Equal(2, Program.serv.GetCommunesFromCP("38").Count);
            // Lower-case, unaccented "helene" still finds Sainte-Hélène, so the name search
            // matches part of the name regardless of case and accents.
            Assert.Equal("Sainte-Hélène", Assert.Single(Program.serv.GetCommunesFromName("helene")).Nom);
            cCommune lys = Program.serv.GetCommunesFromCode("31499_0");
            Assert.Equal(163, lys.Zmin);
            Assert.Equal("C2", lys.Neige);
            Assert.Equal("2", lys.Vent);
            Program.serv.Close();

            // Une ligne fautive en cours de fichier arrête l'import et laisse la table telle qu'elle était.
            string fichier = Path.Combine(Program.serv.appFolder, "communes.csv");
            File.WriteAllText(fichier, Entete + "74056;Chamonix-Mont-Blanc;74056;74400;74;Le Mont-Blanc;1000500;6545200;995;4807;4;E;2\n"
                + "31499;Saint-Lys;31499;31470;31;Léguevin\n");
            // The second row stops after six columns. The Chamonix row before it is valid, yet it
            // never reaches the table.
            Exception ex = Assert.Throws<Exception>(() => Program.serv.InitBase(fichier));
            Assert.Contains("Nombre de colonnes", ex.Message);
            Program.serv.Open();
            Assert.Equal(2, Program.serv.GetCommunesFromCP("38").Count);
            Assert.Empty(Program.serv.GetCommunesFromCP("74400"));
            Program.serv.Close();
        }

        [Fact]
        public void LeCodePostalDonneLaListeEtLaCommuneChoisieFixeLAltitude()
        {
            ImporteCommunes("31499;Saint-Lys;31499;31470;31;Léguevin;553600;6265900;163;229;1;C2;2\n"
                + "31187;Fonsorbes;31187;31470;31;Plaisance-du-Touch;560700;6268900;165;262;1;C2;2\n");
            using (FormProjet f = new FormProjet())
            {
                // Setting the text fills cbVille with the communes of that postal code, here both
                // rows.
                f.txtCP.Text = "31470";
                Assert.Equal(2, f.cbVille.Items.Count);

                // Saint-Lys is first in the file but second in the list. Selecting it sets the
                // form's commune and copies its Zmin into the altitude box.
                f.cbVille.SelectedIndex = 1;

                Assert.Equal("Saint-Lys", f._commune.Nom);
                Assert.Equal(163, f.numAltitude.Value);
            }
            Program.serv.Close();
        }
    }
}
