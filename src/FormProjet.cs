/*
 * Runs a tabbed WinForms entry form for a wind and snow load project: the user enters the project
 * identity, address, commune, altitude, terrain category and building geometry, and each step is
 * checked before the next tab opens. Calculs copies the controls into a new cProjet through
 * AffecteProjet, hands it to the shared _EuroCodes calculator, runs Calcule and then
 * chargeResultats fills the result grids, text boxes, pictures and coefficient fields. Once a
 * first calculation exists, editing a wind or snow coefficient writes it into _EuroCodes.Vent or
 * _EuroCodes.Neige, recalculates and reloads all results. Two flags keep handlers from feeding
 * back: initValue stops coefficient writes made by code from recalculating, and saisieAngle stops
 * the angle and slope-percent fields from updating each other in a loop.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;

using EuroCodes.Modele;

namespace EuroCodes
{
	/// <summary>
	/// Formulaire de gestion des projets
	/// </summary>
	public partial class FormProjet : Form
	{
		/// <summary>
		/// Set only by AffecteCommune or LoadProjet; while it is null, CheckValidationTab refuses
		/// every tab after the first.
		/// </summary>
		internal cCommune _commune;
		/// <summary>
		/// One calculator for the life of the form: Calculs gives it each new project, while
		/// setVentParam and setNeigeParam change its Vent and Neige objects in place and
		/// recalculate.
		/// </summary>
		internal cCalculEuroCode _EuroCodes = new cCalculEuroCode();
		internal string _filename = "";
		/// <summary>
		/// Set to true at construction and at the end of LoadProjet; the change handlers call
		/// NotSaved.
		/// </summary>
		internal bool Saved;
		/// <summary>
		/// True while code writes the coefficient fields in LoadProjet and chargeResultats, so
		/// their ValueChanged handlers skip setVentParam and setNeigeParam; otherwise every such
		/// write would recalculate and reload the results again in the middle of a reload.
		/// </summary>
		private bool initValue;
		/// <summary>
		/// Set while one angle handler writes its partner field (numA and numPercent, numA2 and
		/// numPercent2), so the partner's handler returns at once instead of writing back.
		/// </summary>
		private bool saisieAngle;

		public FormProjet()
		{
			InitializeComponent();
			// The items are cCategorieTerrain objects: AffecteProjet casts SelectedItem back to
			// that type, and LoadProjet matches them by id.
			cbCatTerrain.Items.AddRange(_EuroCodes.GetCategorieTerrain().ToArray());
			// A scratch building is used only for labels: stepping Typebatiment through 0, 1 and 2
			// makes each combo index equal the type number that AffecteProjet stores from
			// SelectedIndex.
			cBatiment bat = new cBatiment();
			for (bat.Typebatiment = 0; bat.Typebatiment < 3; bat.Typebatiment++)
				cbTypeBatiment.Items.Add(bat.GetTypeToiture());
			// Same idea for openings: indexes 0 and 1 are the Ouvertures values.
			for (bat.Ouvertures = 0; bat.Ouvertures < 2; bat.Ouvertures++)
				cbOuvertures.Items.Add(bat.GetOuvertures());
			// Nothing has been entered yet, so no change is pending.
			Saved = true;
		}

		/// <summary>
		/// Orientations offered for the roof type: 0°, 90° and 180° for type 0, 0° for type 1,
		/// 0° and 90° for type 2, in the index order GetOrientationVent reads.
		/// </summary>
		private void ChargeOrientation(int type)
		{
			// Clearing the items resets the selection to -1, so after a roof type change the
			// orientation has to be picked again; CheckValidationTab(2) enforces this.
			cbOrientation.Items.Clear();
			cbOrientation.Items.Add("0°");
			if (type != 1)
				cbOrientation.Items.Add("90°");
			if (type == 0)
				cbOrientation.Items.Add("180°");
		}

		/// <summary>
		/// The altitude starts at the commune's Zmin, inside the range CheckValidationTab requires.
		/// </summary>
		internal void AffecteCommune(cCommune c)
		{
			_commune = c;
			numAltitude.Value = c.Zmin;
		}

		/// <summary>
		/// tab is the index of the tab being opened, and the checks add up: 1 or more checks the
		/// site page, 2 or more also checks the building page. The first failing check shows a
		/// warning and returns false. For example, going from tab 0 to tab 1 checks only the
		/// commune, altitude and terrain category.
		/// </summary>
		private bool CheckValidationTab(int tab)
		{
			if (tab >= 1)
			{
				if (_commune == null)
				{
					MessageBox.Show("Vous devez selectionner une commune dans la liste déroulante !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// Both bounds are inclusive: with Zmin 150 and Zmax 300, the values 150 and 300
				// pass and 301 fails.
				if (numAltitude.Value < (decimal)_commune.Zmin || numAltitude.Value > (decimal)_commune.Zmax)
				{

					MessageBox.Show("L'altitude n'est pas comprise dans la plage de la commune !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				if (cbCatTerrain.SelectedIndex < 0)
				{
					MessageBox.Show("Vous devez sélectionner la catégorie du terrain !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				
			}
			
			if (tab >= 2)
			{

				if (cbTypeBatiment.SelectedIndex < 0)
				{
					MessageBox.Show("Vous devez selectionner le type de batiment !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				if (cbOrientation.SelectedIndex < 0)
				{
					MessageBox.Show("Vous devez selectionner l'orientation du batiment !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// Openings and, further on, Aref are not required for building type 1.
				if (cbOuvertures.SelectedIndex < 0 && cbTypeBatiment.SelectedIndex != 1)
				{
					MessageBox.Show("Vous devez selectionner les ouvertures du batiment !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// The accepted height is the interval (0, 200]: 0 fails and 200 passes.
				if ((numHauteur.Value <= 0) || (numHauteur.Value > 200))
				{
					MessageBox.Show("La hauteur du batiment n'est pas correcte !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// ControleAngles applies an angle range that depends on the selected building
				// type.
				if (! ControleAngles())
				{
					MessageBox.Show("Les angles doivent être compris entre 5° et 75° ou -45° et -5° !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				// Only an exact zero is rejected here; any other value held by the control passes.
				if (numD.Value == 0)
				{
					MessageBox.Show("La dimension d n'est pas correcte !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				if (numB.Value == 0)
				{
					MessageBox.Show("La dimension b n'est pas correcte !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				if (numAref.Value == 0 && cbTypeBatiment.SelectedIndex != 1)
				{
					MessageBox.Show("La valeur Aref n'est pas correcte !", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

			}
		

            return true;
		}

		/// <summary>
		/// La MAJ des orientations de vents utilise 0 = Nord, 90 = Est, 180 = Sud
		/// Les cbOrientation sont spécifiées en cohérence avec les visuels. mais ce sont des index donc il faut traduire.
		/// Cela a l'avantage d'autoriser une future flexibilité aux orientations.
		/// </summary>
//	0° = Faitage Est Ouest / 90° = Faitage Nord Sud	
		private int GetOrientationVent()
		{
			// Index 0, 1 or 2 maps to 0, 90 or 180 degrees. No selection (-1) falls through to 0.
			if (cbOrientation.SelectedIndex == 0)
				return 0;
		
			if (cbOrientation.SelectedIndex == 1)
				return 90;

			if (cbOrientation.SelectedIndex == 2)
				return 180;

			return 0;
		}

		/// <summary>
		/// Inverse of GetOrientationVent. A value other than 0, 90 or 180 leaves the current
		/// selection as it is.
		/// </summary>
		private void SetOrientationVent(int o)
		{
			if (o == 0)
				cbOrientation.SelectedIndex = 0;

			if (o == 90)
				cbOrientation.SelectedIndex = 1;

			if (o == 180)
				cbOrientation.SelectedIndex = 2;
		}

        /// <summary>
        /// Builds a new cProjet from the current control values each time it is called. It does no
        /// validation of its own.
        /// </summary>
        private cProjet AffecteProjet()
		{
			cProjet p = new cProjet();
			p.Ref = txtRefProjet.Text;
			p.Nom = txtNomProjet.Text;
			p.Auteur = txtAuteur.Text;
			p.DateCreation = dtDate.Value;
			p.Adresse = txtAdresse.Text;
			p.CP = txtCP.Text;
			p.Ville = cbVille.Text;
			// The comment is stored on one line with "¤" in place of each line break, e.g. "a" +
			// NewLine + "b" becomes "a¤b"; LoadProjet turns it back.
			p.Commentaires = txtCommentaire.Text.Replace(Environment.NewLine, "¤");
			p.Commune = _commune;
			// The cast to int truncates the decimal, e.g. 152.7 is stored as 152.
			p.Altitude = (int)numAltitude.Value;

			cBatiment bat = new cBatiment();
			// The combo index is stored as the type directly, or -1 when nothing is selected.
			bat.Typebatiment = cbTypeBatiment.SelectedIndex;
			bat.OrientationVent = GetOrientationVent();
			bat.Ouvertures = cbOuvertures.SelectedIndex;
			bat.HauteurFaitage = (double)numHauteur.Value;
			bat.b = (double)numB.Value;
			bat.d = (double)numD.Value;
			bat.Angle1 = (double)numA.Value;
			// Types 0, 1 and 2 are the three entries loaded in the constructor, so for any
			// selected type Angle2 equals Angle1; numA2 is read only when the index is outside
			// them, such as -1.
			if ((bat.Typebatiment == 0) || (bat.Typebatiment == 1) || (bat.Typebatiment == 2))
				bat.Angle2 = (double)numA.Value; // AVEC et SANS : souvent également utilisés
		    else
				bat.Angle2 = (double)numA2.Value;

			bat.CoefObstruction = (double)numCoeffObstruction.Value;
			bat.Aref = (double)numAref.Value;
			bat.ChargePermanente = (double)numChargePerm.Value;
			p.Batiment = bat;

			p.CategorieTerrain = ((cCategorieTerrain)cbCatTerrain.SelectedItem);

			// coef de direction recommandé à 1 dans l'application civile
			// https://www.eurocodes.fr/guide-utilisateur/rt2012/neige-et-vent/neige/facteur-d-exposition-de-la-construction-ce/
			p.VentCoefDirection = (double)numVentCdir.Value;
			// In each coefficient field below, a 0 means "not entered" and is replaced by a
			// default before calculation, e.g. numVentCdir at 0 gives VentCoefDirection 1.
			// chargeResultats later writes the values that were actually used back into these
			// fields.
			if (p.VentCoefDirection == 0)
				p.VentCoefDirection = 1; // valeur par défaut

			p.VentCoefOrographie = (double)numVentCo.Value;
			if (p.VentCoefOrographie == 0)
				p.VentCoefOrographie = 1; // valeur par défaut

			// coef saisonnier à 1 en france https://www.eurocodes.fr/vent/facteur-saisonnier-csaison/
			p.VentCoefSaison = (double)numVentCSaison.Value;
			if (p.VentCoefSaison == 0)
				p.VentCoefSaison = 1; // valeur par défaut

		    // valeur z0 (rugosité)
			// https://www.eurocodes.fr/eurocodes/eurocode-1-actions-sur-les-structures/vent
			p.VentCoefRugosite = (double)numVentZo.Value;
			if (p.VentCoefRugosite == 0)
				p.VentCoefRugosite = p.CategorieTerrain.z0; // valeur par défaut issue de la catégorie de terrain

			// Valeurs des coef neige de la valeur de la DTR2018
			p.NeigeCoefExposition = (double)numNeigeCe.Value;
			// https://www.eurocodes.fr/neige/ce-coefficient-dexposition-neige-vent/
			if (p.NeigeCoefExposition == 0)
				p.NeigeCoefExposition = 1;

			// https://www.eurocodes.fr/eurocode-1-partie-1-3-actions-sur-les-structures-actions-generales-charges-de-neige/
			p.NeigeCoefThermique = (double)numNeigeCt.Value;
			if (p.NeigeCoefThermique == 0)
				p.NeigeCoefThermique = 1;

			return p;
		}

		/// <summary>
		/// Fills every control from a saved project. The order of the steps matters: the type is
		/// set before the orientation, and the coefficient fields are written under initValue.
		/// Saved is reset at the end.
		/// </summary>
		private void LoadProjet(cProjet _proj)
		{
			txtRefProjet.Text = _proj.Ref;
			txtNomProjet.Text = _proj.Nom;
			txtAuteur.Text = _proj.Auteur;
			dtDate.Value = _proj.DateCreation;

			// en mode démo et pour conserver toujours la même valeur
		    // on pré-affecte la commune présente dans le fichier de recherche qui est forcement présente
	
			if (Program.demo)
			{
				txtAdresse.Text = "12 Rue de l'Exemple";
				txtCP.Text = "31470";
				cbVille.Text = "Saint-Lys";
				this._commune = Program.serv.GetCommunesFromName("Saint-Lys")[0];
				AffecteCommune(_commune);

				txtAdresse.Enabled = false;
				txtCP.Enabled = false;
				cbVille.Enabled = false;
			}
			else
			{
				txtAdresse.Text = _proj.Adresse;
				txtCP.Text = _proj.CP;
				cbVille.Text = _proj.Ville;
				// Assigned directly rather than through AffecteCommune, so the stored altitude is
				// not reset to the commune's Zmin.
				this._commune = _proj.Commune;
			}
			txtCommentaire.Text = _proj.Commentaires.Replace("¤", Environment.NewLine);
			numAltitude.Value = (decimal)_proj.Altitude;

			if (_proj.Batiment != null) // valeur en dur testée en debut d'ecran mais garde tout de même la condition.
			{
				// Setting the index raises cbTypeBatiment_SelectedIndexChanged, which rebuilds the
				// orientation list and clears its selection, so SetOrientationVent must come after
				// this line.
				cbTypeBatiment.SelectedIndex = _proj.Batiment.Typebatiment;
				SetOrientationVent(_proj.Batiment.OrientationVent);
				cbOuvertures.SelectedIndex = _proj.Batiment.Ouvertures;
				numHauteur.Value = (decimal)_proj.Batiment.HauteurFaitage;
				numB.Value = (decimal)_proj.Batiment.b;
				numD.Value = (decimal)_proj.Batiment.d;
				// This raises numA_ValueChanged, which also updates numPercent and the
				// illustration.
				numA.Value = (decimal)_proj.Batiment.Angle1;
				// Angle2 is restored into numA2 only for type 2.
				if (_proj.Batiment.Typebatiment == 2) // toit en V
					numA2.Value = (decimal)_proj.Batiment.Angle2;
				numCoeffObstruction.Value = (decimal)_proj.Batiment.CoefObstruction;
				numAref.Value = (decimal)_proj.Batiment.Aref;
				numChargePerm.Value = (decimal)_proj.Batiment.ChargePermanente;
			}

			// Matched by id rather than by object reference. If no id matches, the current
			// selection is left unchanged.
			for (int i = 0; i < cbCatTerrain.Items.Count; i++)
				if (((cCategorieTerrain)cbCatTerrain.Items[i]).id == _proj.CategorieTerrain.id)
				{
					cbCatTerrain.SelectedIndex = i;
					break;
				}

			// il faut éviter d'executer les chargements des dépendances suite aux num.Value
			initValue = true;
			numVentCdir.Value = (decimal)_proj.VentCoefDirection;
			numVentCo.Value = (decimal)_proj.VentCoefOrographie;
			numVentCSaison.Value = (decimal)_proj.VentCoefSaison;
			numVentZo.Value = (decimal)_proj.VentCoefRugosite;
			numNeigeCe.Value = (decimal)_proj.NeigeCoefExposition;
			numNeigeCt.Value = (decimal)_proj.NeigeCoefThermique;
			initValue = false;

			// The control writes above call NotSaved, so this marks the freshly loaded project as
			// unchanged.
			Saved = true;
		}

		/// <summary>
		/// Ranges are inclusive and depend on the type: type 0 accepts 5 to 75, type 1 accepts 0 to
		/// 30, type 2 accepts 5 to 75 or -45 to -5. With no type selected it returns false. For
		/// type 2, -10 passes while 0 and 4 fail.
		/// </summary>
		private bool ControleAngles()
		{
			if (cbTypeBatiment.SelectedIndex == 0)
			{
				if (numA.Value >= 5 && numA.Value <= 75)
					return true;
				else
					return false;
			}

			if (cbTypeBatiment.SelectedIndex == 1)
			{
				if (numA.Value >= 0 && numA.Value <= 30)
					return true;
				else
					return false;
			}

			if (cbTypeBatiment.SelectedIndex == 2)
			{
				if ((numA.Value >= 5 && numA.Value <= 75) || (numA.Value >= -45 && numA.Value <= -5))
					return true;
				else
					return false;
			}

			return false;
		}

		/// <summary>
		/// The pipeline stops at the first step that fails and shows the calculator's
		/// ErreurMessage; results are displayed only when both assignment and calculation succeed.
		/// </summary>
		private void Calculs()
		{
			cProjet proj = AffecteProjet();
			if (! _EuroCodes.AffecteProjet(proj))
			{
				MessageBox.Show(_EuroCodes.ErreurMessage);
				return;
			}

			if (! _EuroCodes.Calcule())
			{
				MessageBox.Show(_EuroCodes.ErreurMessage);
				return;
			}
		
		    chargeResultats();
		}

		/// <summary>
		/// Validates the tab about to be opened; for example, from tab 1 it calls
		/// CheckValidationTab(2), which checks tab 1's fields again as well. Nothing happens on the
		/// last tab.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			if (CheckValidationTab(tabControl1.SelectedIndex+1) == false)
				return;

			if (tabControl1.SelectedIndex + 1 < tabControl1.TabCount)
				tabControl1.SelectedIndex++;
		}

		/// <summary>
		/// Going back needs no validation.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			if (tabControl1.SelectedIndex > 0)
				tabControl1.SelectedIndex--;
		}

		private void panel1_Paint(object sender, PaintEventArgs e)
		{

		}

		/// <summary>
		/// A new roof type changes which orientations exist, so the list is rebuilt before the
		/// picture is reloaded.
		/// </summary>
		private void cbTypeBatiment_SelectedIndexChanged(object sender, EventArgs e)
		{
			NotSaved();
			ChargeOrientation(cbTypeBatiment.SelectedIndex);

			ChargeIllustrationBatiment();
		}

		private void cbOrientation_SelectedIndexChanged(object sender, EventArgs e)
		{
			NotSaved();
			ChargeIllustrationBatiment();
		}

		/// <summary>
		/// Images are read from "visuels" under the program folder (Program.serv.appFolder), named
		/// by type, orientation and, for type 2, the sign of numA. A missing file throws; the
		/// message is shown and the previous image stays.
		/// </summary>
		private void ChargeIllustrationBatiment()
		{
			string pathVisuels = Program.serv.appFolder;
			Image ancienne = picIllustation.Image;
			try
			{
				if (!pathVisuels.EndsWith("/"))
					pathVisuels += "/";
				pathVisuels += "visuels/";

				// If the type or the orientation has no matching branch (e.g. nothing is
				// selected), no file is loaded and the previous image stays.
				if (cbTypeBatiment.SelectedIndex == 0)
				{
					if (cbOrientation.SelectedIndex == 0)
						picIllustation.Image = Image.FromFile(pathVisuels + "1ve0.png");
					if (cbOrientation.SelectedIndex == 1)
						picIllustation.Image = Image.FromFile(pathVisuels + "1ve90.png");
					if (cbOrientation.SelectedIndex == 2)
						picIllustation.Image = Image.FromFile(pathVisuels + "1ve180.png");
				}

				if (cbTypeBatiment.SelectedIndex == 1)
					picIllustation.Image = Image.FromFile(pathVisuels + "1vi0.png");

				if (cbTypeBatiment.SelectedIndex == 2)
				{
					// For type 2 the sign of numA selects the "neg" images, matching the negative
					// range that ControleAngles accepts for that type.
					if (numA.Value >= 0)
					{
						if (cbOrientation.SelectedIndex == 0)
							picIllustation.Image = Image.FromFile(pathVisuels + "2ve0.png");
						if (cbOrientation.SelectedIndex == 1)
							picIllustation.Image = Image.FromFile(pathVisuels + "2ve90.png");
					}
					else
					{
						if (cbOrientation.SelectedIndex == 0)
							picIllustation.Image = Image.FromFile(pathVisuels + "2ve0neg.png");
						if (cbOrientation.SelectedIndex == 1)
							picIllustation.Image = Image.FromFile(pathVisuels + "2ve90neg.png");
					}
				}
				// The image replaced, if any, is released with its file.
				if (ancienne != null && ancienne != picIllustation.Image)
					ancienne.Dispose();
			}
			catch (System.Exception e)
			{
				MessageBox.Show("Erreur : " + e.Message);
			}
		}

		/// <summary>
		/// Loads one result picture per orientation that the type has, scaled by
		/// Program.serv.GetImage to each box. Boxes the type does not use, such as picResultat3 for
		/// types 1 and 2, keep their old image. picResultat4 is not assigned here, so whatever
		/// image it holds is copied as is. Each combined-result box then shows the same Image
		/// object as its wind-result box.
		/// </summary>
		private void ChargeIllustrationResultat()
		{
			string pathVisuels = Program.serv.appFolder;
			try
			{
				if (!pathVisuels.EndsWith("/"))
					pathVisuels += "/";
				pathVisuels += "visuels/";

				if (cbTypeBatiment.SelectedIndex == 0)
				{
					picResultat1.Image = Program.serv.GetImage(pathVisuels + "1ve0_res.png", picResultat1.Width, picResultat1.Height);
					picResultat2.Image = Program.serv.GetImage(pathVisuels + "1ve90_res.png", picResultat2.Width, picResultat2.Height);
					picResultat3.Image = Program.serv.GetImage(pathVisuels + "1ve180_res.png", picResultat3.Width, picResultat3.Height);
					picResultatNeige.Image = Program.serv.GetImage(pathVisuels + "1ve0_resneige.png", picResultatNeige.Width, picResultatNeige.Height);
				}

				if (cbTypeBatiment.SelectedIndex == 1)
				{
					picResultat1.Image = Program.serv.GetImage(pathVisuels + "1vi0_res.png", picResultat1.Width, picResultat1.Height);
					picResultatNeige.Image = Program.serv.GetImage(pathVisuels + "1vi0_resneige.png", picResultatNeige.Width, picResultatNeige.Height);
				}

				if (cbTypeBatiment.SelectedIndex == 2)
				{
					if (numA.Value >= 0)
					{
						picResultat1.Image = Program.serv.GetImage(pathVisuels + "2ve0_res.png", picResultat1.Width, picResultat1.Height);
						picResultat2.Image = Program.serv.GetImage(pathVisuels + "2ve90_res.png", picResultat2.Width, picResultat2.Height);
						picResultatNeige.Image = Program.serv.GetImage(pathVisuels + "2ve0_resneige.png", picResultatNeige.Width, picResultatNeige.Height);
					}
					else
					{
						picResultat1.Image = Program.serv.GetImage(pathVisuels + "2ve0neg_res.png", picResultat1.Width, picResultat1.Height);
						picResultat2.Image = Program.serv.GetImage(pathVisuels + "2ve90neg_res.png", picResultat2.Width, picResultat2.Height);
						picResultatNeige.Image = Program.serv.GetImage(pathVisuels + "2ve0neg_resneige.png", picResultatNeige.Width, picResultatNeige.Height);
					}
				}

				picResultatCombines1.Image = picResultat1.Image;
				picResultatCombines2.Image = picResultat2.Image;
				picResultatCombines3.Image = picResultat3.Image;
				picResultatCombines4.Image = picResultat4.Image;
			}
			catch (System.Exception e)
			{
				MessageBox.Show("Erreur : " + e.Message);
			}
		}

		/// <summary>
		/// Converts the angle in degrees to a percent slope, tan(angle) × 100: 45° gives 100 and
		/// 30° gives about 57.7. Angles of 90° or more in absolute value are skipped. A result that
		/// numPercent cannot hold throws, and the message is shown. The picture is reloaded because
		/// the sign of the angle selects the type 2 images.
		/// </summary>
		private void numA_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();

			if (!saisieAngle)
			{
				saisieAngle = true;
				try
				{
					if (Math.Abs(numA.Value) < 90)
						numPercent.Value = (decimal)Math.Tan((double)numA.Value * Math.PI / 180) * 100;
				}
				catch
				{
					MessageBox.Show("Valeur incohérente ");
				}
				ChargeIllustrationBatiment();
				saisieAngle = false;
			}

		}

		private void numPercent_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();

			if (!saisieAngle)
			{
				saisieAngle = true;
				try
				{
					// The inverse conversion, atan(percent / 100) in degrees: 100 gives 45° and
					// -100 gives -45°.
					numA.Value = (decimal)(Math.Atan((double)numPercent.Value / 100) * 180 / Math.PI);
				}
				catch
				{
					MessageBox.Show("Valeur incohérente ");
				}
				ChargeIllustrationBatiment();
				saisieAngle = false;
			}
		}

		private void tabPage2_Click(object sender, EventArgs e)
		{

		}

		private void numAltitude_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();
		}

		private void numAltitude_Enter(object sender, EventArgs e)
		{
			SelectValue(sender);
		}

		/// <summary>
		/// Selects the value's text when the field is entered. The length is the number of
		/// characters in Value.ToString() plus DecimalPlaces plus 1; e.g. 12.5 with 2 decimals
		/// gives 4 + 2 + 1 = 7. The exact type comparison means a class derived from NumericUpDown
		/// is ignored.
		/// </summary>
		private void SelectValue(object o)
		{
			if (o.GetType() == typeof(System.Windows.Forms.NumericUpDown))
			{
				NumericUpDown n = (NumericUpDown)o;
				n.Select(0, (n.Value.ToString().Length + n.DecimalPlaces + 1));
			}
		}

		private void numHauteur_Enter(object sender, EventArgs e)
		{
			SelectValue(sender);
		}

		private void numB_Enter(object sender, EventArgs e)
		{
			SelectValue(sender);
		}

		private void numD_Enter(object sender, EventArgs e)
		{
			SelectValue(sender);
		}

		private void numA_Enter(object sender, EventArgs e)
		{
			SelectValue(sender);
		}

		private void numPercent_Enter(object sender, EventArgs e)
		{
			SelectValue(sender);
		}

		private void tabPageRes_Enter(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Splits the tab width into one column per orientation: 3 for type 0, 1 for type 1 and 2
		/// otherwise. Each panel is (tab width - 6) / count - 6 wide and placed width + 6 after the
		/// previous one; e.g. a width of 900 with 3 columns gives 894 / 3 - 6 = 292. Since the
		/// count is at most 3, the fourth panels are always hidden.
		/// </summary>
		private void formatResultatVent()
		{
			if (_EuroCodes.Projet != null)
			{
				int nbResultat;
				if (_EuroCodes.Projet.Batiment.Typebatiment == 0)
					nbResultat = 3;
				else if (_EuroCodes.Projet.Batiment.Typebatiment == 1)
					nbResultat = 1;
				else
					nbResultat = 2;

				int width = (tabControl1.Width - 6) /  nbResultat - 6;
				panelVent1.Width = width;
				panCombi1.Width = width;
				if (nbResultat >= 2)
				{
					panelVent2.Left = panelVent1.Left + (width+6);
					panelVent2.Width = width;
					panelVent2.Visible = true;
				    panCombi2.Left = panCombi1.Left + (width + 6);
				    panCombi2.Width = width;
				    panCombi2.Visible = true;
				}
				else
				{
					panelVent2.Visible = false;
				    panCombi2.Visible = false;
				}

				if (nbResultat >= 3)
				{
					panelVent3.Left = panelVent1.Left + (width+6)*2;
					panelVent3.Width = width;
					panelVent3.Visible = true;
				    panCombi3.Left = panCombi1.Left + (width + 6) * 2;
				    panCombi3.Width = width;
				    panCombi3.Visible = true;
				}
				else
				{
					panelVent3.Visible = false;
				    panCombi3.Visible = false;
				}

				if (nbResultat >= 4)
				{
					panelVent4.Left = panelVent1.Left + (width + 6) * 3;
					panelVent4.Width = width;
					panelVent4.Visible = true;
				    panCombi4.Left = panCombi1.Left + (width + 6) * 3;
				    panCombi4.Width = width;
				    panCombi4.Visible = true;
				}
				else
				{
					panelVent4.Visible = false;
				    panCombi4.Visible = false;
				}
			}
		}

		/// <summary>
		/// initValue is raised for the whole reload, so writing the calculator's coefficients back
		/// into the fields does not start another calculation. Vent[0] is always shown, Vent[1] for
		/// every type but 1, and Vent[2] only for type 0, matching the panels that
		/// formatResultatVent keeps visible.
		/// </summary>
		private void chargeResultats()
		{
			initValue = true;
			textLog.Text = _EuroCodes.Resultats();
			ChargeIllustrationResultat();
			formatResultatVent();

			// The wind fields show Vent[0]'s values only; setVentParam writes the same values into
			// every Vent entry, so the entries agree.
			numVentCdir.Value = (decimal)_EuroCodes.Vent[0].Cdir;
			numVentCo.Value = (decimal)_EuroCodes.Vent[0].C0;
			numVentCSaison.Value = (decimal)_EuroCodes.Vent[0].Csaison;
			numVentZo.Value = (decimal)_EuroCodes.Vent[0].z0;

			labVentTitre1.Text = "Orientation 0°";
		    labCombiTitre1.Text = labVentTitre1.Text;

			txtVentRegion1.Text = _EuroCodes.Vent[0].RegionVent.Code;
			txtVentVitesseRef1.Text = _EuroCodes.Vent[0].Vb.ToString("0") + " m/s";
			txtVentQp1.Text = _EuroCodes.Vent[0].qp.ToString("0") + " Pa";
			txtVentELS1.Text = _EuroCodes.Vent[0].ELS.Pression.ToString("0") + " Pa / " + _EuroCodes.Vent[0].ELS.Succion.ToString("0") + " Pa";
			txtVentELU1.Text = _EuroCodes.Vent[0].ELU.Pression.ToString("0") + " Pa / " + _EuroCodes.Vent[0].ELU.Succion.ToString("0") + " Pa";
			ChargeZones(gridVentZones1, _EuroCodes.Vent[0].Zones, false);
		    ChargeZones(gridCombinaisonELS1, _EuroCodes.CombinaisonELS[0], true);
		    ChargeZones(gridCombinaisonELU1, _EuroCodes.CombinaisonELU[0], true);

			if (_EuroCodes.Projet.Batiment.Typebatiment != 1)
			{
				labVentTitre2.Text = "Orientation 90°";
			    labCombiTitre2.Text = labVentTitre2.Text;

				txtVentRegion2.Text = _EuroCodes.Vent[1].RegionVent.Code;
				txtVentVitesseRef2.Text = _EuroCodes.Vent[1].Vb.ToString("0") + " m/s";
				txtVentQp2.Text = _EuroCodes.Vent[1].qp.ToString("0") + " Pa";
				txtVentELS2.Text = _EuroCodes.Vent[1].ELS.Pression.ToString("0") + " Pa / " + _EuroCodes.Vent[1].ELS.Succion.ToString("0") + " Pa";
				txtVentELU2.Text = _EuroCodes.Vent[1].ELU.Pression.ToString("0") + " Pa / " + _EuroCodes.Vent[1].ELU.Succion.ToString("0") + " Pa";
				ChargeZones(gridVentZones2, _EuroCodes.Vent[1].Zones, false);
			    ChargeZones(gridCombinaisonELS2, _EuroCodes.CombinaisonELS[1], true);
			    ChargeZones(gridCombinaisonELU2, _EuroCodes.CombinaisonELU[1], true);
			}

			if (_EuroCodes.Projet.Batiment.Typebatiment == 0)
			{
				labVentTitre3.Text = "Orientation 180°";
			    labCombiTitre3.Text = labVentTitre3.Text;

				txtVentRegion3.Text = _EuroCodes.Vent[2].RegionVent.Code;
				txtVentVitesseRef3.Text = _EuroCodes.Vent[2].Vb.ToString("0") + " m/s";
				txtVentQp3.Text = _EuroCodes.Vent[2].qp.ToString("0") + " Pa";
				txtVentELS3.Text = _EuroCodes.Vent[2].ELS.Pression.ToString("0") + " Pa / " + _EuroCodes.Vent[2].ELS.Succion.ToString("0") + " Pa";
				txtVentELU3.Text = _EuroCodes.Vent[2].ELU.Pression.ToString("0") + " Pa / " + _EuroCodes.Vent[2].ELU.Succion.ToString("0") + " Pa";
				ChargeZones(gridVentZones3, _EuroCodes.Vent[2].Zones, false);
			    ChargeZones(gridCombinaisonELS3, _EuroCodes.CombinaisonELS[2], true);
			    ChargeZones(gridCombinaisonELU3, _EuroCodes.CombinaisonELU[2], true);
			}

			numNeigeCe.Value = (decimal)_EuroCodes.Neige.Ce;
			numNeigeCt.Value = (decimal)_EuroCodes.Neige.Ct;
			FormatResNeige();
			if (_EuroCodes.Neige.ZoneNeige == null)
				txtNeigeRegiona1.Text = "-";
			else
				txtNeigeRegiona1.Text = _EuroCodes.Neige.ZoneNeige.Code;

			// Types 0 and 1 show S1 and Sad1. Type 2 also shows Sacc1, half of Sacc1 in the second
			// field (e.g. 800 Pa gives 400 Pa), and S1 + Smaj in the valley field.
			if (cbTypeBatiment.SelectedIndex == 0 || cbTypeBatiment.SelectedIndex == 1)
			{
				txtNeigeS1a1.Text = _EuroCodes.Neige.S1.ToString("0") + " Pa";
				txtNeigeSad1a1.Text = _EuroCodes.Neige.Sad1.ToString("0") + " Pa";
			}
			else if (cbTypeBatiment.SelectedIndex == 2)
			{
				txtNeigeS1a1.Text = _EuroCodes.Neige.S1.ToString("0") + " Pa";
				txtNeigeSacc1a1.Text = _EuroCodes.Neige.Sacc1.ToString("0") + " Pa";
			txtNeigeSacc2a1.Text = (_EuroCodes.Neige.Sacc1/2).ToString("0") + " Pa";
				txtNeigeSad1a1.Text = _EuroCodes.Neige.Sad1.ToString("0") + " Pa";
				txtNeigeSmajNoue.Text = (_EuroCodes.Neige.S1 + _EuroCodes.Neige.Smaj).ToString("0") + " Pa";
			}
		
		    initValue = false;
		}

		/// <summary>
		/// Adjusts the snow layout to the type: for types 0 and 1 the NeigePanelAcc panel is hidden
		/// and NeigePanelAcci moves up to 80. For type 2 it is shown and NeigePanelAcci sits at
		/// 115. NeigePanelNoue appears only for type 2 with a negative angle.
		/// </summary>
		private void FormatResNeige()
		{
			if (cbTypeBatiment.SelectedIndex == 0 || cbTypeBatiment.SelectedIndex == 1)
			{
				NeigePanelAcc.Visible = false;
				NeigePanelAcci.Top = 80;
				NeigePanelNoue.Visible = false;
			}
			else if (cbTypeBatiment.SelectedIndex == 2)
			{
				NeigePanelAcc.Visible = true;
				NeigePanelAcci.Top = 115;
				if (numA.Value < 0)
				{
					NeigePanelNoue.Visible = true;
				}
				else
				{
					NeigePanelNoue.Visible = false;
				}
			}
		}

	    /// <summary>
	    /// Column 0 takes the room left over: grid width minus the widths of the other columns
	    /// minus 20, but never less than column 1's width. For example, 600 - 400 - 20 gives 180.
	    /// Combination grids use seven columns, the other grids five.
	    /// </summary>
	    private void FormatZones(DataGridView l, bool isCombinaison)
		{
			l.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
			l.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			l.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

			int w = 0, nw,i;

			if (isCombinaison)
			{
				// 4 colonnes de valeurs (contre 2 normalement)
				// colonne style, action, valeur
				w = 0;
				for (i=1; i< l.Columns.Count; i++)
					w += l.Columns[i].Width;

				nw = l.Width - w - 20;
				if (nw < l.Columns[1].Width)
					nw = l.Columns[1].Width;

				l.Columns[0].Width = nw;

				l.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
				l.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
				l.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
				l.Columns[6].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
			else
			{
				w = 0;
				for (i=1; i< l.Columns.Count; i++)
					w += l.Columns[i].Width;

				nw = l.Width - w - 20;
				if (nw < l.Columns[1].Width)
					nw = l.Columns[1].Width;

				l.Columns[0].Width = nw;

				l.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
				l.Columns[4].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
		}

		/// <summary>
		/// The old rows are cleared first, so each reload replaces the content. Every cell of a row
		/// takes the zone's fill and font colours.
		/// </summary>
		private void ChargeZones(DataGridView l, List<cPressZones> zones, bool isCombinaison)
		{
			FormatZones(l, isCombinaison);

			l.Rows.Clear();
			foreach (cPressZones zone in zones)
			{
				DataGridViewRow r = new DataGridViewRow();
				r.CreateCells(l);
				r.Cells[0].Value = zone.Code;
				r.Cells[1].Value = zone.Largeur.ToString("0.0") + " m";
				r.Cells[2].Value = zone.Profondeur.ToString("0.0") + " m";

				if (isCombinaison)
				{
				    r.Cells[3].Value = zone.ActionsPression; // etat pression
				    r.Cells[4].Value = zone.Pression.ToString("0") + " Pa"; // valeur pression

				    r.Cells[5].Value = zone.ActionsSuccion; // etat succion
				    r.Cells[6].Value = zone.Succion.ToString("0") + " Pa"; // valeur
				}
				else
				{
			    r.Cells[3].Value = zone.Pression.ToString("0") + " Pa";
			    r.Cells[4].Value = zone.Succion.ToString("0") + " Pa";
				}

				for (int i = 0; i < r.Cells.Count; i++)
				{
					r.Cells[i].Style.BackColor = zone.FillColor();
					r.Cells[i].Style.ForeColor = zone.FontColor();
				}
				l.Rows.Add(r);


			}
		}

		/// <summary>
		/// Copies the four wind fields into every Vent entry and recalculates without calling
		/// AffecteProjet, so the building data from the last Calculs run is kept. It relies on Vent
		/// being filled by an earlier calculation.
		/// </summary>
		private void setVentParam()
		{
			foreach (cCalculVent vent in _EuroCodes.Vent)
			{
				vent.Cdir = (double)numVentCdir.Value;
				vent.C0 = (double)numVentCo.Value;
				vent.Csaison = (double)numVentCSaison.Value;
				vent.z0 = (double)numVentZo.Value;
			}

			if (! _EuroCodes.Calcule()) // on refait les calculs
			{
				MessageBox.Show(_EuroCodes.ErreurMessage);
				return;
			}
			chargeResultats(); // on recharge tous les résultats à l'aide de _EuroCodes.Vent[]
		}

		/// <summary>
		/// Same for snow: only Ct and Ce change, then the calculator runs again and the results are
		/// reloaded.
		/// </summary>
		private void setNeigeParam()
		{
			_EuroCodes.Neige.Ct = (double)numNeigeCt.Value;
			_EuroCodes.Neige.Ce = (double)numNeigeCe.Value;

			if (! _EuroCodes.Calcule()) // on refait les calculs
			{
				MessageBox.Show(_EuroCodes.ErreurMessage);
				return;
			}
			chargeResultats(); // on recharge tous les résultats à l'aide de _EuroCodes.Neige
		}

		/// <summary>
		/// Every coefficient field follows this pattern: it always marks a change, and it
		/// recalculates only when the user, not the code, changed the value.
		/// </summary>
		private void numVentCdir_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();
			if (! initValue)
				setVentParam(); // calcul et maj des stats de vent
		}

		private void numVentCo_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();
			if (! initValue)
				setVentParam(); // calcul et maj des stats de vent
		}

		private void numVentCSaison_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();
			if (! initValue)
				setVentParam(); // calcul et maj des stats de vent
		}

		private void numVentZo_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();
			if (! initValue)
				setVentParam(); // calcul et maj des stats de vent
		}

		private void cbVille_Enter(object sender, EventArgs e)
		{

		}

		private void numNeigeCe_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();
			if (! initValue)
				setNeigeParam(); // calcul et maj des stats de neige
		}

		private void numNeigeCt_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();
			if (! initValue)
				setNeigeParam(); // calcul et maj des stats de neige
		}

		/// <summary>
		/// Clears any selection in gridVentZones1 as soon as it appears.
		/// </summary>
		private void gridVentZones_SelectionChanged(object sender, EventArgs e)
		{
			gridVentZones1.ClearSelection();
		}

		/// <summary>
		/// Same degree-to-percent conversion as numA_ValueChanged, applied to numA2 and
		/// numPercent2, but this one does not reload the illustration.
		/// </summary>
		private void numA2_ValueChanged(object sender, EventArgs e)
		{
			NotSaved();

			if (!saisieAngle)
			{
				saisieAngle = true;
				try
				{
					if (Math.Abs(numA2.Value) < 90)
						numPercent2.Value = (decimal)Math.Tan((double)numA2.Value * Math.PI / 180) * 100;
				}
				catch
				{
					MessageBox.Show("Valeur incohérente ");
				}
				saisieAngle = false;
			}
		}
	}
}
