using System;
using System.Data;
using System.Data.Common;
using de.ZalmeZo.MitarbeiterSystem;
using de.ZalmeZo.PassagierSystem;

namespace de.ZalmeZo.Beispiel
{
    /// <summary>
    /// Ein kurzer Rundgang durch die Bibliothek, gegen die Datenbank zalmezo, die .ci/run anlegt.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Flüge, Pilot und Passagiere im Speicher
            Flug hin = new Flug("4711", "Köln", "Rom");
            Flug zurueck = new Flug("4712", "Rom", "Köln", DateTime.Today.AddDays(7));
            Pilot pilot = new Pilot("Hoch", "Max");
            pilot.FlugZuweisen(hin);
            Console.WriteLine("Flug 4711 " + hin + ", Pilot " + hin.Pilot.GanzerName);
            Passagier anna = new Passagier("Meier", "Anna");
            Passagier otto = new Passagier("Kurz", "Otto");
            anna.Info();
            Console.WriteLine("PID von " + otto.GanzerName + ": " + otto.PID);

            // Buchen und Check-in im Speicher
            Buchung buchung = anna.Buchen(hin);
            Console.WriteLine("Ticket " + buchung.TicketNummer + ", Klasse " + buchung.Klasse + ", " + buchung.Flug);
            // The + operator books otto on the return flight and yields the flight itself, so the
            // flight is what gets printed. The SpeicherTests case with flug + q checks this.
            Console.WriteLine("Otto bucht " + (zurueck + otto));
            try
            {
                // Only 4711 and 4712 exist in Flug.Fluege in this process, so this throws
                // FalscheFlugnummer. Its message has the form PID/number.
                otto.Buchen("9999");
            }
            catch (FalscheFlugnummer e)
            {
                Console.WriteLine("Falsche Flugnummer: " + e.Message);
            }
            // The events are static, so these handlers fire for every passenger from now on. They
            // must be attached before CheckIn, or nothing is printed for it.
            Passagier.CheckInStart += p => Console.WriteLine("Check-in beginnt: " + p.GanzerName);
            Passagier.CheckInEnde += p => Console.WriteLine("Check-in endet: " + p.GanzerName);
            anna.CheckIn("4711");
            Console.WriteLine("Aktueller Flug von " + anna.GanzerName + ": " + anna.AktuellerFlug);

            // Die Flüge in der Datenbank speichern und einen zurücklesen
            DataSet ds = Fluege.AlleFluege_DS();
            DataTable tabelle = ds.Tables["Fluege"];
            foreach (Flug flug in Flug.Fluege.Values)
            {
                // A flight that is already in the table is updated in place rather than added
                // again. This keeps reruns from producing duplicate keys.
                DataRow[] zeilen = tabelle.Select("fl_nr = " + flug.FlugNr);
                // The new row gets only its first column, fl_nr, from the parsed number. int.Parse
                // needs a numeric FlugNr, which holds for 4711 and 4712.
                DataRow zeile = zeilen.Length > 0 ? zeilen[0] : tabelle.Rows.Add(int.Parse(flug.FlugNr));
                zeile["fl_abflugort"] = flug.AbflugOrt;
                zeile["fl_zielort"] = flug.ZielOrt;
            }
            Fluege.Update_DS(ds);
            Console.WriteLine(Fluege.AlleFluege_DS().Tables["Fluege"].Rows.Count + " Flüge in der Datenbank");
            Console.WriteLine("Flug 4712 aus der Datenbank: " + Flug.GetFlug(4712));

            // Buchen über die Stored Procedure und in einer Transaktion
            Console.WriteLine("Buchung Nr. " + anna.Buchen(4711L) + " für " + anna.GanzerName);
            otto.Buchen(new long[] { 4711, 4712 });
            try
            {
                otto.Buchen(new long[] { 4711, 9999 });
            }
            catch (Exception e)
            {
                Console.WriteLine("Keine der Buchungen gespeichert: " + e.Message);
            }
            // The reader owns its connection, so disposing it here closes the connection too.
            using (DbDataReader dr = otto.AlleBuchungen())
            {
                while (dr.Read())
                {
                    Console.WriteLine("Buchung " + dr["bu_id"] + ": Flug " + dr["fl_nr"] + " von " + dr["fl_abflugort"] + " nach " + dr["fl_zielort"]);
                }
            }
            Console.WriteLine(otto.AlleBuchungenLoeschen() + " Buchungen von " + otto.GanzerName + " gelöscht");
            Console.WriteLine(anna.AlleBuchungenLoeschen() + " Buchung von " + anna.GanzerName + " gelöscht");

            Console.WriteLine(new Info().GetComponentInfoString());
        }
    }
}
