using System.Data;
using System.Data.Common;
using Npgsql;

namespace de.ZalmeZo.DAL
{
    /// <summary>
    /// Bucht, listet und löscht die Buchungen eines Passagiers in der ZalmeZo-Datenbank.
    /// </summary>
    public class Passagier_DataManager
    {
        /// <summary>
        /// Bucht über die Stored Procedure buchung und gibt die Nummer der neuen Buchung zurück.
        /// </summary>
        public long Buchung(long PID, long Flugnummer)
        {
            using (NpgsqlConnection con = Flug_DataManager.Verbindung())
            {
                con.Open();
                return Buchung(con, null, PID, Flugnummer);
            }
        }

        private static long Buchung(NpgsqlConnection con, NpgsqlTransaction tx, long PID, long Flugnummer)
        {
            NpgsqlCommand cmd = new NpgsqlCommand("buchung", con, tx);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("pid", PID);
            cmd.Parameters.AddWithValue("flugnr", Flugnummer);
            return (long)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Bucht alle Flüge in einer Transaktion: alle oder, wenn eine Buchung scheitert, keine.
        /// </summary>
        public void MehrfachBuchung(long PID, long[] Flugnummern)
        {
            using (NpgsqlConnection con = Flug_DataManager.Verbindung())
            {
                con.Open();
                NpgsqlTransaction tx = con.BeginTransaction();
                try
                {
                    foreach (long Flugnummer in Flugnummern)
                    {
                        Buchung(con, tx, PID, Flugnummer);
                    }
                    tx.Commit();
                }
                catch
                {
                    tx.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Löscht alle Buchungen des Passagiers und gibt ihre Anzahl zurück.
        /// </summary>
        public long AlleBuchungenLoeschen(long PID)
        {
            using (NpgsqlConnection con = Flug_DataManager.Verbindung())
            {
                NpgsqlCommand cmd = new NpgsqlCommand("DELETE FROM buchungen WHERE bu_pid = @pid", con);
                cmd.Parameters.AddWithValue("pid", PID);
                con.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Ein Reader über die Buchungen des Passagiers mit ihren Flügen; die Verbindung schließt mit dem Reader.
        /// </summary>
        public DbDataReader AlleBuchungen(long PID)
        {
            NpgsqlConnection con = Flug_DataManager.Verbindung();
            NpgsqlCommand cmd = new NpgsqlCommand(
                "SELECT * FROM buchungen JOIN fluege ON bu_fl_nr = fl_nr WHERE bu_pid = @pid ORDER BY bu_id", con);
            cmd.Parameters.AddWithValue("pid", PID);
            con.Open();
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
    }
}
