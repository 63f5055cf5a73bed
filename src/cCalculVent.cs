/*
 * Computes the wind peak pressure for one project, then net pressure and suction on each zone of a
 * building, then the ELS and ELU envelopes over those zones. The constructor loads fixed
 * terrain-category and wind-region tables. AffecteProjet must succeed before Calcul runs: it finds
 * the region, sets the category and the coefficients, clones the building and fills the
 * coefficient tables for the building type. Calcul then chains Vb, qb, kr, Cr, Vm, kl, Iv and qp
 * through shared public fields. It picks or interpolates a coefficient set by wind orientation and
 * roof angle, and turns each zone into pressure and suction using CpiPression and CpiSuccion.
 * Failures return false and leave text in ErreurMessage, which Resultats prints instead of the
 * report.
 */
using EuroCodes.Modele;
using System;
using System.Collections.Generic;

namespace EuroCodes
{
	/// <summary>
	/// One instance keeps the inputs, intermediate values and results of the last AffecteProjet and
	/// Calcul as public fields, and every method reads them from there.
	/// </summary>
	public class cCalculVent
	{
		/// <summary>
		/// Built by the constructor in ascending z0 order; calcZmin depends on that order to
		/// interpolate between neighbouring categories.
		/// </summary>
		public List<cCategorieTerrain> colCategorieTerrain;
		/// <summary>
		/// Searched by exact code in getRegionVent.
		/// </summary>
		public List<cRegionVent> colRegion;

		/// <summary>
		/// Coefficient tables for wind orientation 0, exactly 90, and any other orientation (see
		/// GetCpe). AffecteProjet refills them for each building type, always in ascending Angle
		/// order, as getCpeInterpolation requires.
		/// </summary>
		private List<cCpes> colCpes0;
		private List<cCpes> colCpes90;
		private List<cCpes> colCpes180;

		/// <summary>
		/// Null until AffecteProjet; Batiment then holds the clone made there, not the project's
		/// own object.
		/// </summary>
		public cRegionVent RegionVent;
		public cCategorieTerrain CatTerrain;
		public cBatiment Batiment;

		/// <summary>
		/// Height used for Cr, Iv and the Cpi ratios, read from the building's HauteurFaitage.
		/// </summary>
		public double Z = 0;
		public double z0 = 0;
		/// <summary>
		/// Reference roughness in kr = 0.19 (z0 / z011)^0.07, so a z0 equal to z011 gives kr
		/// exactly 0.19.
		/// </summary>
		public double z011 = 0;

		/// <summary>
		/// Heights below zmin are evaluated at zmin; a height above zmax (200 by default) makes
		/// Calcul fail.
		/// </summary>
		public double zmin = 0;
		public double zmax = 0;
		/// <summary>
		/// Vb0 comes from the region; C0, Cdir and Csaison default to 1 and are replaced by the
		/// project's values.
		/// </summary>
		public double Vb0 = 0;
		public double C0 = 0;
		public double Cdir = 0;
		public double Csaison = 0;

		/// <summary>
		/// Set only for building type 1 and passed to CpMini for the zone suctions.
		/// </summary>
		public double teta = 0;

		/// <summary>
		/// Results of Calcul, kept here for Resultats.
		/// </summary>
		public double Vb = 0;
		public double kr = 0;
		public double kl = 0;
		public double Iv = 0;
		public double Vm = 0;
		public double qb = 0;
		public double qp = 0;
		public double Cr = 0;
		public double e = 0;

		/// <summary>
		/// Set by Calcul: either a table's own entry, shared with the table, or a new interpolated
		/// set.
		/// </summary>
		public cCpes Cpe;

		/// <summary>
		/// Rebuilt on every Calcul with one entry per coefficient zone, plus a "BC" entry for type
		/// 1; ELS and ELU are envelopes over it.
		/// </summary>
		public List<cPressZones> Zones;
		public cPressZones ELS;
		public cPressZones ELU;

		// --------------------- Gestion des Erreurs -------------------
		public string ErreurMessage;

		/// <summary>
		/// CatTerrain and RegionVent stay null until AffecteProjet, so Calcul cannot run on a fresh
		/// instance.
		/// </summary>
		public cCalculVent()
		{
			// Default
			C0 = 1;
			Cdir = 1;
			Csaison = 1;
			z011 = 0.05;
			zmax = 200;

			// The category list must exist before calcZmin, which AffecteProjet may call.
			setCatTerrain();
			CatTerrain = null;
			setRegionVent();
			RegionVent = null;

			// Empty lists make GetCpe return null, instead of throwing, until AffecteProjet fills
			// them.
			colCpes0 = new List<cCpes>();
			colCpes90 = new List<cCpes>();
			colCpes180 = new List<cCpes>();
		}

		/// <summary>
		/// Returns false with a message when the project's region code is unknown; apart from
		/// RegionVent, no other field changes in that case.
		/// </summary>
		public bool AffecteProjet(cProjet proj)
		{
			RegionVent = this.getRegionVent(proj.Commune.Vent);
			if (RegionVent == null)
			{
				ErreurMessage = "RegionVent [" + proj.Commune.Vent + "] non trouvée !";
				return false;
			}
			// The base value for Vb in Calcul.
			Vb0 = RegionVent.Vitesse;

			CatTerrain = proj.CategorieTerrain;
			z0 = proj.VentCoefRugosite;
			Cdir = proj.VentCoefDirection;
			C0 = proj.VentCoefOrographie;
			Csaison = proj.VentCoefSaison;

			// A z0 that differs from the category's own value gets an interpolated zmin. That
			// value goes into a copy of the category, so the project's own keeps its zmin.
			if (z0 != CatTerrain.z0)
			{
				// Example: z0 = 0.1 against category II (z0 0.05) gives zmin = 2 + 3 × (0.05 /
				// 0.15) = 3, which lies between II's 2 and IIIa's 5.
				zmin = calcZmin(z0);
				CatTerrain = new cCategorieTerrain(CatTerrain.id, CatTerrain.Nom, CatTerrain.Description, CatTerrain.z0, zmin);
			}
			else
			{
				zmin = CatTerrain.zmin;
			}

			Batiment = (cBatiment)proj.Batiment.Clone();
			Z = proj.Batiment.HauteurFaitage;

			// Type 0 fills all three orientation tables.
			if (Batiment.Typebatiment == 0)
			{ // Batiment 1 versant
				this.setCpes1V0();
				this.setCpes1V90();
				this.setCpes1V180();
			}

			// Type 1 fills only the 0 table, the only table here that has ZonesCpCf; Calcul uses
			// teta, taken from CoefObstruction, for its suctions.
			if (Batiment.Typebatiment == 1)
			{ // Chapiteau - Cpe 0
				this.setCpes1VI0();

				teta = proj.Batiment.CoefObstruction;
			}

			// Type 2 fills the 0 and 90 tables. Angle1 above 0 selects tables from 5 to 75, while
			// zero or a negative angle selects tables from -45 to -5.
			if (Batiment.Typebatiment == 2)
			{ // Batiment 2 versant
				if (Batiment.Angle1 > 0)
				{ // Versant Positif
					this.setCpes2V0();
					this.setCpes2V90();
				}
				else
				{ // Versant Negatif
					this.setCpes2V0Neg();
					this.setCpes2V90Neg();
				}
			}
			// Any other Typebatiment fills no table and still returns true.
			return true;
		}

		/// <summary>
		/// Each step reads fields written by the ones before it, so the order of these assignments
		/// matters.
		/// </summary>
		public bool Calcul()
		{
			ErreurMessage = "";

			Vb = Vb0 * Cdir * Csaison;
			// 0.6125 is half of 1.225. Example: Vb0 24 with Cdir and Csaison at 1 gives Vb 24 and
			// qb = 0.6125 × 576 = 352.8.
			qb = 0.6125 * Math.Pow(Vb, 2);

			kr = 0.19 * Math.Pow(z0 / z011, 0.07);
			// Below zmin the profile is evaluated at zmin, so low buildings get the value at zmin.
			if (Z < zmin)
			{
				Cr = this.calcCr(zmin);
			}
			else
			{
				if (Z <= zmax)
				{
					Cr = this.calcCr(Z);
				}
				else
				{
					// Returns before Cpe, Zones, ELS and ELU are rebuilt, so those keep the values
					// from the previous run.
					ErreurMessage = "Z hors limites (suppérieur à " + zmax.ToString() + "m)";
					return false;
				}
			}

			Vm = Cr * C0 * Vb;
			// Example: z0 0.05 gives log10 = -1.301, plus 3 is 1.699, to the 6th power about
			// 24.05, so kl ≈ 0.995 × C0.
			kl = C0 * (1 - 0.0002 * Math.Pow(Math.Log10(z0) + 3, 6));

			// This uses the same height clamp as Cr; the zmax case has already returned.
			if (Z < zmin)
			{
				Iv = this.calcIv(zmin);
			}
			else
			{
				Iv = this.calcIv(Z);
			}

			// Example: Z 10, z0 0.05, Vb 24 and C0 1 give Cr ≈ 1.007, Vm ≈ 24.16, Iv ≈ 0.188, and
			// qp ≈ 2.315 × 0.6125 × 583.7 ≈ 828 N/m².
			qp = (1 + 7 * Iv) * 0.5 * 1.225 * Math.Pow(Vm, 2);

			Cpe = this.GetCpe(Batiment.OrientationVent, Batiment.Angle1);

			Zones = new List<cPressZones>();
			// Both start at 0, so the "BC" envelope pressure is never below 0 and its suction is
			// never above 0.
			double pm = 0; double sm = 0;
			foreach (cCpeZone z in Cpe.Zones)
			{
				// Type 1 zones use Cpe1_pres and CpMini(teta) directly, with no internal
				// coefficient and no Aref.
				if (Batiment.Typebatiment == 1)
				{
					if ((z.Code == "B") || (z.Code == "C"))
					{
						if (qp * z.Cpe1_pres > pm) pm = qp * z.Cpe1_pres;
						if (qp * z.CpMini(teta) < sm) sm = qp * z.CpMini(teta);
					}
					Zones.Add(new cPressZones(z.Code, Batiment.LargeurZone(z.Code), Batiment.ProfondeurZone(z.Code), qp * z.Cpe1_pres, qp * z.CpMini(teta)));
				}
				else
				{
					// For orientations of 90 and above, only suction is kept and pressure is 0.
					if (Batiment.OrientationVent >= 90)
					{
						Zones.Add(new cPressZones(z.Code, Batiment.LargeurZone(z.Code), Batiment.ProfondeurZone(z.Code), 0, qp * (z.Cpe_suc(Batiment.Aref) - CpiSuccion())));
					}
					else
					{
						// After both swaps, p holds the larger and s the smaller of the two net
						// values. Example: Cpe_pres 0.7 with Cpi -0.3 gives 1.0 × qp, and Cpe_suc
						// -1.5 with Cpi 0.2 gives -1.7 × qp.
						double p = qp * (z.Cpe_pres(Batiment.Aref) - CpiPression());
						if (p < qp * (z.Cpe_suc(Batiment.Aref) - CpiSuccion()))
						{
							p = qp * (z.Cpe_suc(Batiment.Aref) - CpiSuccion());
						}
						double s = qp * (z.Cpe_suc(Batiment.Aref) - CpiSuccion());
						if (s > qp * (z.Cpe_pres(Batiment.Aref) - CpiPression()))
						{
							s = qp * (z.Cpe_pres(Batiment.Aref) - CpiPression());
						}

						// Angles below -5 keep suction only on every zone; at exactly -5, this
						// applies to zones F, G and H only.
						if (Batiment.Angle1 < -5)
						{
							Zones.Add(new cPressZones(z.Code, Batiment.LargeurZone(z.Code), Batiment.ProfondeurZone(z.Code), 0, s));
						}
						else
						{
							if ((Batiment.Angle1 == -5) && ((z.Code == "F") || (z.Code == "G") || (z.Code == "H")))
							{
								Zones.Add(new cPressZones(z.Code, Batiment.LargeurZone(z.Code), Batiment.ProfondeurZone(z.Code), 0, s));
							}
							else Zones.Add(new cPressZones(z.Code, Batiment.LargeurZone(z.Code), Batiment.ProfondeurZone(z.Code), p, s));
						}
					}
				}
			}
			// The envelope of B and C uses B's width and C's depth.
			if (Batiment.Typebatiment == 1)
			{
				Zones.Add(new cPressZones("BC", Batiment.LargeurZone("B"), Batiment.ProfondeurZone("C"), pm, sm));
			}
			// ELU scales ELS, so CalculELS must run first.
			this.CalculELS();
			this.CalculELU();

			return true;
		}

		/// <summary>
		/// _z must be greater than z0 for a positive logarithm. Example: 0.19 × ln(10 / 0.05) =
		/// 0.19 × 5.298 ≈ 1.007.
		/// </summary>
		private double calcCr(double _z)
		{
			return kr * Math.Log(_z / z0);
		}

		/// <summary>
		/// Example: 0.995 / (1 × 5.298) ≈ 0.188 for Z 10 and z0 0.05.
		/// </summary>
		private double calcIv(double _z)
		{
			return kl / (C0 * Math.Log(_z / z0));
		}

		/// <summary>
		/// Interpolates linearly between the last category whose z0 is not above _z0 and the first
		/// one above it, starting from (0, 0) below category 0. It returns 0 when _z0 is not below
		/// any z0 in the list, which means 1 or more here.
		/// </summary>
		private double calcZmin(double _z0)
		{
			double pz = 0;
			double pzmin = 0;
			foreach (cCategorieTerrain c in colCategorieTerrain)
			{
				if (_z0 < c.z0)
				{
					return pzmin + (c.zmin - pzmin) * (_z0 - pz) / (c.z0 - pz);
				}
				pz = c.z0;
				pzmin = c.zmin;
			}
			return 0;
		}

		/// <summary>
		/// Each entry holds id, name, description, z0 and zmin, added in ascending z0 for calcZmin.
		/// </summary>
		private void setCatTerrain()
		{
			colCategorieTerrain = new List<cCategorieTerrain>();
			colCategorieTerrain.Add(new cCategorieTerrain("0", "Mer ou zone côtière exposée", "Mer ou zone côtière exposée aux vent de mer ; lacs et plans d'eau parcourus par le vent sur une distance d'au moins 5km", 0.005, 1));
			colCategorieTerrain.Add(new cCategorieTerrain("II", "Rase campagne", "Rase campagne, avec ou non quelques obstacles isolés (arbres, bâtiments, etc.) séparés les uns des autres de plus de 40 fois leur hauteur", 0.05, 2));
			colCategorieTerrain.Add(new cCategorieTerrain("IIIa", "Campagne", "Campagne avec des haies ; vignobles ; bocage ; habitat dispersé", 0.2, 5));
			colCategorieTerrain.Add(new cCategorieTerrain("IIIb", "Zones urbanisées ou industrielles", "Zones urbanisées ou industrielles ; bocage dense ; vergers", 0.5, 9));
			colCategorieTerrain.Add(new cCategorieTerrain("IV", "Zones urbaines", "Zones urbaines dont au moins 15% de la surface sont recouverts de bâtiments dont la hauteur moyenne est supérieure à 15m ; forêts", 1, 15));
		}

		/// <summary>
		/// Returns the first category with an exact id match, or null.
		/// </summary>
		public cCategorieTerrain getCatTerrain(string code)
		{
			foreach (cCategorieTerrain c in colCategorieTerrain)
			{
				if (c.id == code)
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Each region holds a code and two numbers; AffecteProjet reads its Vitesse.
		/// </summary>
		private void setRegionVent()
		{
			colRegion = new List<cRegionVent>();
			colRegion.Add(new cRegionVent("1", 22, 0.30));
			colRegion.Add(new cRegionVent("2", 24, 0.35));
			colRegion.Add(new cRegionVent("3", 26, 0.41));
			colRegion.Add(new cRegionVent("4", 28, 0.48));
			colRegion.Add(new cRegionVent("5a", 17, 0.18));
			colRegion.Add(new cRegionVent("5b", 32, 0.63));
			colRegion.Add(new cRegionVent("5c", 34, 0.71));
			colRegion.Add(new cRegionVent("5d", 36, 0.79));
		}

		/// <summary>
		/// Exact, case-sensitive match on the code; AffecteProjet turns a null result into its
		/// error.
		/// </summary>
		public cRegionVent getRegionVent(string code)
		{
			foreach (cRegionVent c in colRegion)
			{
				if (c.Code == code)
				{
					return c;
				}
			}
			return null;
		}

		/// <summary>
		/// Replaces the 0 table with seven entries from 0 to 30 in steps of 5. Each entry has a
		/// cCfZone and zones A, B and C built with the three-number cCpeZone form.
		/// </summary>
		private void setCpes1VI0()
		{
			cCpes cpe = null;

			colCpes0 = new List<cCpes>();

			cpe = new cCpes(0);
			cpe.ZonesCpCf = new cCfZone(0.20, -0.5, -1.3, 0.25);
			cpe.Zones.Add(new cCpeZone("A", 0.50, -0.6, -1.5));
			cpe.Zones.Add(new cCpeZone("B", 1.80, -1.3, -1.8));
			cpe.Zones.Add(new cCpeZone("C", 1.10, -1.4, -2.2));
			colCpes0.Add(cpe);
			cpe = new cCpes(5);
			cpe.ZonesCpCf = new cCfZone(0.40, -0.7, -1.4, 0.25);
			cpe.Zones.Add(new cCpeZone("A", 0.80, -1.1, -1.6));
			cpe.Zones.Add(new cCpeZone("B", 2.10, -1.7, -2.2));
			cpe.Zones.Add(new cCpeZone("C", 1.30, -1.8, -2.5));
			colCpes0.Add(cpe);
			cpe = new cCpes(10);
			cpe.ZonesCpCf = new cCfZone(0.50, -0.9, -1.4, 0.25);
			cpe.Zones.Add(new cCpeZone("A", 1.20, -1.5, -2.1));
			cpe.Zones.Add(new cCpeZone("B", 2.40, -2.0, -2.6));
			cpe.Zones.Add(new cCpeZone("C", 1.60, -2.1, -2.7));
			colCpes0.Add(cpe);
			cpe = new cCpes(15);
			cpe.ZonesCpCf = new cCfZone(0.70, -1.1, -1.4, 0.25);
			cpe.Zones.Add(new cCpeZone("A", 1.40, -1.8, -1.6));
			cpe.Zones.Add(new cCpeZone("B", 2.70, -2.4, -2.9));
			cpe.Zones.Add(new cCpeZone("C", 1.80, -2.5, -3.0));
			colCpes0.Add(cpe);
			cpe = new cCpes(20);
			cpe.ZonesCpCf = new cCfZone(0.80, -1.3, -1.4, 0.25);
			cpe.Zones.Add(new cCpeZone("A", 1.70, -2.2, -1.6));
			cpe.Zones.Add(new cCpeZone("B", 2.90, -2.8, -2.9));
			cpe.Zones.Add(new cCpeZone("C", 2.10, -2.9, -3.0));
			colCpes0.Add(cpe);
			cpe = new cCpes(25);
			cpe.ZonesCpCf = new cCfZone(1.00, -1.6, -1.4, 0.25);
			cpe.Zones.Add(new cCpeZone("A", 2.00, -2.6, -1.5));
			cpe.Zones.Add(new cCpeZone("B", 3.10, -3.2, -2.5));
			cpe.Zones.Add(new cCpeZone("C", 2.30, -3.2, -2.8));
			colCpes0.Add(cpe);
			cpe = new cCpes(30);
			cpe.ZonesCpCf = new cCfZone(1.20, -1.8, -1.4, 0.25);
			cpe.Zones.Add(new cCpeZone("A", 2.20, -3.0, -1.5));
			cpe.Zones.Add(new cCpeZone("B", 3.20, -3.8, -2.2));
			cpe.Zones.Add(new cCpeZone("C", 2.40, -3.6, -2.7));
			colCpes0.Add(cpe);
		}

		/// <summary>
		/// Replaces the 0 table with angles from 5 to 75 and zones F, G and H. The four-number form
		/// is Cpe10_suc, Cpe10_pres, Cpe1_suc, Cpe1_pres, the same order getCpeInterpolation builds
		/// with.
		/// </summary>
		private void setCpes1V0()
		{
			cCpes cpe = null;

			colCpes0 = new List<cCpes>();

			cpe = new cCpes(5);
			cpe.Zones.Add(new cCpeZone("F", -1.7, 0, -2.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.6, 0, -1.2, 0));
			colCpes0.Add(cpe);
			cpe = new cCpes(15);
			cpe.Zones.Add(new cCpeZone("F", -0.9, 0.2, -2, 0.2));
			cpe.Zones.Add(new cCpeZone("G", -0.8, 0.2, -1.5, 0.2));
			cpe.Zones.Add(new cCpeZone("H", -0.3, 0.2, -0.3, 0.2));
			colCpes0.Add(cpe);
			cpe = new cCpes(30);
			cpe.Zones.Add(new cCpeZone("F", -0.5, 0.7, -1.5, 0.7));
			cpe.Zones.Add(new cCpeZone("G", -0.5, 0.7, -1.5, 0.7));
			cpe.Zones.Add(new cCpeZone("H", -0.2, 0.4, -0.2, 0.4));
			colCpes0.Add(cpe);
			cpe = new cCpes(45);
			cpe.Zones.Add(new cCpeZone("F", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("G", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("H", 0, 0.6, 0, 0.6));
			colCpes0.Add(cpe);
			cpe = new cCpes(60);
			cpe.Zones.Add(new cCpeZone("F", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("G", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("H", 0, 0.7, 0, 0.7));
			colCpes0.Add(cpe);
			cpe = new cCpes(75);
			cpe.Zones.Add(new cCpeZone("F", 0, 0.8, 0, 0.8));
			cpe.Zones.Add(new cCpeZone("G", 0, 0.8, 0, 0.8));
			cpe.Zones.Add(new cCpeZone("H", 0, 0.8, 0, 0.8));
			colCpes0.Add(cpe);
		}

		private void setCpes2V0()
		{
			cCpes cpe = null;

			colCpes0 = new List<cCpes>();

			cpe = new cCpes(5);
			cpe.Zones.Add(new cCpeZone("F", -1.7, 0, -2.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.6, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.6, 0.2, -0.6, 0.2));
			cpe.Zones.Add(new cCpeZone("J", -0.6, 0.2, -0.6, 0.2));
			colCpes0.Add(cpe);
			cpe = new cCpes(15);
			cpe.Zones.Add(new cCpeZone("F", -0.9, 0.2, -2, 0.2));
			cpe.Zones.Add(new cCpeZone("G", -0.8, 0.2, -1.5, 0.2));
			cpe.Zones.Add(new cCpeZone("H", -0.3, 0.2, -0.3, 0.2));
			cpe.Zones.Add(new cCpeZone("I", -0.4, 0, -0.4, 0));
			cpe.Zones.Add(new cCpeZone("J", -1, 0, -1.5, 0));
			colCpes0.Add(cpe);
			cpe = new cCpes(30);
			cpe.Zones.Add(new cCpeZone("F", -0.5, 0.7, -1.5, 0.7));
			cpe.Zones.Add(new cCpeZone("G", -0.5, 0.7, -1.5, 0.7));
			cpe.Zones.Add(new cCpeZone("H", -0.2, 0.4, -0.2, 0.4));
			cpe.Zones.Add(new cCpeZone("I", -0.4, 0, -0.4, 0));
			cpe.Zones.Add(new cCpeZone("J", -0.5, 0, -0.5, 0));
			colCpes0.Add(cpe);
			cpe = new cCpes(45);
			cpe.Zones.Add(new cCpeZone("F", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("G", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("H", 0, 0.6, 0, 0.6));
			cpe.Zones.Add(new cCpeZone("I", -0.2, 0, -0.2, 0));
			cpe.Zones.Add(new cCpeZone("J", -0.3, 0, -0.3, 0));
			colCpes0.Add(cpe);
			cpe = new cCpes(60);
			cpe.Zones.Add(new cCpeZone("F", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("G", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("H", 0, 0.7, 0, 0.7));
			cpe.Zones.Add(new cCpeZone("I", -0.2, 0, -0.2, 0));
			cpe.Zones.Add(new cCpeZone("J", -0.3, 0, -0.3, 0));
			colCpes0.Add(cpe);
			cpe = new cCpes(75);
			cpe.Zones.Add(new cCpeZone("F", 0, 0.8, 0, 0.8));
			cpe.Zones.Add(new cCpeZone("G", 0, 0.8, 0, 0.8));
			cpe.Zones.Add(new cCpeZone("H", 0, 0.8, 0, 0.8));
			cpe.Zones.Add(new cCpeZone("I", -0.2, 0, -0.2, 0));
			cpe.Zones.Add(new cCpeZone("J", -0.3, 0, -0.3, 0));
			colCpes0.Add(cpe);
		}

		/// <summary>
		/// Angles run from -45 up to -5 so the list stays ascending for interpolation; every
		/// pressure value here is 0.
		/// </summary>
		private void setCpes2V0Neg()
		{
			cCpes cpe = null;

			colCpes0 = new List<cCpes>();

			cpe = new cCpes(-45);
			cpe.Zones.Add(new cCpeZone("F", -0.6, 0, -0.6, 0));
			cpe.Zones.Add(new cCpeZone("G", -0.6, 0, -0.6, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -0.8, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.7, 0, -0.7, 0));
			cpe.Zones.Add(new cCpeZone("J", -1, 0, -1.5, 0));
			colCpes0.Add(cpe);
			cpe = new cCpes(-30);
			cpe.Zones.Add(new cCpeZone("F", -1.1, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("G", -0.8, 0, -1.5, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -0.8, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.6, 0, -0.6, 0));
			cpe.Zones.Add(new cCpeZone("J", -0.8, 0, -1.4, 0));
			colCpes0.Add(cpe);
			cpe = new cCpes(-15);
			cpe.Zones.Add(new cCpeZone("F", -2.5, 0, -2.8, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.3, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.9, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.5, 0, -0.5, 0));
			cpe.Zones.Add(new cCpeZone("J", -0.7, 0, -1.2, 0));
			colCpes0.Add(cpe);
			cpe = new cCpes(-5);
			cpe.Zones.Add(new cCpeZone("F", -2.3, 0, -2.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.6, 0.2, -0.6, 0.2));
			cpe.Zones.Add(new cCpeZone("J", -0.6, 0.2, -0.6, 0.2));
			colCpes0.Add(cpe);
		}

		/// <summary>
		/// Fills the table for orientations other than 0 and 90, with zones F, G and H and suction
		/// values only.
		/// </summary>
		private void setCpes1V180()
		{
			cCpes cpe = null;

			colCpes180 = new List<cCpes>();

			cpe = new cCpes(5);
			cpe.Zones.Add(new cCpeZone("F", -2.3, 0, -2.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.3, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -1.2, 0));
			colCpes180.Add(cpe);
			cpe = new cCpes(15);
			cpe.Zones.Add(new cCpeZone("F", -2.5, 0, -2.8, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.3, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.9, 0, -1.2, 0));
			colCpes180.Add(cpe);
			cpe = new cCpes(30);
			cpe.Zones.Add(new cCpeZone("F", -1.1, 0, -2.3, 0));
			cpe.Zones.Add(new cCpeZone("G", -0.8, 0, -1.5, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -0.8, 0));
			colCpes180.Add(cpe);
			cpe = new cCpes(45);
			cpe.Zones.Add(new cCpeZone("F", -0.6, 0, -1.3, 0));
			cpe.Zones.Add(new cCpeZone("G", -0.5, 0, -0.5, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.7, 0, -0.7, 0));
			colCpes180.Add(cpe);
			cpe = new cCpes(60);
			cpe.Zones.Add(new cCpeZone("F", -0.5, 0, -1, 0));
			cpe.Zones.Add(new cCpeZone("G", -0.5, 0, -0.5, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.5, 0, -0.5, 0));
			colCpes180.Add(cpe);
			cpe = new cCpes(75);
			cpe.Zones.Add(new cCpeZone("F", -0.5, 0, -1, 0));
			cpe.Zones.Add(new cCpeZone("G", -0.5, 0, -0.5, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.5, 0, -0.5, 0));
			colCpes180.Add(cpe);
		}

		/// <summary>
		/// The 90 table for type 0 splits F into Fup and Flow; every entry keeps the same five
		/// zones in the same order.
		/// </summary>
		private void setCpes1V90()
		{
			cCpes cpe = null;

			colCpes90 = new List<cCpes>();

			cpe = new cCpes(5);
			cpe.Zones.Add(new cCpeZone("Fup", -2.1, 0, -2.6, 0));
			cpe.Zones.Add(new cCpeZone("Flow", -2.1, 0, -2.4, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.8, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.6, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.5, 0, -0.5, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(15);
			cpe.Zones.Add(new cCpeZone("Fup", -2.4, 0, -2.9, 0));
			cpe.Zones.Add(new cCpeZone("Flow", -1.6, 0, -2.4, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.9, 0, -2.5, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.7, 0, -1.2, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(30);
			cpe.Zones.Add(new cCpeZone("Fup", -2.1, 0, -2.9, 0));
			cpe.Zones.Add(new cCpeZone("Flow", -1.3, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.5, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -1.0, 0, -1.3, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.8, 0, -1.2, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(45);
			cpe.Zones.Add(new cCpeZone("Fup", -1.5, 0, -2.4, 0));
			cpe.Zones.Add(new cCpeZone("Flow", -1.3, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.4, 0, -2, 0));
			cpe.Zones.Add(new cCpeZone("H", -1.0, 0, -1.3, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.9, 0, -1.2, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(60);
			cpe.Zones.Add(new cCpeZone("Fup", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("Flow", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -1.0, 0, -1.3, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.7, 0, -1.2, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(75);
			cpe.Zones.Add(new cCpeZone("Fup", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("Flow", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -1.0, 0, -1.3, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.5, 0, -0.5, 0));
			colCpes90.Add(cpe);
		}

		/// <summary>
		/// The 90 table for a positive type 2 angle, with zones F, G, H and I.
		/// </summary>
		private void setCpes2V90()
		{
			cCpes cpe = null;

			colCpes90 = new List<cCpes>();

			cpe = new cCpes(5);
			cpe.Zones.Add(new cCpeZone("F", -1.6, 0, -2.2, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.3, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.7, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.6, 0, -0.6, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(15);
			cpe.Zones.Add(new cCpeZone("F", -1.3, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.3, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.6, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.5, 0, -0.5, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(30);
			cpe.Zones.Add(new cCpeZone("F", -1.1, 0, -1.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.4, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.5, 0, -0.5, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(45);
			cpe.Zones.Add(new cCpeZone("F", -1.1, 0, -1.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.4, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.9, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.5, 0, -0.5, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(60);
			cpe.Zones.Add(new cCpeZone("F", -1.1, 0, -1.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -1.0, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.5, 0, -0.5, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(75);
			cpe.Zones.Add(new cCpeZone("F", -1.1, 0, -1.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -1.0, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.5, 0, -0.5, 0));
			colCpes90.Add(cpe);
		}

		/// <summary>
		/// The 90 table for a zero or negative type 2 angle, ascending from -45 to -5.
		/// </summary>
		private void setCpes2V90Neg()
		{
			cCpes cpe = null;

			colCpes90 = new List<cCpes>();

			cpe = new cCpes(-45);
			cpe.Zones.Add(new cCpeZone("F", -1.4, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -1.0, 0, -1.3, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.9, 0, -1.2, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(-30);
			cpe.Zones.Add(new cCpeZone("F", -1.5, 0, -2.1, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -1.0, 0, -1.3, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.9, 0, -1.2, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(-15);
			cpe.Zones.Add(new cCpeZone("F", -1.9, 0, -2.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.8, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.8, 0, -1.2, 0));
			colCpes90.Add(cpe);
			cpe = new cCpes(-5);
			cpe.Zones.Add(new cCpeZone("F", -1.8, 0, -2.5, 0));
			cpe.Zones.Add(new cCpeZone("G", -1.2, 0, -2.0, 0));
			cpe.Zones.Add(new cCpeZone("H", -0.7, 0, -1.2, 0));
			cpe.Zones.Add(new cCpeZone("I", -0.6, 0, -1.2, 0));
			colCpes90.Add(cpe);
		}

		/// <summary>
		/// Only 0 and exactly 90 have their own tables; any other value, 45 for example, reads the
		/// third list.
		/// </summary>
		public cCpes GetCpe(int orientation, double angle)
		{
			if (orientation == 0)
			{
				return this.getCpeInterpolation(ref colCpes0, angle);
			}
			else
			{
				if (orientation == 90)
				{
					return this.getCpeInterpolation(ref colCpes90, angle);
				}
				else
				{
					return this.getCpeInterpolation(ref colCpes180, angle);
				}
			}
		}

		/// <summary>
		/// Each list must be in ascending Angle order, and every entry must hold the same zones in
		/// the same order, because zones are paired by index. An angle at or past the last entry, or
		/// below the first, returns that table entry itself, without extrapolation. An empty list
		/// returns null.
		/// </summary>
		private cCpes getCpeInterpolation(ref List<cCpes> col, double angle)
		{
			// Example: angle 10 in the setCpes1V0 table makes entry 5 c1, and entry 15 is the
			// first above 10, so F's Cpe10_suc is -1.7 + 0.8 × 5 / 10 = -1.3.
			cCpes c1 = null;

			foreach (cCpes c in col)
			{
				if (c1 == null) c1 = c;
				if (c.Angle > angle)
				{
					// This happens only on the first entry, when the angle is below the lowest
					// table angle.
					if (c1 == c) return c;
					cCpes val = new cCpes(angle);
					if ((c1.ZonesCpCf != null) && (c.ZonesCpCf != null))
					{
						val.ZonesCpCf = new cCfZone(this.interpolation(c1.Angle, c1.ZonesCpCf.CfMaxi, c.Angle, c.ZonesCpCf.CfMaxi, angle),
													this.interpolation(c1.Angle, c1.ZonesCpCf.CfMini0, c.Angle, c.ZonesCpCf.CfMini0, angle),
													this.interpolation(c1.Angle, c1.ZonesCpCf.CfMini1, c.Angle, c.ZonesCpCf.CfMini1, angle),
													this.interpolation(c1.Angle, c1.ZonesCpCf.X, c.Angle, c.ZonesCpCf.X, angle));
					}

					for (int i = 0; i < c1.Zones.Count; i++)
					{
						cCpeZone z1 = c1.Zones[i];
						cCpeZone z2 = c.Zones[i];
						val.Zones.Add(new cCpeZone(c1.Zones[i].Code,
												   this.interpolation(c1.Angle, z1.Cpe10_suc, c.Angle, z2.Cpe10_suc, angle),
												   this.interpolation(c1.Angle, z1.Cpe10_pres, c.Angle, z2.Cpe10_pres, angle),
												   this.interpolation(c1.Angle, z1.Cpe1_suc, c.Angle, z2.Cpe1_suc, angle),
												   this.interpolation(c1.Angle, z1.Cpe1_pres, c.Angle, z2.Cpe1_pres, angle)));
					}
					return val;
				}
				c1 = c;
			}
			// An angle equal to a table angle, except the last, interpolates with a zero fraction
			// and returns a new set holding that entry's values.
			return c1;
		}

		/// <summary>
		/// The caller always has b1 ≤ b &lt; b2, so the denominator is positive.
		/// </summary>
		private double interpolation(double b1, double v1, double b2, double v2, double b)
		{
			return v1 + (v2 - v1) * (b - b1) / (b2 - b1);
		}

		/// <summary>
		/// Uses the ratio r = Z / d. Example: r 0.625 gives 0.9 × (0.8 − 0.375 × 0.1 / 0.75) =
		/// 0.675. The value is continuous at 0.25 (0.63) and 1 (0.72).
		/// </summary>
		public double CpiSuccion()
		{
			if (this.Batiment.Ouvertures == 0)
			{
				return 0.2;
			}
			if (Z / Batiment.d <= 0.25)
			{
				return 0.63;
			}
			else
			{
				if (Z / Batiment.d >= 5)
				{
					return 0.9 * 0.8;
				}
				else
				{
					if (Z / Batiment.d <= 1)
					{
						return 0.9 * (0.8 - (1 - Z / Batiment.d) * (0.8 - 0.7) / (1 - 0.25));
					}
					else
					{
						// The bracket's difference is zero, so any r between 1 and 5 yields 0.72,
						// the same as r ≥ 5.
						return 0.9 * (0.8 - (5 - Z / Batiment.d) * (0.8 - 0.8) / (5 - 1));
					}
				}
			}
		}

		/// <summary>
		/// Example: r = Z / d of 3 gives 0.9 × (−0.7 + 2 × 0.05) = −0.54. The branches meet at 0.25
		/// (−0.27), 1 (−0.45) and 5 (−0.63).
		/// </summary>
		public double CpiPression()
		{
			if (this.Batiment.Ouvertures == 0)
			{
				return -0.3;
			}

			if (Z / Batiment.d <= 0.25)
			{
				return -0.27;
			}
			else
			{
				if (Z / Batiment.d >= 5)
				{
					return -0.63;
				}
				else
				{
					if (Z / Batiment.d <= 1)
					{
						return 0.9 * (-0.5 - (1 - Z / Batiment.d) * (-0.5 - -0.3) / (1 - 0.25));
					}
					else
					{
						return 0.9 * (-0.7 - (5 - Z / Batiment.d) * (-0.7 - -0.5) / (5 - 1));
					}

				}
			}
		}

		/// <summary>
		/// Starting from 0 keeps the ELS pressure at or above 0 and its suction at or below 0, even
		/// when every zone has the same sign. Zones must have been built by Calcul.
		/// </summary>
		public void CalculELS()
		{
			cPressZones pz = new cPressZones("ELS", 0, 0, 0, 0);
			foreach (cPressZones p in Zones)
			{
				if (p.Pression > pz.Pression) pz.Pression = p.Pression;
				if (p.Succion < pz.Succion) pz.Succion = p.Succion;
			}
			ELS = pz;
		}

		public void CalculELU()
		{
			// Both ELS values scaled by 1.5.
			ELU = new cPressZones("ELU", 0, 0, ELS.Pression * 1.5, ELS.Succion * 1.5);
		}

		public string Resultats()
		{
			string s = "";

			// Any value other than an empty string, including null before the first Calcul,
			// returns only the error line.
			if (ErreurMessage != "")
			{
				return "Erreur : " + ErreurMessage;
			}

			s += "Entrées : " + Environment.NewLine;
			s += "Z = " + Z.ToString("0.00") + Environment.NewLine;
			s += "z0 = " + z0.ToString("0.00") + Environment.NewLine;
			s += "Cdir = " + Cdir.ToString("0.00") + Environment.NewLine;
			s += "Csaison = " + Csaison.ToString("0.00") + Environment.NewLine;
			s += "C0 = " + C0.ToString("0.00") + Environment.NewLine;
			s += Environment.NewLine;
			s += "Sorties : " + Environment.NewLine;
			s += "Vb0 = " + Vb0.ToString("0.0000") + Environment.NewLine;
			s += "Vb = " + Vb.ToString("0.0000") + Environment.NewLine;
			s += "qb = " + qb.ToString("0.0000") + Environment.NewLine;
			s += "kr = " + kr.ToString("0.0000") + Environment.NewLine;
			s += "Cr = " + Cr.ToString("0.0000") + Environment.NewLine;
			s += "Vm = " + Vm.ToString("0.0000") + Environment.NewLine;
			s += "kl = " + kl.ToString("0.0000") + Environment.NewLine;
			s += "Iv = " + Iv.ToString("0.0000") + Environment.NewLine;
			s += "qp = " + qp.ToString("0.0000") + Environment.NewLine;
			s += Environment.NewLine;
			// Recomputed here from the current Z and Batiment, and rounded to one decimal.
			s += "Cpi : " + CpiPression().ToString("0.0") + " , " + CpiSuccion().ToString("0.0") + Environment.NewLine;
			s += "Cpe : ";
			foreach (cCpeZone z in Cpe.Zones)
			{
				s += Environment.NewLine;
				s += "\t" + z.Code + " : ";
				// Shows the Aref-dependent values that Calcul used, beside the raw 10 and 1
				// coefficients.
				s += "\tCpe : " + z.Cpe_pres(this.Batiment.Aref).ToString("0.0") + " , " + z.Cpe_suc(this.Batiment.Aref).ToString("0.0");
				s += "\tCpe10 : " + z.Cpe10_pres.ToString("0.0") + " , " + z.Cpe10_suc.ToString("0.0");
				s += "\tCpe1 : " + z.Cpe1_pres.ToString("0.0") + " , " + z.Cpe1_suc.ToString("0.0");
			}

			s += Environment.NewLine;
			s += "Zone : ";
			foreach (cPressZones p in Zones)
			{
				s += Environment.NewLine;
				s += "\t" + p.Code + " : " + "\tLargeur : " + p.Largeur.ToString("0.0") + "\tProf : " + p.Profondeur.ToString("0.0");
				s += "\tPression : " + p.Pression.ToString("0") + "\tSuccion : " + p.Succion.ToString("0");
			}
			s += Environment.NewLine;
			// Pressures are in N/m² because qp is 0.5 × 1.225 × Vm² with Vm in metres per second.
			s += "ELS : " + "\tWnet(+) = " + ELS.Pression.ToString("0") + " N/m²" + "\tWnet(-) = " + ELS.Succion.ToString("0") + " N/m²" + Environment.NewLine;
			s += "ELU : " + "\tWnet(+) = " + ELU.Pression.ToString("0") + " N/m²" + "\tWnet(-) = " + ELU.Succion.ToString("0") + " N/m²" + Environment.NewLine;

			return s;
		}
	}
}
