/*
 * Builds the SQLite schema for a database file: InitializeDatabase, overriding the cBase method,
 * calls CreateCommunes, which runs one CREATE TABLE statement on the inherited _conn connection,
 * so that connection must already be open.
 */
using Microsoft.Data.Sqlite;

namespace EuroCodes.Base
{
    internal class cBaseBuilder : cBase
    {
        public cBaseBuilder(string filename) : base(filename)
        {
            
        }

        public override void InitializeDatabase()
        {
            CreateCommunes();
        }

        public void CreateCommunes()
        {
            // IF NOT EXISTS lets repeated runs on the same file succeed; an existing Communes
            // table is kept as is, even if its columns differ from these.
            SqliteCommand cmd = new SqliteCommand("CREATE TABLE IF NOT EXISTS Communes (" +
                "Code VARCHAR(10) PRIMARY KEY, " +
                "CodePostal VARCHAR(10) NULL, " +
                "Commune VARCHAR(100) NULL, " +
                "CommuneMajuscule VARCHAR(100) NULL, " +
                "Canton VARCHAR(100) NULL, " +
                "Departement string NULL, " +
                "L93_X int NULL, " +
                "L93_Y int NULL, " +
                "ZMin int NULL, " +
                "ZMax int NULL, " +
                "Seisme int NULL, " +
                "Neige varchar(5) NULL, " +
                "Vent varchar(5) NULL " +
                ")", _conn);
            cmd.ExecuteReader();
        }

    }
}
