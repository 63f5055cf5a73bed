/*
 * Describes the building being studied and derives roof-zone geometry and display images from it.
 * Typebatiment selects the roof kind (0, 1 or 2, labelled by GetTypeToiture), and OrientationVent
 * holds the wind direction in degrees. LargeurZone and ProfondeurZone combine both with b, d and
 * the e property to give the width and depth of each lettered zone. The image-path methods pick a
 * file under the application folder from the same fields. Clone gives an independent copy.
 */
using System;
using System.Linq;

namespace EuroCodes.Modele
{
    /// <summary>
    /// All fields are value types, so the memberwise Clone yields a copy that shares nothing with
    /// the original.
    /// </summary>
    public class cBatiment : ICloneable
    {
        public int Typebatiment;
        public int Ouvertures;
        public int OrientationVent;
        public double HauteurFaitage;
        public double b;
        public double d;
        public double Angle1;
        public double Angle2;
        public double CoefObstruction;
        public double Aref;
        public double ChargePermanente;



        /// <summary>
        /// Only 0 and 1 have labels; any other value gives an empty string.
        /// </summary>
        public string GetOuvertures()
        {
            if (Ouvertures == 0)
                return "Fermé 4 côtés";
            else if (Ouvertures == 1)
                return "Ouvert 1 côté";
            return "";
        }

        /// <summary>
        /// Zone reference length, the smaller of b and twice the ridge height: with b = 20 and
        /// HauteurFaitage = 6, e = 12.
        /// </summary>
        public double e
        {
            get { return Math.Min(b, 2 * HauteurFaitage); }
        }

        /// <summary>
        /// Converts a slope in degrees to percent: 45° gives 100, and 30° gives about 57.7.
        /// </summary>
        public double GetAnglePercent(double _a)
        {
            return Math.Tan(_a * System.Math.PI / 180.0) * 100.0;
        }

        /// <summary>
        /// Width of a named zone for the current type and orientation. With b = 20 and e = 12 on a
        /// type 0 roof at 0°, F = 3, G = 14 and H = 20. A zone name not listed for the case, or a
        /// type other than 0 to 2, returns 0.0, and names are case-sensitive.
        /// </summary>
        public double LargeurZone(string Zone)
        {
            if (Typebatiment == 0)
            {
                if ((OrientationVent == 0) || (OrientationVent == 180))
                {
                    if (Zone == "F")
                    {
                        return e / 4;
                    }
                    else if (Zone == "G")
                    {
                        return b - (e / 2);
                    }
                    else if (Zone == "H")
                    {
                        return b;
                    }
                    else
                        return 0.0;
                }
                else
                {
                    if (Zone == "Fup" || Zone == "Flow")
                    {
                        return e / 4;
                    }
                    else if (Zone == "G")
                    {
                        return b - (e / 2);
                    }
                    else if (Zone == "H")
                    {
                        return b;
                    }
                    else if (Zone == "I")
                    {
                        return b;
                    }
                    else
                        return 0.0;
                }
            }
            else if (Typebatiment == 1)
            {
                // Type 1 widths do not use e: A and C take 8/10 of b and B takes 1/10, so b = 10
                // gives 8, 1 and 8. Any other zone name falls through to the final return 0.0.
                if (Zone == "A")
                {
                    return b - 2 * b / 10;
                }
                else if (Zone == "B")
                {
                    return (b / 10);
                }
                else if (Zone == "C")
                {
                    return (b - 2 * b / 10);
                }
            }
            else if (Typebatiment == 2)
            {
                if (OrientationVent == 0 || OrientationVent == 180)
                {
                    if (Zone == "F")
                    {
                        return e / 4;
                    }
                    else if (Zone == "G")
                    {
                        return (b - (e / 2));
                    }
                    else if (Zone == "H")
                    {
                        return b;
                    }
                    else if (Zone == "I")
                    {
                        return b;
                    }
                    else if (Zone == "J")
                    {
                        return b;
                    }
                    return 0.0;
                }
                else
                {
                    if (Zone == "F")
                    {
                        return e / 4;
                    }
                    else if (Zone == "G")
                    {
                        return (b - (e / 2));
                    }
                    else if (Zone == "H")
                    {
                        return b;
                    }
                    else if (Zone == "I")
                    {
                        return b;
                    }
                    return 0.0;
                }

            }
            return 0.0;
        }
        /// <summary>
        /// Depth of a zone, following the same cases as LargeurZone. With d = 15 and e = 12 on a
        /// type 0 roof at 0°, F and G are 1.2 deep and H is 13.8.
        /// </summary>
        public double ProfondeurZone(string Zone)
        {
            if (Typebatiment == 0)
            {
                if ((OrientationVent == 0) || (OrientationVent == 180))
                {
                    if (Zone == "F")
                    {
                        return e / 10;
                    }
                    else if (Zone == "G")
                    {
                        return e / 10;
                    }
                    else if (Zone == "H")
                    {
                        return (d - e / 10);
                    }
                    else
                        return 0.0;
                }
                else
                {
                    if (Zone == "Fup" || Zone == "Flow")
                    {
                        return e / 10;
                    }
                    else if (Zone == "G")
                    {
                        return e / 10;
                    }
                    else if (Zone == "H")
                    {
                        return (e / 2 - e / 10);
                    }
                    else if (Zone == "I")
                    {
                        return (d - e / 2);
                    }
                    else
                        return 0.0;
                }
            }
            else if (Typebatiment == 1)
            {
                // Type 1: A and B take 8/10 of d and C takes 1/10, independent of orientation.
                if (Zone == "A")
                {
                    return d - 2 * d / 10;
                }
                else if (Zone == "B")
                {
                    return d - 2 * d / 10;
                }
                else if (Zone == "C")
                {
                    return (d / 10);
                }
            }
            else if (Typebatiment == 2)
            {
                if (OrientationVent == 0 || OrientationVent == 180)
                {
                    if (Zone == "F")
                    {
                        return e / 10;
                    }
                    else if (Zone == "G")
                    {
                        return e / 10;
                    }
                    else if (Zone == "H")
                    {
                        return d / 2 - e / 10;
                    }
                    else if (Zone == "I")
                    {
                        return d / 2 - e / 10;
                    }
                    else if (Zone == "J")
                    {
                        return (e / 10);
                    }
                    return 0.0;
                }
                else
                {
                    if (Zone == "F")
                    {
                        return e / 10;
                    }
                    else if (Zone == "G")
                    {
                        return e / 10;
                    }
                    else if (Zone == "H")
                    {
                        return e / 2 - e / 10;
                    }
                    else if (Zone == "I")
                    {
                        return (d - e / 2);
                    }
                    return 0.0;
                }

            }
            return 0.0;
        }

        public string GetTypeToiture()
        {
            if (Typebatiment == 0)
            {
                return "Toiture un versant";
            }
            else if (Typebatiment == 1)
            {
                return "Toiture un versant isolé";
            }
            else if (Typebatiment == 2)
            {
                return "Toiture deux versants";
            }
            return "";
        }

        /// <summary>
        /// Builds &lt;appFolder&gt;/visuels/ and picks an image by type and orientation; for type
        /// 2, a negative Angle1 selects the 'neg' variant. Combinations without a file, such as
        /// type 2 at 180° or type 0 at 45°, return an empty string.
        /// </summary>
        public string GetIllustrationFile()
        {
            // exemple : <appFolder>/visuels/1ve0.png
            string file = Program.serv.appFolder;
            if (!file.EndsWith("/"))
            {
                file = file + "/";
            }
            file = file + "visuels/";

            if (Typebatiment == 0)
            {
                if (OrientationVent == 0)
                {
                    return file + "1ve0.png";
                }
                else if (OrientationVent == 90)
                {
                    return file + "1ve90.png";
                }
                else if (OrientationVent == 180)
                {
                    return file + "1ve180.png";
                }
            }
            else if (Typebatiment == 1)
            {
                return file + "1vi0.png";
            }
            else if (Typebatiment == 2)
            {
                if (Angle1 >= 0)
                {
                    if (OrientationVent == 0)
                    {
                        return file + "2ve0.png";
                    }
                    else if (OrientationVent == 90)
                    {
                        return file + "2ve90.png";
                    }
                }
                else
                {
                    if (OrientationVent == 0)
                    {
                        return file + "2ve0neg.png";
                    }
                    else if (OrientationVent == 90)
                    {
                        return file + "2ve90neg.png";
                    }
                }
            }
			return "";
		}

		/// <summary>
		/// Same selection as GetIllustrationFile with the _res suffix; an unmatched combination
		/// also returns an empty string.
		/// </summary>
		public string GetResultatFile()
		{
			// exemple : <appFolder>/visuels/1ve0_res.png
			string file = Program.serv.appFolder;
			if (!file.EndsWith("/"))
			{
				file = file + "/";
			}
			file = file + "visuels/";

			if (Typebatiment == 0)
			{
				if (OrientationVent == 0)
				{
					return file + "1ve0_res.png";
				}
				else if (OrientationVent == 90)
				{
					return file + "1ve90_res.png";
				}
				else if (OrientationVent == 180)
				{
					return file + "1ve180_res.png";
				}
			}
			else if (Typebatiment == 1)
			{
				return file + "1vi0_res.png";
			}
			else if (Typebatiment == 2)
			{
				if (Angle1 >= 0)
				{
					if (OrientationVent == 0)
					{
						return file + "2ve0_res.png";
					}
					else if (OrientationVent == 90)
					{
						return file + "2ve90_res.png";
					}
				}
				else
				{
					if (OrientationVent == 0)
					{
						return file + "2ve0neg_res.png";
					}
					else if (OrientationVent == 90)
					{
						return file + "2ve90neg_res.png";
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Snow result image: orientation is ignored, and only the type and, for type 2, the sign
		/// of Angle1 matter.
		/// </summary>
		public string GetResultatNeigeFile()
		{
			// exemple : <appFolder>/visuels/1ve0_resneige.png
			string file = Program.serv.appFolder;
			if (!file.EndsWith("/"))
			{
				file = file + "/";
			}
			file = file + "visuels/";

			if (Typebatiment == 0)
			{
				return file + "1ve0_resneige.png";
			}
			else if (Typebatiment == 1)
			{
				return file + "1vi0_resneige.png";
			}
			else if (Typebatiment == 2)
			{
				if (Angle1 >= 0)
				{
					return file + "2ve0_resneige.png";
				}
				else
				{
					return file + "2ve0neg_resneige.png";
				}
			}
			return "";
		}

		public object Clone()
		{
			return this.MemberwiseClone();
		}
	}
}
