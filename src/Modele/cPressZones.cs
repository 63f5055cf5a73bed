/*
 * Result for one roof zone: its size, pressure and suction values, optional action labels, and the
 * colours used to draw it.
 */
using System;
using System.Drawing;

namespace EuroCodes.Modele
{
    public class cPressZones
    {
        public string Code;
        public double Largeur;
        public double Profondeur;
        public double Pression;
        public double Succion;
        public string ActionsPression;
        public string ActionsSuccion;
        public cPressZones(string code, double largeur, double profondeur, double pression, double succion)
        {
            Code = code;
            Largeur = largeur;
            Profondeur = profondeur;
            Pression = pression;
            Succion = succion;
            ActionsPression = "";
            ActionsSuccion = "";
        }
        public cPressZones(string code, double largeur, double profondeur, double pression, double succion, 
            string actionspression, string actionssuccion)
        {
            Code = code;
            Largeur = largeur;
            Profondeur = profondeur;
            Pression = pression;
            Succion = succion;
            ActionsPression = actionspression;
            ActionsSuccion = actionssuccion;
        }
        /// <summary>
        /// Darker blues go to zones nearer the edge. Codes starting with F and the exact code BC
        /// get the darkest, G or C the next, H or B the next, J the lightest, and anything else
        /// white. BC is tested first, so it escapes the B rule; a null Code throws.
        /// </summary>
        public Color FillColor()
        {
            if ( Code.StartsWith("F") ||  Code == "BC")
                return Color.FromArgb(46 , 46, 236);
            else if (Code.StartsWith("G") || Code.StartsWith("C"))
                return Color.FromArgb(93, 93, 236);
            else if (Code.StartsWith("H") || Code.StartsWith("B"))
                return Color.FromArgb(142, 142, 236);
            else if (Code.StartsWith("J"))
                return Color.FromArgb(189, 189, 236);
            return Color.White;
        }

        /// <summary>
        /// White text appears only on the darkest fill, using the same test as FillColor.
        /// </summary>
        public Color FontColor()
        {
            if (Code.StartsWith("F") || Code == "BC")
                return Color.White;
            return Color.Black;
        }
    }
}
