using System.Drawing;

namespace EuroCodes.Properties
{
    /// <summary>
    /// Images intégrées au programme (dossier Resources, ressources incorporées).
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Charge(string nom)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("EuroCodes.Resources." + nom + ".png"));
        }

        internal static Bitmap catterrains0 => Charge("catterrains0");
        internal static Bitmap catterrains2 => Charge("catterrains2");
        internal static Bitmap catterrains3a => Charge("catterrains3a");
        internal static Bitmap catterrains3b => Charge("catterrains3b");
        internal static Bitmap catterrains4 => Charge("catterrains4");
    }
}
