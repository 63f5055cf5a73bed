/*
 * Builds a multi-page PDF report of a project, its building data and its snow and wind results
 * with PDFsharp, then saves it to the given file. CreateProject drives everything in order: it
 * sets the layout fields and draws the first page (header, project and building data, snow
 * section). It then starts a second page for one wind block per orientation, and ends with the
 * ELS/ELU combination tables. The drawing helpers place content from shared instance fields (row
 * height, column width, label width, top, left margin, page counter), so they work only after
 * CreateProject has assigned those. In the wind and combination sections a page is added when the
 * next block would pass 50 rows, and every added page gets its header from DrawEntete after the
 * page counter is incremented.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using EuroCodes.Modele;

namespace EuroCodes.Services
{
    /// <summary>
    /// Classe pour la création des PDF au format A4 (Système PdfSharp)
    /// </summary>
    public class cPDFCreator
    {
        // PDFsharp finds no system font outside Windows: the package's own fonts are used.
        static cPDFCreator()
        {
            // The static constructor runs before the first instance is built, so the resolver is
            // in place before the field initializers below create their XFont objects. The setting
            // is global and applies to every PDFsharp use in the process.
            PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }

        // Infos et outils de base :
        XFont fontTitre = new XFont("Arial", 9, XFontStyleEx.Bold);
        /// <summary>
        /// This and fontTitre are the fonts used by DrawNeigeResult and DrawVentResult: fontTitre
        /// for labels, fontchamp for values.
        /// </summary>
        XFont fontchamp = new XFont("Arial", 10, XFontStyleEx.Regular);
        /// <summary>
        /// Value cells are centred horizontally within their box and aligned to its top.
        /// </summary>
        XStringFormat _align = XStringFormat.TopCenter;
        /// <summary>
        /// Height of one layout row in points. Every vertical position is _top + _pasRow * ligne,
        /// where ligne counts rows and may hold halves.
        /// </summary>
        double _pasRow;
        /// <summary>
        /// Width of one of the two page columns. The right column usually holds an illustration and
        /// the left one holds labels, values and tables.
        /// </summary>
        double _pasCol;
        /// <summary>
        /// Width of the label cell; the value cell starts right after it. CreateProject sets it to
        /// 85 and later widens it to 160, and the helpers read whatever value it holds at that
        /// moment.
        /// </summary>
        double _pasLab;
        /// <summary>
        /// Y position of row 0, leaving room above it for the header drawn by DrawEntete.
        /// </summary>
        double _top;
        double _left;
        double _margecelldroite;
        /// <summary>
        /// Number of the page being drawn. DrawEntete prints it in the footer, so it must be
        /// incremented before each DrawEntete call.
        /// </summary>
        int _nbPages;

        /// <summary>
        /// Création du document PDF
        /// </summary>
        /// <param name="proj">Projet</param>
        /// <param name="_EuroCodes">Résultats du calcul au format Eurocode</param>
        /// <param name="filename">Nom du fichier</param>
        public void CreateProject(cProjet proj, cCalculEuroCode _EuroCodes, string filename)
        {
            // création du document :
            PdfDocument document = new PdfDocument();
            // Only document metadata; the visible project fields are drawn further down.
            document.Info.Title = proj.Nom;
            document.Info.Author = proj.Auteur;

            // PDFsharp adds the page with its default size, and all later layout is computed from
            // page.Width and page.Height.
            PdfPage page = document.AddPage();
            _nbPages = 1;
            XGraphics gfx = XGraphics.FromPdfPage(page);

            XFont font = new XFont("Arial", 9, XFontStyleEx.Bold);
            XFont fontchamp = new XFont("Arial", 10, XFontStyleEx.Regular);

            _pasRow = 14;
            // Content width is the page width minus 30 pt margins on each side, split into two
            // columns. For a page about 595 pt wide, each column is about 267.6 pt.
            _pasCol = (page.Width - 60) / 2;
            _pasLab = 85;

            // Row 0 starts 8 rows below the top edge: 10 + 14 * 8 = 122 pt. The header must
            // therefore end above this point.
            _top = 10 + (_pasRow * 8);
            _left = 30;
            _margecelldroite = 10;

            // The row counter starts half a row above _top so the first grey title band sits just
            // under the header. Row -0.5 is y = 122 - 7 = 115 pt.
            double ligne = -0.5;

            // Entête document :
            DrawEntete(gfx, page, proj, true);

            // Ligne titre infos projet :
            ligne = -0.5;
            // The grey band starts 1.5 pt above the text box so the bold title sits inside it. It
            // spans both columns (_pasCol * 2).
            gfx.DrawRectangle(XBrushes.LightGray, new XRect(_left, _top + _pasRow * ligne - 1.5, _pasCol * 2, _pasRow));
            gfx.DrawString("Informations Projet :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            ligne += 1.5;

            // Each info line has two label/value pairs. The left pair starts at _left and the
            // right pair at _left + _pasCol, and each value sits _pasLab to the right of its
            // label.
            gfx.DrawString("Référence :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Ref, fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);

            gfx.DrawString("Auteur :", font, XBrushes.Black, new XRect(_left + _pasCol, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Auteur, fontchamp, XBrushes.Black, new XRect(_left + _pasCol + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);
            ligne++;
            gfx.DrawString("Projet :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Nom, fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);

            gfx.DrawString("Date :", font, XBrushes.Black, new XRect(_left + _pasCol, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            // The date prints as day/month/year with two-digit day and month.
            gfx.DrawString(proj.DateCreation.ToString("dd/MM/yyyy"), fontchamp, XBrushes.Black, new XRect(_left + _pasCol + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);
            ligne++;

            gfx.DrawString("Adresse :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Adresse, fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);

            gfx.DrawString("Altitude :", font, XBrushes.Black, new XRect(_left + _pasCol, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            // The "0" format rounds the altitude to whole metres.
            gfx.DrawString(proj.Altitude.ToString("0") + " m", fontchamp, XBrushes.Black, new XRect(_left + _pasCol + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);
            ligne++;

            // The postcode and town have no label of their own, so they read as the second line of
            // the address.
            gfx.DrawString(proj.CP + " " + proj.Ville, fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString("Cat. terrain :", font, XBrushes.Black, new XRect(_left + _pasCol, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.CategorieTerrain.id, fontchamp, XBrushes.Black, new XRect(_left + _pasCol + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);
            ligne++;

            // A rule across the full content width, from the left margin to the same distance from
            // the right edge.
            gfx.DrawLine(XPens.DarkGray, _left, _top + (_pasRow * ligne), page.Width - _left, _top + (_pasRow * ligne));
            ligne += 0.5;

            gfx.DrawString("Bâtiment :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Batiment.GetTypeToiture(), fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab, _pasRow), XStringFormats.TopLeft);

            // From here the label cell is 160 pt wide to fit the longer building labels. This
            // value stays in the field and is also used by DrawNeigeResult and DrawVentResult.
            _pasLab = 160;
            ligne += 1.5;
            // The building illustration goes in the right column and may take up to 13 rows (182
            // pt). DrawImage shrinks it to fit but never enlarges it.
            DrawImage(gfx, proj.Batiment.GetIllustrationFile(), _left + _pasCol, _top + _pasRow * ligne, _pasCol, _pasRow * 13);

            // type ouverture
            if ((proj.Batiment.Typebatiment == 0) || (proj.Batiment.Typebatiment == 2))
            {
                // The openings row is printed only for Typebatiment 0 or 2. The row counter
                // advances only when the row is drawn, so the rows below move up when it is
                // skipped.
                ligne++;
                gfx.DrawString("Ouvertures :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
                gfx.DrawString(proj.Batiment.GetOuvertures(), fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            }

            // Hauteur
            ligne++;
            gfx.DrawString("Hauteur (h) :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Batiment.HauteurFaitage.ToString("0.00") + " m", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // Largeur
            ligne++;
            gfx.DrawString("Dimension perpendiculaire au vent (b) :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Batiment.b.ToString("0.00") + " m", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // Largeur
            ligne++;
            gfx.DrawString("Dimension dans la direction du vent (d) :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Batiment.d.ToString("0.00") + " m", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // Angle1
            ligne++;
            gfx.DrawString("Angle de la toiture (α1) :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            // The roof angle is shown in degrees, followed in brackets by the value
            // GetAnglePercent returns for it.
            gfx.DrawString(proj.Batiment.Angle1.ToString("0.0") + "° (" + proj.Batiment.GetAnglePercent(proj.Batiment.Angle1).ToString("0.0") + "%)", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // CoefObstruction
            if (proj.Batiment.Typebatiment == 1)
            {
                // Printed only when Typebatiment is 1, taking one extra row.
                ligne++;
                gfx.DrawString("Coefficient d'obstruction :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
                gfx.DrawString(proj.Batiment.CoefObstruction.ToString("0.00") ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            }

            // Aref
            ligne++;
            gfx.DrawString("Surface de chargement :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Batiment.Aref.ToString("0.00") + " m²", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // CP
            ligne++;
            gfx.DrawString("Charge permanente :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Batiment.ChargePermanente.ToString("0.00") + " N/m²", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // Neige :
            ligne = 21;
            // The snow section starts at a fixed row, 21.5, however many building rows were
            // printed above. Its title band is at y = 122 + 14 * 21.5 = 423 pt.
            ligne += 0.5;
            gfx.DrawRectangle(XBrushes.LightGray, new XRect(_left, _top + _pasRow * ligne - 1.5, _pasCol * 2, _pasRow));
            gfx.DrawString("Contraintes Neige :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            ligne += 1.5;

            // DrawNeigeResult does not return a row position. It works on its own copy of the row
            // counter, so the caller advances ligne by a fixed amount.
            DrawNeigeResult(gfx, page, proj, _EuroCodes, ligne);
            ligne += 12;

            // nouvelle page :
            page = document.AddPage();
            // Each page gets its own XGraphics. From here on, all drawing goes through the new
            // gfx.
            gfx = XGraphics.FromPdfPage(page);
            _nbPages++;
            ligne = 0;
            // firstpage is false, so this header also prints the project reference and name under
            // its rule.
            DrawEntete(gfx, page, proj, false);

            // Vent :
            gfx.DrawRectangle(XBrushes.LightGray, new XRect(_left, _top + _pasRow * ligne - 1.5, _pasCol * 2, _pasRow));
            gfx.DrawString("Contraintes Vent :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            ligne += 1.5;

            // Region
            gfx.DrawString("Région Vent :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            // A null wind region prints as an empty cell.
            gfx.DrawString(proj.Commune.Vent ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // Cd
            gfx.DrawString("Coefficient Direction :", font, XBrushes.Black, new XRect(_left + _pasCol, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.VentCoefDirection.ToString("0.00") ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasCol + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            ligne++;

            // CoefOrographie
            gfx.DrawString("Coefficient Orographie :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.VentCoefOrographie.ToString("0.00") ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // CoefSaison
            gfx.DrawString("Coefficient Saison :", font, XBrushes.Black, new XRect(_left + _pasCol, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.VentCoefSaison.ToString("0.00") ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasCol + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            ligne++;

            // CoefRugosite
            gfx.DrawString("Rugosité Zo :", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.VentCoefRugosite.ToString("0.00") ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * ligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);

            // After four lines the counter is at 5.0 and the next rule is drawn there. With the
            // extra half row below, the first wind block starts at row 5.5.
            ligne += 1.5;

            gfx.DrawLine(XPens.DarkGray, _left, _top + (_pasRow * ligne), page.Width - _left, _top + (_pasRow * ligne));
            ligne += 0.5;

            // Each wind orientation takes a fixed 14-row block. From row 5.5, blocks start at 5.5,
            // 19.5 and 33.5, since 33.5 + 14 = 47.5 is not over 50. A fourth block would reach
            // 61.5, so it moves to a new page at row 0.
            foreach (cCalculVent vent in _EuroCodes.Vent)
            {
                if (ligne + 14 > 50)
                {
                    page = document.AddPage();
                    gfx = XGraphics.FromPdfPage(page);
                    ligne = 0;
                    _nbPages++;
                    DrawEntete(gfx, page, proj, false);
                }
                // DrawVentResult draws within the 14 rows reserved here and does not report how
                // much it used.
                DrawVentResult(gfx, page, proj, vent, ligne);
                ligne += 14;
            }

            // Nouvelle page comb :
            if (_EuroCodes.CombinaisonELS.Count > 1)
            {
                // With more than one combination set, the combinations always start on a fresh
                // page.
                page = document.AddPage();
                gfx = XGraphics.FromPdfPage(page);
                ligne = 0;
                _nbPages++;
                DrawEntete(gfx, page, proj, false);
            }
            // A fallback break for the single-set case, used when fewer than 9 rows are left
            // before row 50.
            if (ligne + 9 > 50)
            {
                page = document.AddPage();
                gfx = XGraphics.FromPdfPage(page);
                ligne = 0;
                _nbPages++;
                DrawEntete(gfx, page, proj, false);
            }

            // Combinaisons :
            for (int i = 0; i < _EuroCodes.CombinaisonELS.Count; i++)
            {
                // The test doubles the row count, so it reads as ligne + rows > 25, where rows is
                // max(ELU count + 2, 7). Worked example with five zones on a fresh page: rows is 7
                // and (0 + 7) * 2 = 14 fits, and one set uses 18 rows. The second set starts at
                // 18: (18 + 7) * 2 = 50 is not over 50, so it fits. The third set starts at 36: 86
                // is over 50, so it moves to a new page.
                if ((ligne + Math.Max(_EuroCodes.CombinaisonELU[i].Count + 2, 7)) * 2 > 50)
                {
                    page = document.AddPage();
                    gfx = XGraphics.FromPdfPage(page);
                    ligne = 0;
                    _nbPages++;
                    DrawEntete(gfx, page, proj, false);
                }

                // The loop runs over the CombinaisonELS count but also reads CombinaisonELU[i] and
                // Vent[i]. Those lists need at least as many entries, and entry i of each is
                // treated as the same orientation.
                gfx.DrawRectangle(XBrushes.LightGray, new XRect(_left, _top + _pasRow * ligne - 1.5, _pasCol * 2, _pasRow));
                gfx.DrawString("Combinaisons Orientation " + _EuroCodes.Vent[i].Batiment.OrientationVent.ToString() + "°", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
                ligne++;

                ligne += 0.5;
                gfx.DrawString("Combinaisons : ELS ", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
                ligne++;

                // The right column shows the result image of the same orientation next to the ELS
                // table.
                DrawImage(gfx, _EuroCodes.Vent[i].Batiment.GetResultatFile(), _left + _pasCol, _top + _pasRow * ligne, _pasCol, _pasRow * 13);
                DrawZones(gfx, _EuroCodes.CombinaisonELS[i], _left, _top + _pasRow * ligne, _pasCol - _margecelldroite);
                // At least 7 rows are reserved for a table, even a short one. With more zones the
                // space grows to the zone count + 2 rows, so the ELU title is drawn below the ELS
                // table.
                ligne += Math.Max(_EuroCodes.CombinaisonELS[i].Count + 2, 7);

                gfx.DrawString("Combinaisons : ELU ", font, XBrushes.Black, new XRect(_left, _top + _pasRow * ligne, _pasLab, _pasRow), XStringFormats.TopLeft);
                ligne++;
                DrawZones(gfx, _EuroCodes.CombinaisonELU[i], _left, _top + _pasRow * ligne, _pasCol - _margecelldroite);
                ligne += Math.Max(_EuroCodes.CombinaisonELU[i].Count + 2, 7);
                ligne += 0.5;
            }

            // Save :
            document.Save(filename);
        }

        /// <summary>
        /// Dessine l'entête du document (avec les infos du distributeur, etc...)
        /// </summary>
        /// <param name="gfx"></param>
        private void DrawEntete(XGraphics gfx, PdfPage page, cProjet proj, bool firstpage)
        {
            // The logo fills at most the left half of the page, minus 20 pt, and 6 rows (84 pt) in
            // height, starting 10 pt from the top.
            DrawImage(gfx, Program.serv.GetLogo(), _left, 10, ((double)page.Width / 2) - 20, _pasRow * 6);

            int nblignes = 0;
            int tailleligne = 12;
            XFont fontlogo = new XFont("Arial", 14, XFontStyleEx.Bold);
            XFont fontligne = new XFont("Arial", 9, XFontStyleEx.Regular);
            XBrush brush = XBrushes.Black;
            // The company name is right-aligned in the right half of the page on the first header
            // line. The address lines start one row (14 pt) below it.
            gfx.DrawString(Program.config.Nom, fontlogo, brush, new XRect(((double)page.Width / 2), 10 + (tailleligne * nblignes), ((double)page.Width / 2) - _left, _pasRow), XStringFormats.TopRight);

            // Each contact line is printed only when its value is not an empty string. Only
            // printed lines take a 12 pt slot, so there are no gaps between them.
            if (Program.config.Adr1 != "")
            {
                gfx.DrawString(Program.config.Adr1, fontligne, brush, new XRect(((double)page.Width / 2), 10 + _pasRow + (tailleligne * nblignes), ((double)page.Width / 2) - _left, tailleligne), XStringFormats.TopRight);
                nblignes++;
            }
            if (Program.config.Adr2 != "")
            {
                gfx.DrawString(Program.config.Adr2, fontligne, brush, new XRect(((double)page.Width / 2), 10 + _pasRow + (tailleligne * nblignes), ((double)page.Width / 2) - _left, tailleligne), XStringFormats.TopRight);
                nblignes++;
            }
            // The postcode and town line appears only when both values are non-empty.
            if ((Program.config.CP != "") && (Program.config.Ville != ""))
            {
                gfx.DrawString(Program.config.CP + " " + Program.config.Ville, fontligne, brush, new XRect(((double)page.Width / 2), 10 + _pasRow + (tailleligne * nblignes), ((double)page.Width / 2) - _left, tailleligne), XStringFormats.TopRight);
                nblignes++;
            }
            if (Program.config.Tel != "")
            {
                gfx.DrawString("Tel : " + Program.config.Tel, fontligne, brush, new XRect(((double)page.Width / 2), 10 + _pasRow + (tailleligne * nblignes), ((double)page.Width / 2) - _left, tailleligne), XStringFormats.TopRight);
                nblignes++;
            }
            if (Program.config.Email != "")
            {
                gfx.DrawString("Email : " + Program.config.Email, fontligne, brush, new XRect(((double)page.Width / 2), 10 + _pasRow + (tailleligne * nblignes), ((double)page.Width / 2) - _left, tailleligne), XStringFormats.TopRight);
                nblignes++;
            }
            if (Program.config.Web != "")
            {
                gfx.DrawString("Web : " + Program.config.Web, fontligne, brush, new XRect(((double)page.Width / 2), 10 + _pasRow + (tailleligne * nblignes), ((double)page.Width / 2) - _left, tailleligne), XStringFormats.TopRight);
                nblignes++;
            }
            // At least 4 line slots are counted, so the rule does not rise into the logo area.
            // With 2 contact lines the rule is at 10 + 14 + 12 * 4 = 72 pt. With all 6 lines it is
            // at 96 pt, and the project line under it ends at 108 pt, above row 0 at 122 pt.
            if (nblignes < 4)
            {
                nblignes = 4;
            }

            gfx.DrawLine(XPens.DarkGray, _left, 10 + _pasRow + (tailleligne * nblignes), page.Width - _left, 10 + _pasRow + (tailleligne * nblignes));

            if (!firstpage)
            {
                // Pages after the first repeat the project reference and name just under the rule.
                // The first page already shows them in the project block.
                gfx.DrawString(proj.Ref + " - " + proj.Nom, fontligne, brush, new XRect(_left, 10 + _pasRow + (tailleligne * nblignes), page.Width - _left, tailleligne), XStringFormats.TopLeft);
            }

            // The footer sits 30 pt above the bottom edge. It shows the executing assembly's
            // version on the left and the page number from _nbPages on the right, in the same box.
            gfx.DrawString("Rapport généré avec le logiciel RoofCode version " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), fontligne, brush, new XRect(_left, page.Height - 30, page.Width - (_left * 2), tailleligne), XStringFormats.CenterLeft);
            gfx.DrawString("Page " + _nbPages.ToString(), fontligne, brush, new XRect(_left, page.Height - 30, page.Width - (_left * 2), tailleligne), XStringFormats.CenterRight);
        }

        /// <summary>
        /// Fonction pour afficher les résultats neige
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="page"></param>
        /// <param name="proj"></param>
        /// <param name="_EuroCodes"></param>
        /// <param name="ligne"></param>
        private void DrawNeigeResult(XGraphics gfx, PdfPage page, cProjet proj, cCalculEuroCode _EuroCodes, double ligne)
        {
            // The row counter is a local copy, so advancing it does not change the caller's ligne.
            double myligne = ligne;
            // The snow result image is in the right column at the section's first row, in the same
            // 13-row box used for the other illustrations.
            DrawImage(gfx, proj.Batiment.GetResultatNeigeFile(), _left + _pasCol, _top + _pasRow * myligne, _pasCol, _pasRow * 13);

            gfx.DrawString("Région Neige :", fontTitre, XBrushes.Black, new XRect(_left, _top + _pasRow * myligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.Commune.Neige ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * myligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            myligne++;
            gfx.DrawString("Coefficient Exposition :", fontTitre, XBrushes.Black, new XRect(_left, _top + _pasRow * myligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.NeigeCoefExposition.ToString("0.00") ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * myligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            myligne++;
            gfx.DrawString("Coefficient Thermique :", fontTitre, XBrushes.Black, new XRect(_left, _top + _pasRow * myligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(proj.NeigeCoefThermique.ToString("0.00") ?? "", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * myligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            myligne++;

            // The snow table starts right after the three coefficient rows. DrawNeige itself
            // leaves one more 15 pt row empty before its first line.
            DrawNeige(gfx, proj, _EuroCodes, _left, _top + _pasRow * myligne, _pasCol - _margecelldroite);

        }

        /// <summary>
        /// Fonction pour dessiner un résultat de vent
        /// </summary>
        /// <param name="gfx"></param>
        /// <param name="page"></param>
        /// <param name="proj"></param>
        /// <param name="_Vent"></param>
        /// <param name="ligne"></param>
        private void DrawVentResult(XGraphics gfx, PdfPage page, cProjet proj, cCalculVent _Vent, double ligne)
        {
            // The block is laid out as five label/value rows, one blank row, the zone table at row
            // +6, and a rule at row +13. The rule falls inside the 14 rows the caller reserves.
            double myligne = ligne;
            DrawImage(gfx, _Vent.Batiment.GetResultatFile(), _left + _pasCol, _top + _pasRow * myligne, _pasCol, _pasRow * 13);
            gfx.DrawString("Orientation :", fontTitre, XBrushes.Black, new XRect(_left, _top + _pasRow * myligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(_Vent.Batiment.OrientationVent.ToString("0") + "°", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * myligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            myligne++;
            gfx.DrawString("Vitesse de référence :", fontTitre, XBrushes.Black, new XRect(_left, _top + _pasRow * myligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(_Vent.Vb.ToString("0") + " m/s", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * myligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            myligne++;
            gfx.DrawString("Pression de pointe :", fontTitre, XBrushes.Black, new XRect(_left, _top + _pasRow * myligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(_Vent.qp.ToString("0") + " Pa", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * myligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            myligne++;
            gfx.DrawString("ELS :", fontTitre, XBrushes.Black, new XRect(_left, _top + _pasRow * myligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            // ELS and ELU show pressure first and suction second, each rounded to whole pascals.
            gfx.DrawString(_Vent.ELS.Pression.ToString("0") + " Pa / " + _Vent.ELS.Succion.ToString("0") + " Pa", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * myligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            myligne++;
            gfx.DrawString("ELU :", fontTitre, XBrushes.Black, new XRect(_left, _top + _pasRow * myligne, _pasLab, _pasRow), XStringFormats.TopLeft);
            gfx.DrawString(_Vent.ELU.Pression.ToString("0") + " Pa / " + _Vent.ELU.Succion.ToString("0") + " Pa", fontchamp, XBrushes.Black, new XRect(_left + _pasLab, _top + _pasRow * myligne, _pasCol - _pasLab - _margecelldroite, _pasRow), _align);
            myligne++;
            myligne++;

            DrawZones(gfx, _Vent.Zones, _left, _top + _pasRow * myligne, _pasCol - _margecelldroite);
            // Seven rows of 14 pt (98 pt) hold the table header and up to five zone rows of 15 pt
            // (90 pt). The rule is drawn after that fixed space whatever the zone count.
            myligne += 7;
            gfx.DrawLine(XPens.DarkGray, _left, _top + (_pasRow * myligne), page.Width - _left, _top + (_pasRow * myligne));
        }

        /// <summary>
        /// Génération du tableau de zonage :
        /// </summary>
        /// <param name="gfx"></param>
        private void DrawZones(XGraphics gfx, List<cPressZones> zones, double x, double y, double width)
        {

            // Draws a five-column table (zone, L, P, pressure, suction) with a header row and one
            // row per zone. Each column is width / 5 wide and each row is 15 pt high, so n zones
            // take (n + 1) * 15 pt below y.
            XFont fonttitre = new XFont("Arial", 9, XFontStyleEx.Bold);
            XFont fontcel = new XFont("Arial", 9, XFontStyleEx.Regular);

            double pasy = 15;
            double ligne = y;
            double left = x;
            double col = 0;
            double colmax = 0;
            double pascol = width / 5;
            XBrush fb = XBrushes.White;
            XBrush tb = XBrushes.Black;

            // Entête
            gfx.DrawRectangle(XPens.DarkGray, fb, left, ligne + (pasy * col) - 1, width, pasy);
            gfx.DrawString("Zone", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
            colmax++;
            gfx.DrawString("L", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
            colmax++;
            gfx.DrawString("P", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
            colmax++;
            gfx.DrawString("Pression", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
            colmax++;
            gfx.DrawString("Succion", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);

            // For an empty list only the header row is drawn.
            foreach (cPressZones z in zones)
            {

                col++;
                // Each zone supplies its own fill and text colours, converted to PDFsharp colours
                // through their ARGB integer values.
                fb = new XSolidBrush(XColor.FromArgb(z.FillColor().ToArgb()));
                tb = new XSolidBrush(XColor.FromArgb(z.FontColor().ToArgb()));
                gfx.DrawRectangle(XPens.DarkGray, fb, left, ligne + (pasy * col) - 1, width, pasy);
                // The column index is reset for each row, while col counts rows, starting at 1 for
                // the first zone.
                colmax = 0;
                gfx.DrawString(z.Code, fontcel, tb, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
                colmax++;
                gfx.DrawString(z.Largeur.ToString("0.0") + " m", fontcel, tb, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
                colmax++;
                gfx.DrawString(z.Profondeur.ToString("0.0") + " m", fontcel, tb, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
                colmax++;
                gfx.DrawString(z.Pression.ToString("0") + " Pa", fontcel, tb, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
                colmax++;
                gfx.DrawString(z.Succion.ToString("0") + " Pa", fontcel, tb, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);

            }

        }

        /// <summary>
        /// Génération du tableau de neige :
        /// </summary>
        private void DrawNeige(XGraphics gfx, cProjet proj, cCalculEuroCode _EuroCodes, double x, double y, double width)
        {

            // Draws the snow load table. Labels span the first three of five columns, starting 5
            // pt inside the border, and values sit centred in the fifth column. The rows are drawn
            // in order, each 15 pt lower than the previous one.
            XFont fonttitre = new XFont("Arial", 9, XFontStyleEx.Bold);
            XFont fontcel = new XFont("Arial", 9, XFontStyleEx.Regular);

            double pasy = 15;
            double ligne = y;
            double left = x;
            double col = 0;
            double colmax = 0;
            double pascol = width / 5;
            double marge = 5;
            XBrush fb = XBrushes.White;

            // The counter is incremented before the first row, so the table begins one 15 pt row
            // below y.
            col++;
            gfx.DrawRectangle(XPens.DarkGray, left, ligne + (pasy * col) - 1, width, pasy);
            colmax = 0;
            gfx.DrawString("Charge normale sans accumulation :", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol) + marge, ligne + (pasy * col), pascol * 3, pasy), XStringFormats.CenterLeft);
            colmax = 4;
            gfx.DrawString(_EuroCodes.Neige.S1.ToString("0") + " Pa", fontcel, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);

            if (proj.Batiment.Typebatiment == 2)
            {
                col++;
                // For Typebatiment 2 a double-height box is drawn. It shows half of Sacc2 on its
                // first line and the full Sacc2 on its second line, which has no label of its own.
                gfx.DrawRectangle(XPens.DarkGray, left, ligne + (pasy * col) - 1, width, pasy * 2);
                colmax = 0;
                gfx.DrawString("Charge normale avec accumulation :", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol) + marge, ligne + (pasy * col), pascol * 3, pasy), XStringFormats.CenterLeft);
                colmax = 4;
                gfx.DrawString((_EuroCodes.Neige.Sacc2 / 2).ToString("0") + " Pa", fontcel, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);
                col++;
                colmax = 4;
                gfx.DrawString(_EuroCodes.Neige.Sacc2.ToString("0") + " Pa", fontcel, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);

            }
            // accidentielle :
            col++;
            // The accidental load row is always printed, after any accumulation rows.
            gfx.DrawRectangle(XPens.DarkGray, left, ligne + (pasy * col) - 1, width, pasy * 1);
            colmax = 0;
            gfx.DrawString("Charge Accidentelle :", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol) + marge, ligne + (pasy * col), pascol * 3, pasy), XStringFormats.CenterLeft);
            colmax = 4;
            gfx.DrawString(_EuroCodes.Neige.Sad1.ToString("0") + " Pa", fontcel, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);

            // maj
            if ((proj.Batiment.Typebatiment == 2) && (proj.Batiment.Angle1 < 0))
            {
                // The valley load row appears only for Typebatiment 2 with a negative Angle1. It
                // shows the sum S1 + Smaj.
                col++;
                gfx.DrawRectangle(XPens.DarkGray, left, ligne + (pasy * col) - 1, width, pasy * 1);
                colmax = 0;
                gfx.DrawString("Charge de noue :", fonttitre, XBrushes.Black, new XRect(left + (colmax * pascol) + marge, ligne + (pasy * col), pascol * 3, pasy), XStringFormats.CenterLeft);
                colmax = 3;
                colmax = 4;
                gfx.DrawString((_EuroCodes.Neige.S1 + _EuroCodes.Neige.Smaj).ToString("0") + " Pa", fontcel, XBrushes.Black, new XRect(left + (colmax * pascol), ligne + (pasy * col), pascol, pasy), XStringFormats.Center);

            }
        }

        /// <summary>
        /// Dessine le logo
        /// </summary>
        /// <param name="gfx"></param>
        private void DrawLogo(XGraphics gfx)
        {
            // Draws the logo at a fixed position 10 pt from the top-left corner. It is scaled down
            // to at most 70 pt high with its proportions kept; a shorter logo keeps its size.
            XImage img = XImage.FromFile(Program.serv.GetLogo());
            // Converts pixels to points using the image resolution: pixels * 72 / dpi. For
            // example, 300 px at 150 dpi gives 144 pt.
            double width = img.PixelWidth * 72 / img.HorizontalResolution;
            double height = img.PixelHeight * 72 / img.VerticalResolution;

            if (height > 70)
            {
                width = width * 70 / height;
                height = 70;
            }

            gfx.DrawImage(img, 10, 10, width, height);
            img.Dispose();
        }

        /// <summary>
        /// Dessine une image
        /// </summary>
        /// <param name="gfx"></param>
        private void DrawImage(XGraphics gfx, string file, double x, double y, double width, double height)
        {
            // Draws an image file with its top-left corner at (x, y), scaled down to fit a
            // width-by-height box. The proportions are kept and the image is never enlarged.
            string filename = file;
            XImage img = XImage.FromFile(filename);
            // The natural size in points is pixels * 72 / dpi. For example, 600 x 400 px at 96 dpi
            // gives 450 x 300 pt.
            double souhaitwidth = img.PixelWidth * 72 / img.HorizontalResolution;
            double souhaitheight = img.PixelHeight * 72 / img.VerticalResolution;

            // Height is fitted first, then width. For 450 x 300 pt into 267.6 x 182 pt, the height
            // step gives 273 x 182. The width step then gives 267.6 x about 178.4, and both limits
            // hold.
            if (souhaitheight > height)
            {
                souhaitwidth = souhaitwidth * height / souhaitheight;
                souhaitheight = height;
            }
            if (souhaitwidth > width)
            {
                souhaitheight = souhaitheight * width / souhaitwidth;
                souhaitwidth = width;
            }
            gfx.DrawImage(img, x, y, souhaitwidth, souhaitheight);
            // The image is released right after drawing, once DrawImage has been called on it.
            img.Dispose();
        }
    }

}
