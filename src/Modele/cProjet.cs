/*
 * Gathers everything saved in a project file: the commune, building, terrain category, identity
 * fields, and wind and snow coefficients. cServices writes and reads it with XmlSerializer, which
 * goes through the public fields and the parameterless constructor. The coefficients initialised
 * to 1 keep that value when a loaded file lacks them.
 */
using EuroCodes.Services;
using System;

namespace EuroCodes.Modele
{
    public class cProjet
    {
        public cCommune Commune;
        public cBatiment Batiment;
        public cCategorieTerrain CategorieTerrain;
        public int Altitude;
        public string Ref;
        public string Nom;
        public string Auteur;
        public DateTime DateCreation;
        public string Adresse;
        public string CP;
        public string Ville;
        public string Commentaires;
        public double VentCoefRugosite;
        public double VentCoefDirection = 1;
        public double VentCoefOrographie = 1;
        public double VentCoefSaison = 1;
        public double NeigeCoefExposition = 1;
        public double NeigeCoefThermique = 1;
        public cProjet()
        {
        }
    }
}
