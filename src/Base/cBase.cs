/*
 * Stores the French communes table in a SQLite file and reads it back. The constructor only builds
 * the connection. Open must be called before ImportCommuneFile or any GetCommunes query, and Close
 * releases it. ImportCommuneFile empties the Communes table and refills it from a
 * semicolon-separated file, writing one row per postal code through CreateSQLCommune. The three
 * lookups turn each result row into a cCommune through MapCommune. Name search relies on the
 * upper-case, accent-free copy of the name that the import stores alongside each commune.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using EuroCodes.Modele;
using System.IO;

namespace EuroCodes.Base
{
    /// <summary>
    /// Database access shared by the service layer; InitializeDatabase is the hook the service
    /// calls right after Open.
    /// </summary>
    internal class cBase
    {
        string _file;
        string _connectionstring;
        protected SqliteConnection _conn;

        public cBase(string filename)
        {
            _file = filename;
            // The path is wrapped in single quotes so that a path containing spaces or semicolons
            // stays one DataSource value.
            _connectionstring = "DataSource='" + _file + "'";
            // Creating the connection does not open it; every command below needs Open to have
            // been called first.
            _conn = new SqliteConnection(_connectionstring);
        }

        public void Open()
        {
            _conn.Open();
        }

        public void Close()
        {
            _conn.Close();
        }
        /// <summary>
        /// Empty in this class; virtual so that a derived class can supply its own setup.
        /// </summary>
        public virtual void InitializeDatabase()
        {
        }

        public void ImportCommuneFile(string file)
        {
            //Code; Nom; CodePostal; Départements; Canton; L93_X; L93_Y; Zmin; Zmax; Seisme; Neige; Vent
            // Lecture csv, dans une transaction : une erreur en cours de fichier laisse la table
            // telle qu'elle était
            using (StreamReader sr = new StreamReader(file, System.Text.Encoding.Default))
            using (SqliteTransaction tr = _conn.BeginTransaction())
            {
                long n = 0;

                // suppression toutes les communes
                string sql = "delete from Communes";
                using (SqliteCommand cmd = new SqliteCommand(sql, _conn, tr))
                    cmd.ExecuteNonQuery();

                // Réécriture de toutes les communes
                while (!sr.EndOfStream)
                {
                    string s = sr.ReadLine();
                    if (n > 0)
                    {
                        string[] ss = s.Split(';');
                        // Each data line must split into exactly 13 fields; otherwise the
                        // exception aborts the import and disposing the uncommitted transaction
                        // rolls it back.
                        if (ss.Length != 13)
                            throw new Exception("Erreur ligne " + s.ToString() + " Nombre de colonnes incorect : " + ss.Length.ToString()  + " au lieu de 13 attendues !");
                        else
                        {
                            // Cas de vatimesnil - 2 codes postaux
                            // 27697;Vatimesnil;27320-27930;27;Conches-en-Ouche;4 486 252,37;3 327 103,07;213;211;1 a;A;11
                            //codePostal123-codePostal9
                            string[] _cps = ss[3].Split('-');
                            // Field 3 may list several postal codes separated by '-'; each becomes
                            // its own row, and c is passed on so the row's Code gets its own
                            // suffix (for example '27320-27930' gives two rows, suffixed _0 and
                            // _1).
                            for (int c = 0; c < _cps.Length; c++)
                            {
                                // Left-pads to five characters by prefixing a zero and keeping the
                                // last five: '1000' gives '01000', and '27320' gives '027320' then
                                // '27320'. A code shorter than four characters makes Substring
                                // throw, which aborts the import.
                                string CP = "0" + _cps[c];
                                CP = CP.Substring(CP.Length-5,5);
                                sql = CreateSQLCommune(ss, c, CP);
                                using (SqliteCommand cmd = new SqliteCommand(sql, _conn, tr))
                                    cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    // Incremented for every line, the header included, so only the first line of
                    // the file is treated as the header.
                    n++;
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Normalizes a string by removing all accents and diacritics.
        /// </summary>
        /// <param name="text">The text to normalize.</param>
        private string RemoveDiacritics(string text)
        {
            // Decomposing to form D splits an accented letter into its base letter plus a
            // combining mark, for example 'é' into 'e' and U+0301; dropping the NonSpacingMark
            // characters then leaves only the base letters.
            string formD = text.Normalize(NormalizationForm.FormD);
            StringBuilder sb = new StringBuilder();

            foreach (char ch in formD)
            {
                UnicodeCategory uc = System.Globalization.CharUnicodeInfo.GetUnicodeCategory(ch);
                if (uc != UnicodeCategory.NonSpacingMark)
                {
                    sb.Append(ch);
                }
            }
            // Recomposing puts the remaining characters back into canonical composed form.
            return (sb.ToString().Normalize(NormalizationForm.FormC));
        }

        /// <summary>
        /// Used both when storing CommuneMajuscule and when searching it, so both sides compare in
        /// the same form: 'Évreux' gives 'EVREUX'. A null argument throws.
        /// </summary>
        public string ToUpperSansAccent(string _s)
        {
            return RemoveDiacritics(_s).ToUpper();
        }

        /// <summary>
        /// Builds one INSERT for a CSV line. Field 2 plus '_' plus the postal-code index becomes
        /// Code, and field 1 gives the name and its upper-case accent-free copy. Fields 5 and 4
        /// give Canton and Departement, fields 6 to 9 the coordinates and altitudes, field 10
        /// Seisme, and fields 11 and 12 Neige and Vent. Text values have embedded single quotes
        /// doubled, as SQL string literals require.
        /// </summary>
        private string CreateSQLCommune(string[] _s, int _n, string CodePostal)
        {
            string sql = "INSERT INTO Communes (Code,CodePostal,Commune,CommuneMajuscule,Canton,Departement,L93_X,L93_Y,ZMin,ZMax,Seisme,Neige,Vent) values ";
            sql = sql + "(";
            sql = sql + "'" + _s[2].Replace("'", "''") + "_" + _n.ToString() + "',";
            sql = sql + "'" + CodePostal.Replace("'", "''") + "',";
            sql = sql + "'" + _s[1].Replace("'", "''") + "',";
            sql = sql + "'" + ToUpperSansAccent(_s[1].Replace("'", "''")) + "',";
            sql = sql + "'" + _s[5].Replace("'", "''") + "',";
            sql = sql + "'" + _s[4].Replace("'", "''") + "',";
            Int32 i;
            // A field that does not parse as a whole Int32 is stored as null: '213' is stored as
            // 213, while '213,5' or an empty field becomes null, which MapCommune later reads back
            // as 0.
            if (Int32.TryParse(_s[6], out i))
            {
                sql = sql + "'" + i.ToString() + "',";
            }
            else
            {
                sql = sql + "null,";
            }
            if (Int32.TryParse(_s[7], out i))
            {
                sql = sql + "'" + i.ToString() + "',";
            }
            else
            {
                sql = sql + "null,";
            }
            if (Int32.TryParse(_s[8], out i))
            {
                sql = sql + "'" + i.ToString() + "',";
            }
            else
            {
                sql = sql + "null,";
            }
            if (Int32.TryParse(_s[9], out i))
            {
                sql = sql + "'" + i.ToString() + "',";
            }
            else
            {
                sql = sql + "null,";
            }
            //Code; Nom; CodePostal; Départements; Canton; L93_X; L93_Y; Zmin; Zmax; Seisme; Neige; Vent
            if (_s[10] == "")
            {
                // The empty case is tested first because Substring(0,1) on an empty string would
                // throw.
                sql = sql + "null,";
            }
            else if (Int32.TryParse(_s[10].Substring(0,1), out i))
            {
                // Only the first character is parsed: '1 a' stores 1, while a field starting with
                // a letter falls through to null below.
                sql = sql + "'" + i.ToString() + "',";
            }
            else
            {
                sql = sql + "null,";
            }
            // Neige and Vent are kept as text, unlike the numeric columns before them.
            sql = sql + "'" + _s[11].Replace("'", "''") + "',";
            sql = sql + "'" + _s[12].Replace("'", "''") + "'";
            sql = sql + ")";
            return sql;
        }

        /// <summary>
        /// Prefix match on the postal code: '27' returns every row whose code starts with 27, and
        /// null or '' returns the whole table. A '%' or '_' inside cp acts as a LIKE wildcard.
        /// </summary>
        public List<cCommune> GetCommunesFromCP(string cp)
        {
            List<cCommune> communes = new List<cCommune>();
            string sql = "select distinct * from Communes where CodePostal like @cp || '%' order by Commune";
            SqliteCommand cmd = new SqliteCommand(sql, _conn);
            cmd.Parameters.AddWithValue("@cp", cp ?? "");
            SqliteDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                communes.Add(MapCommune(rdr));
            }
            rdr.Close();
            return communes;
        }
        /// <summary>
        /// Substring match on the stored upper-case accent-free name; the argument is normalised
        /// the same way, so 'evreux' finds 'Évreux'. A commune imported under two postal codes
        /// comes back once per code, since those rows differ.
        /// </summary>
        public List<cCommune> GetCommunesFromName(string name)
        {
            List<cCommune> communes = new List<cCommune>();
            string sql = "select distinct * from Communes where CommuneMajuscule like '%' || @name || '%' order by Commune";
            SqliteCommand cmd = new SqliteCommand(sql, _conn);
            cmd.Parameters.AddWithValue("@name", ToUpperSansAccent(name));
            SqliteDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                communes.Add(MapCommune(rdr));
            }
            rdr.Close();
            return communes;
        }
        /// <summary>
        /// Exact match on Code, which includes the '_n' suffix added at import. If several rows
        /// match, the loop keeps the last one read; no match returns null.
        /// </summary>
        public cCommune GetCommunesFromCode(string code)
        {
            cCommune c = null;
            string sql = "select distinct * from Communes where Code = @code order by Commune";
            SqliteCommand cmd = new SqliteCommand(sql, _conn);
            cmd.Parameters.AddWithValue("@code", code ?? "");
            SqliteDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                c = MapCommune(rdr);
            }
            rdr.Close();
            return c;
        }

        /// <summary>
        /// Reads columns by name, so the column order in the table does not matter. The five
        /// numeric columns map null to 0. The text columns are read without a null check, and
        /// CommuneMajuscule is not read at all.
        /// </summary>
        private cCommune MapCommune(SqliteDataReader rdr)
        {
            cCommune c = new cCommune();

            c.Code = rdr.GetString(rdr.GetOrdinal("Code"));
            c.CodePostal = rdr.GetString(rdr.GetOrdinal("CodePostal"));
            c.Nom = rdr.GetString(rdr.GetOrdinal("Commune"));
            c.Canton = rdr.GetString(rdr.GetOrdinal("Canton"));
            c.Departement = rdr.GetString(rdr.GetOrdinal("Departement"));
            if (rdr.IsDBNull(rdr.GetOrdinal("L93_X")))
            {
                c.L93_X = 0;
            }
            else
            {
                c.L93_X = rdr.GetInt32(rdr.GetOrdinal("L93_X"));
            }
            if (rdr.IsDBNull(rdr.GetOrdinal("L93_Y")))
            {
                c.L93_Y = 0;
            }
            else
            {
                c.L93_Y = rdr.GetInt32(rdr.GetOrdinal("L93_Y"));
            }
            if (rdr.IsDBNull(rdr.GetOrdinal("ZMin")))
            {
                c.Zmin = 0;
            }
            else
            {
                c.Zmin = rdr.GetInt32(rdr.GetOrdinal("ZMin"));
            }
            if (rdr.IsDBNull(rdr.GetOrdinal("ZMax")))
            {
                c.Zmax = 0;
            }
            else
            {
                c.Zmax = rdr.GetInt32(rdr.GetOrdinal("ZMax"));
            }
            if (rdr.IsDBNull(rdr.GetOrdinal("Seisme")))
            {
                c.Seisme = 0;
            }                
            else
            {
                c.Seisme = rdr.GetInt32(rdr.GetOrdinal("Seisme"));
            }
            c.Neige = rdr.GetString(rdr.GetOrdinal("Neige"));
            c.Vent = rdr.GetString(rdr.GetOrdinal("Vent"));

            return c;
        }
    }
}
