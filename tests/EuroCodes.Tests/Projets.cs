/*
 * Shared helpers for the tests. Nouveau fills a complete cProjet, Calcule runs the calculator
 * without any form, and Messages captures and closes the message boxes an action opens. Nouveau
 * resets Program.config and appFolder, which other tests change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EuroCodes.Modele;

namespace EuroCodes.Tests
{
    /// <summary>
    /// Projets construits par les tests comme le formulaire les construit.
    /// </summary>
    static class Projets
    {
        /// <summary>
        /// Only the building type, angles, altitude and the commune's Neige and Vent values vary.
        /// Everything else is fixed: the Saint-Lys commune, a 20 × 12 building with an 8 m ridge,
        /// and terrain category index 2, whose z0 also sets VentCoefRugosite.
        /// </summary>
        internal static cProjet Nouveau(int type, double angle, int altitude = 163, string neige = "C2", string vent = "2")
        {
            // Reset here because other tests point appFolder at temporary folders and replace the
            // config.
            Program.serv.appFolder = AppDomain.CurrentDomain.BaseDirectory;
            Program.config = new cConfig();
            cCategorieTerrain categorie = new cCalculEuroCode().GetCategorieTerrain()[2];
            return new cProjet
            {
                Ref = "REF-42",
                Nom = "Hangar",
                Auteur = "Test",
                DateCreation = new DateTime(2026, 1, 2),
                Adresse = "1 rue de l'Église",
                CP = "31470",
                Ville = "Saint-Lys",
                Commentaires = "",
                Commune = new cCommune { Code = "31499_0", Nom = "Saint-Lys", CodePostal = "31470", Zmin = 163, Zmax = 229, Neige = neige, Vent = vent },
                Altitude = altitude,
                CategorieTerrain = categorie,
                VentCoefRugosite = categorie.z0,
                Batiment = new cBatiment { Typebatiment = type, Ouvertures = 0, HauteurFaitage = 8, b = 20, d = 12, Angle1 = angle, Angle2 = angle, Aref = 10, ChargePermanente = 250 }
            };
        }

        internal static cCalculEuroCode Calcule(cProjet p)
        {
            cCalculEuroCode e = new cCalculEuroCode();
            // If AffecteProjet fails, Calcule does not run. Either failure throws with the
            // calculator's ErreurMessage.
            if (!e.AffecteProjet(p) || !e.Calcule())
                throw new Exception(e.ErreurMessage);
            return e;
        }

        /// <summary>
        /// Lance l'action en fermant chaque boîte de message qu'elle ouvre, comme l'utilisateur
        /// cliquerait OK ; rend leurs textes (sous Mono, la boîte est un formulaire ouvert).
        /// </summary>
        internal static List<string> Messages(Action action)
        {
            List<string> textes = new List<string>();
            // A Windows Forms timer ticks through the message loop, which a modal box keeps
            // running, so every 50 ms it can find and close whatever boxes the action has opened.
            using (Timer minuterie = new Timer { Interval = 50 })
            {
                minuterie.Tick += (s, e) =>
                {
                    // ToArray copies the matching forms first, because closing a form removes it
                    // from OpenForms while the loop runs.
                    foreach (Form boite in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                    {
                        // The text is read by reflection from the non-public msgbox_text instance
                        // field.
                        textes.Add((string)boite.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(boite));
                        boite.Close();
                    }
                };
                minuterie.Start();
                action();
            }
            return textes;
        }
    }
}
