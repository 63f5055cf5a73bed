/*
 * Event handlers for the project form. Almost every input change calls NotSaved, which clears
 * Saved so that FormProjet_FormClosing asks whether to save. Ouvre loads a project through
 * Program.serv and LoadProjet. Save and SaveAs write the project built by AffecteProjet to
 * _filename, asking for a path when it is empty. Print and the tab control both run Calculs: Print
 * first, then it prints only if no error was reported, while choosing a tab past index 1 runs it
 * only after that tab passes validation. Grid handlers clear selections and reformat on resize,
 * and key handlers forward Ctrl+X/C/V to text boxes and turn '.' into the culture's decimal
 * separator.
 */
namespace EuroCodes
{
	using EuroCodes.Modele;
	using System;
	using System.Windows.Forms;

    public partial class FormProjet : Form
    {
        /// <summary>
        /// Converts the slope in percent to an angle in degrees with atan(p/100)·180/π. For
        /// example, 100 % gives atan(1) = π/4, which is 45°. The saisieAngle flag stays true while
        /// numA2 is written, so this handler does nothing if it runs again during that write.
        /// </summary>
        private void numPercent2_ValueChanged(object sender, EventArgs e)
        {
            NotSaved();
            if (!saisieAngle)
            {
                saisieAngle = true;
                try
                {
                    // A NumericUpDown throws when Value falls outside its Minimum/Maximum; the
                    // catch turns that into a message and numA2 keeps its previous value.
                    numA2.Value = new Decimal(180.0 * Math.Atan((double)numPercent2.Value / 100.0) / Math.PI);
                }
                catch
                {
                    MessageBox.Show("Valeur incohérente ");
                }
                // This line is reached whether or not the assignment failed, because the catch
                // swallows the exception, so the flag is never left set.
                saisieAngle = false;
            }

        }
        private void cbOuvertures_SelectedIndexChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        /// <summary>
        /// Stores the path before loading, so _filename holds it even if LoadProjet throws. Any
        /// failure from the service or from filling the form is shown to the user and reported as
        /// false.
        /// </summary>
        public bool Ouvre(string filename)
        {
            this._filename = filename;
            try
            {
                cProjet ouvrage = Program.serv.LoadProject(this._filename);
                LoadProjet(ouvrage);
            }
            catch (Exception exception)
            {
                MessageBox.Show("Erreur : " + exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// An empty _filename means the project has never been named, so a .prj dialog is shown. If
        /// it is cancelled, the name stays empty, nothing is written, Saved is left unchanged, and
        /// false is returned.
        /// </summary>
        public bool Save()
        {
            if (this._filename == "")
            {
                SaveFileDialog pSave = new SaveFileDialog();
                pSave.Filter = "Fichier Projet (*.prj)|*.prj";
                if (pSave.ShowDialog() == DialogResult.OK)
                {
                    this._filename = pSave.FileName;
                }
            }
            if (this._filename != "")
            {
                // The window title shows the full path of the file being written.
                this.Text = this._filename;
                // A failed write leaves the form unsaved, so closing it still offers to save.
                this.Saved = Program.serv.SaveProject(this.AffecteProjet(), this._filename);
                return this.Saved;
            }
            return false;
        }

        /// <summary>
        /// Clearing the name forces Save to show the file dialog; a cancelled dialog gives the
        /// project its former name back.
        /// </summary>
        public bool SaveAs()
        {
            string ancien = this._filename;
            this._filename = "";
            // When the dialog is cancelled, Save returns false, and the check below restores the
            // previous path.
            bool ok = this.Save();
            if (this._filename == "")
                this._filename = ancien;
            return ok;
        }

        /// <summary>
        /// Tells the MDI parent that this form is now active. If MdiParent is null or is not an
        /// MDIParentMain, the cast or the call throws, and the handler shows a message instead of
        /// letting the error escape.
        /// </summary>
        private void FormProjet_Enter(object sender, EventArgs e)
        {
            try
            {
                ((MDIParentMain)base.MdiParent).SetActif(this);

            }
            catch (Exception exception1)
            {
                MessageBox.Show("FormProjet_Enter erreur : " + exception1.Message);
            }
        }

        /// <summary>
        /// Each of these focus handlers passes its own control to SelectValue.
        /// </summary>
        private void numA2_Enter(object sender, EventArgs e)
        {
            SelectValue(sender);
        }

        private void numPercent2_Enter(object sender, EventArgs e)
        {
            SelectValue(sender);
        }

        private void numCoeffObstruction_Enter(object sender, EventArgs e)
        {
            SelectValue(sender);
        }

        private void numAref_Enter(object sender, EventArgs e)
        {
            SelectValue(sender);
        }

        /// <summary>
        /// Runs Calculs first so that the printed results match the current inputs rather than an
        /// earlier calculation.
        /// </summary>
        public void Print()
        {
            try
            {            
				Calculs();
                // A failed calculation has shown its error; nothing is printed from stale results.
                if (_EuroCodes.ErreurMessage != "")
                    return;
                // The service gets a project freshly built from the form by AffecteProjet,
                // together with the _EuroCodes results that Calculs just filled.
                Program.serv.PrintProject(this.AffecteProjet(), _EuroCodes);
            }
            catch (Exception exception)
            {
                MessageBox.Show("Erreur : " + exception.Message);
            }
        }

        private void label41_Click(object sender, EventArgs e)
        {

        }

        private void gridVentZones_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Clears the selection in gridCombinaisonELS1 each time it changes, so that no row stays
        /// highlighted in the results grid; the other SelectionChanged handlers do the same for
        /// their grids.
        /// </summary>
        private void gridCombinaisonELS_SelectionChanged(object sender, EventArgs e)
        {
            gridCombinaisonELS1.ClearSelection();
        }

        private void gridCombinaisonELU_SelectionChanged(object sender, EventArgs e)
        {
            gridCombinaisonELU1.ClearSelection();
        }

        private void tabPage5_Enter(object sender, EventArgs e)
        {

        }

        private void txtRefProjet_TextChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        /// <summary>
        /// The single place where the dirty flag is raised; all change handlers go through it.
        /// </summary>
        private void NotSaved()
        {
            Saved = false;
        }

        private void txtNomProjet_TextChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        private void txtAuteur_TextChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        private void dtDate_ValueChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        private void txtAdresse_TextChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        /// <summary>
        /// Each keystroke in the postal code queries Program.serv again and rebuilds the town list,
        /// so cbVille only offers towns that match the current text.
        /// </summary>
        private void txtCP_TextChanged(object sender, EventArgs e)
        {
            NotSaved();
            cbVille.Items.Clear();
            cbVille.Items.AddRange(Program.serv.GetCommunesFromCP(txtCP.Text).ToArray());
        }

        private void cbVille_SelectedIndexChanged(object sender, EventArgs e)
        {
            NotSaved();
            // Rebuilding the list can leave no selection (index -1), in which case there is no
            // item to cast and AffecteCommune is skipped.
            if (cbVille.SelectedIndex >= 0)
                AffecteCommune((cCommune)cbVille.SelectedItem);
        }

        private void cbCatTerrain_SelectedIndexChanged(object sender, EventArgs e)
        {
            NotSaved();
            // Assumes the selected item is a cCategorieTerrain and shows the picture that item
            // supplies for the chosen terrain category.
            picCatTerrain.Image = ((cCategorieTerrain)cbCatTerrain.SelectedItem).GetImage();
        }

        private void txtCommentaire_TextChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        private void numB_ValueChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        private void numD_ValueChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        private void numCoeffObstruction_ValueChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        private void numAref_ValueChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        private void numChargePerm_ValueChanged(object sender, EventArgs e)
        {
            NotSaved();
        }

        /// <summary>
        /// Only an unsaved project triggers the question, and only a Yes answer calls Save. The
        /// close then goes ahead whatever Save returns, because e.Cancel is never set.
        /// </summary>
        private void FormProjet_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.Saved)
            {
                if (MessageBox.Show("Voulez-vous enregistrer le projet ?", "Attention !", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.Save();
                }
            }
        }

        private void tabPage4_Click(object sender, EventArgs e)
        {

        }

        private void picResultat1_Click(object sender, EventArgs e)
        {

        }

        private void FormProjet_ResizeEnd(object sender, EventArgs e)
        {

        }

        private void FormProjet_Resize(object sender, EventArgs e)
        {
            
        }

        private void tabPageRes_Resize(object sender, EventArgs e)
        {
            // Re-lays out the wind results whenever the results tab changes size.
            this.formatResultatVent();
            
        }

        private void gridVentZones1_Resize(object sender, EventArgs e)
        {
            // The wind-zone grids pass false to FormatZones, while the ELS/ELU combination grids
            // pass true.
            this.FormatZones(gridVentZones1, false);
        }

        private void gridVentZones2_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            gridVentZones2.ClearSelection();
        }

        private void gridVentZones2_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridVentZones2, false);
        }

        private void gridVentZones3_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            gridVentZones3.ClearSelection();
        }

        private void gridVentZones3_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridVentZones3, false);
        }

        private void gridVentZones4_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            gridVentZones4.ClearSelection();
        }

        private void gridVentZones4_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridVentZones4, false);
        }

        private void gridCombinaisonELS_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridCombinaisonELS1, true);
        }

        private void gridCombinaisonELU_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridCombinaisonELU1, true);
        }

        private void gridVentZones2_SelectionChanged(object sender, EventArgs e)
        {
            gridVentZones2.ClearSelection();
        }

        private void gridVentZones3_SelectionChanged(object sender, EventArgs e)
        {
            gridVentZones3.ClearSelection();
        }

        private void gridVentZones4_SelectionChanged(object sender, EventArgs e)
        {
            gridVentZones4.ClearSelection();
        }

        private void gridCombinaisonELS2_SelectionChanged(object sender, EventArgs e)
        {
            gridCombinaisonELS2.ClearSelection();
        }

        private void gridCombinaisonELU2_SelectionChanged(object sender, EventArgs e)
        {
            gridCombinaisonELU2.ClearSelection();
        }

        private void gridCombinaisonELS3_SelectionChanged(object sender, EventArgs e)
        {
            gridCombinaisonELS3.ClearSelection();
        }

        private void gridCombinaisonELU3_SelectionChanged(object sender, EventArgs e)
        {
            gridCombinaisonELU3.ClearSelection();
        }

        private void gridCombinaisonELS4_SelectionChanged(object sender, EventArgs e)
        {
            gridCombinaisonELS4.ClearSelection();
        }

        private void gridCombinaisonELU4_SelectionChanged(object sender, EventArgs e)
        {
            gridCombinaisonELU4.ClearSelection();
        }

        private void label44_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Tabs 0 and 1 need no check. For a later tab, for example index 3, CheckValidationTab(3)
        /// must succeed before Calculs runs; otherwise the form goes back to tab 0. That nested
        /// change does not loop, because 0 is not greater than 1.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedIndex > 1)
            {
                if (this.CheckValidationTab(tabControl1.SelectedIndex))
                    this.Calculs();
                else
                    tabControl1.SelectedIndex = 0;
            }
        }

        private void txtRefProjet_KeyUp(object sender, KeyEventArgs e)
        {
            CopierColler(sender, e);
        }
        /// <summary>
        /// Handles the clipboard shortcuts on key-up by acting on the sender as a TextBox. KeyData
        /// includes the modifier keys, so only an exact Ctrl+X, Ctrl+C or Ctrl+V matches; with
        /// Ctrl+Shift+C, for example, nothing happens. The three tests are independent, and at most
        /// one can match.
        /// </summary>
        private void CopierColler(object sender, KeyEventArgs e)
        {
            if (e.KeyData == (Keys.X | Keys.Control))
            {
                ((TextBox)sender).Cut();
            }
            if (e.KeyData == (Keys.C | Keys.Control))
            {
                ((TextBox)sender).Copy();
            }
            if (e.KeyData == (Keys.V | Keys.Control))
            {
                ((TextBox)sender).Paste();
            }
        }

        private void txtNomProjet_KeyUp(object sender, KeyEventArgs e)
        {
            CopierColler(sender, e);
        }

        private void txtRefProjet_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void txtNomProjet_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void txtAuteur_KeyUp(object sender, KeyEventArgs e)
        {
            CopierColler(sender, e);
        }

        private void txtAdresse_KeyUp(object sender, KeyEventArgs e)
        {
            CopierColler(sender, e);
        }

        private void txtCP_KeyUp(object sender, KeyEventArgs e)
        {
            CopierColler(sender, e);
        }

        private void cbVille_KeyUp(object sender, KeyEventArgs e)
        {
            CopierColler(sender, e);
        }

        private void txtCommentaire_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void txtCommentaire_KeyUp(object sender, KeyEventArgs e)
        {
            CopierColler(sender, e);
        }

        private void numHauteur_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void numHauteur_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        /// <summary>
        /// Rewrites a typed '.' as the first character of the current culture's decimal separator;
        /// all other keys pass through unchanged. Under a culture whose separator is ',', typing
        /// "2.5" enters "2,5", so the numeric field can parse it.
        /// </summary>
        private void ManageDecimalSep(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                // KeyChar can be assigned in KeyPress, so the control receives the replacement
                // character instead of the one typed.
                e.KeyChar = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray()[0];
            }
        }

        private void numB_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numD_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numA_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numPercent_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numA2_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numPercent2_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numCoeffObstruction_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numAref_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numChargePerm_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numVentCdir_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numVentCo_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numVentCSaison_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        private void numVentZo_KeyPress(object sender, KeyPressEventArgs e)
        {
            ManageDecimalSep(sender, e);
        }

        /// <summary>
        /// While initValue is true, a value change only marks the project unsaved; setNeigeParam
        /// runs only for changes made outside that flag.
        /// </summary>
        private void numNeigeCe_ValueChanged_1(object sender, EventArgs e)
        {
            NotSaved();
            if (!initValue)
            {
                setNeigeParam();
            }
        }

        /// <summary>
        /// Same rule as for Ce: Ct changes call setNeigeParam only when initValue is false.
        /// </summary>
        private void numNeigeCt_ValueChanged_1(object sender, EventArgs e)
        {
            NotSaved();
            if (!initValue)
            {
                setNeigeParam();
            }
        }

        private void tabPage5_Resize(object sender, EventArgs e)
        {
            // Resizing this tab also re-lays out the wind results, through the same call as
            // tabPageRes_Resize.
            this.formatResultatVent();
        }

        private void tabPageRes_Click(object sender, EventArgs e)
        {

        }

        private void gridCombinaisonELS2_Resize(object sender, EventArgs e)
        {
            // The combination grids for sets 2 to 4 are formatted with true, like
            // gridCombinaisonELS1 and gridCombinaisonELU1.
            this.FormatZones(gridCombinaisonELS2, true);
        }

        private void gridCombinaisonELU2_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridCombinaisonELU2, true);
        }

        private void gridCombinaisonELS3_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridCombinaisonELS3, true);
        }

        private void gridCombinaisonELU3_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridCombinaisonELU3, true);
        }

        private void gridCombinaisonELS4_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridCombinaisonELS4, true);
        }

        private void gridCombinaisonELU4_Resize(object sender, EventArgs e)
        {
            this.FormatZones(gridCombinaisonELU4, true);
        }
        /// <summary>
        /// The components container is released only when disposing is true, meaning a call from
        /// Dispose rather than from a finalizer, and only if it exists. Base disposal then always
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
