/*
 * Holds pressure coefficients for one roof angle: a list of per-zone coefficients and an optional
 * overall force coefficient. cCpeZone interpolates between its 1 m² and 10 m² values on a log
 * scale of the loaded area, or linearly by teta. cCfZone interpolates its minimum in the same
 * linear way.
 */
using System;
using System.Collections.Generic;

namespace EuroCodes.Modele
{
    public class cCpes
    {
        public double Angle;
        public List<cCpeZone> Zones;
        public cCfZone ZonesCpCf;
        public cCpes()
        {
            Angle = 0;
            Zones = new List<cCpeZone>();
            ZonesCpCf = null;
        }
        public cCpes(double angle)
        {
            Angle = angle;
            Zones = new List<cCpeZone>();
            ZonesCpCf = null;
        }
    }

    public class cCpeZone
    {
        public string Code;
        public double Cpe10_pres;
        public double Cpe10_suc;
        public double Cpe1_pres;
        public double Cpe1_suc;

        /// <summary>
        /// This form sets only Cpe1_pres, Cpe1_suc and Cpe10_suc, so Cpe10_pres stays 0. The
        /// five-argument form takes suction before pressure for each area.
        /// </summary>
        public cCpeZone(string code, double cpMaxi, double cpMini0, double cpMini1)
        {
            Code = code;
            Cpe1_pres = cpMaxi;
            Cpe1_suc = cpMini0;
            Cpe10_suc = cpMini1;
        }

        public cCpeZone(string code, double cpe10_sus, double cpe10_pres, double cpe1_sus, double cpe1_pres)
        {
            Code = code;
            Cpe10_pres = cpe10_pres;
            Cpe10_suc = cpe10_sus;
            Cpe1_pres = cpe1_pres;
            Cpe1_suc = cpe1_sus;
        }

        /// <summary>
        /// Linear in teta: 0 gives Cpe1_suc, 1 gives Cpe10_suc, and 0.5 their midpoint.
        /// </summary>
        public double CpMini(double teta)
        {
            return Cpe1_suc + (Cpe10_suc - Cpe1_suc) * teta;
        }

        /// <summary>
        /// At 1 m² or less the 1 m² value holds, and from 10 m² the 10 m² value. In between it
        /// moves with log10(Aref): Cpe1_pres = 1.0, Cpe10_pres = 0.8 and Aref = 5 give 1.0 − 0.2 ×
        /// 0.699 ≈ 0.86.
        /// </summary>
        public double Cpe_pres(double Aref)
        {
            if (Aref <= 1)
            {
                return Cpe1_pres;
            }
            else if (Aref >= 10)
            {
                return Cpe10_pres;
            }
            return Cpe1_pres - (Cpe1_pres - Cpe10_pres) * Math.Log10(Aref);
        }
        public double Cpe_suc(double Aref)
        {
            if (Aref <= 1)
            {
                return Cpe1_suc;
            }
            else if (Aref >= 10)
            {
                return Cpe10_suc;
            }
            return Cpe1_suc - (Cpe1_suc - Cpe10_suc) * Math.Log10(Aref);
        }
    }

    public class cCfZone
    {
        public double CfMaxi;
        public double CfMini0;
        public double CfMini1;
        public double X;

        public cCfZone(double cfMaxi, double cfMini0, double cfMini1, double x)
        {
            CfMaxi = cfMaxi;
            CfMini0 = cfMini0;
            CfMini1 = cfMini1;
            X = x;
        }

        /// <summary>
        /// teta 0 gives CfMini0 and teta 1 gives CfMini1.
        /// </summary>
        public double CfMini(double teta)
        {
            return (CfMini0 + (CfMini1 - CfMini0) * teta);
        }
    }
}
