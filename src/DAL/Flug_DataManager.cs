using System.Data;
using System.Data.Common;
using Npgsql;

namespace de.ZalmeZo.DAL
{
    /// <summary>
    /// Liest und schreibt die Tabelle fluege der ZalmeZo-Datenbank.
    /// </summary>
    public class Flug_DataManager
    {
        /// <summary>
        /// Eine neue, noch geschlossene Verbindung mit der Verbindungszeichenfolge aus den Einstellungen.
        /// </summary>
        internal static NpgsqlConnection Verbindung()
        {
            return new NpgsqlConnection(Properties.Settings.Default.ZalmeZoConnectionString);
        }

        /// <summary>
        /// Alle Flüge in der Tabelle "Fluege" eines DataSets.
        /// </summary>
        public static DataSet AlleFluege_DS()
        {
            DataSet ds = new DataSet();
            using (NpgsqlConnection con = Verbindung())
            {
                new NpgsqlDataAdapter("SELECT * FROM fluege", con).Fill(ds, "Fluege");
            }
            return ds;
        }

        /// <summary>
        /// Schreibt die neuen, geänderten und gelöschten Zeilen der Tabelle "Fluege" zurück.
        /// </summary>
        public static void Update(DataSet ds)
        {
            using (NpgsqlConnection con = Verbindung())
            {
                NpgsqlDataAdapter da = new NpgsqlDataAdapter("SELECT * FROM fluege", con);
                NpgsqlCommandBuilder cb = new NpgsqlCommandBuilder(da);
                da.Update(ds, "Fluege");
            }
        }

        /// <summary>
        /// Ein Reader über die Zeile des Flugs; die Verbindung schließt mit dem Reader.
        /// </summary>
        public DbDataReader GetFlug_DR(long FlugNr)
        {
            NpgsqlConnection con = Verbindung();
            NpgsqlCommand cmd = new NpgsqlCommand("SELECT * FROM fluege WHERE fl_nr = @nr", con);
            cmd.Parameters.AddWithValue("nr", FlugNr);
            con.Open();
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
    }
}
