using System;
using System.Windows.Forms;

namespace EuroCodes
{
    /// <summary>
    /// Fenêtre principale : conteneur MDI des projets et menus de l'application.
    /// </summary>
    public class MDIParentMain : Form
    {
        FormProjet _actif;

        public MDIParentMain()
        {
            Text = Program.AppName;
            IsMdiContainer = true;
            Size = new System.Drawing.Size(1100, 800);
            WindowState = FormWindowState.Maximized;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem fichier = new ToolStripMenuItem("&Fichier");
            // Sous Mono, passer d'un projet à l'autre ne déclenche ni FormProjet.Enter ni MdiChildActivate.
            fichier.DropDownOpening += (s, e) => SetActif(ActiveMdiChild as FormProjet);
            fichier.DropDownItems.Add("&Nouveau", null, Nouveau_Click);
            fichier.DropDownItems.Add("&Ouvrir...", null, Ouvrir_Click);
            fichier.DropDownItems.Add("&Enregistrer", null, (s, e) => _actif?.Save());
            fichier.DropDownItems.Add("Enregistrer &sous...", null, (s, e) => _actif?.SaveAs());
            fichier.DropDownItems.Add("&Imprimer", null, (s, e) => _actif?.Print());
            fichier.DropDownItems.Add("&Quitter", null, (s, e) => Close());
            ToolStripMenuItem outils = new ToolStripMenuItem("&Outils");
            outils.DropDownItems.Add("&Importer les communes...", null, Importer_Click);
            ToolStripMenuItem aide = new ToolStripMenuItem("&Aide");
            aide.DropDownItems.Add("&Glossaire", null, (s, e) => Program.serv.Glossaire());
            menu.Items.AddRange(new ToolStripItem[] { fichier, outils, aide });
            MainMenuStrip = menu;
            Controls.Add(menu);
        }

        /// <summary>
        /// Projet sur lequel agissent Enregistrer, Enregistrer sous et Imprimer.
        /// </summary>
        public void SetActif(FormProjet f)
        {
            _actif = f;
        }

        private void Nouveau_Click(object sender, EventArgs e)
        {
            FormProjet f = new FormProjet();
            f.MdiParent = this;
            f.Show();
            SetActif(f);
        }

        private void Ouvrir_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Fichier Projet (*.prj)|*.prj";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            FormProjet f = new FormProjet();
            f.MdiParent = this;
            if (f.Ouvre(dlg.FileName))
            {
                f.Text = dlg.FileName;
                f.Show();
                SetActif(f);
            }
            else
                f.Dispose();
        }

        private void Importer_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Fichier des communes (*.csv;*.txt)|*.csv;*.txt|Tous les fichiers (*.*)|*.*";
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                Program.serv.InitBase(dlg.FileName);
                MessageBox.Show("Import des communes terminé.", "Communes");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erreur : " + ex.Message);
            }
            // InitBase ferme la base : elle est rouverte pour les projets.
            Program.serv.Open();
        }
    }
}
