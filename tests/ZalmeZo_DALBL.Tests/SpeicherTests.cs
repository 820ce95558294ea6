/*
 * Checks persons, flights, pilots, passenger numbering, booking and check-in in memory, with no
 * database involved. Flug.Fluege, Passagier.Passagiere and the check-in events are static and
 * shared across the whole process. For that reason each test uses its own flight numbers (T200,
 * T300, and so on) and the assembly attribute turns off parallel runs. Console output and event
 * handlers are put back in finally blocks so that the next test starts unaffected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using de.ZalmeZo.Fluggesellschaft;
using de.ZalmeZo.MitarbeiterSystem;
using de.ZalmeZo.PassagierSystem;
using Xunit;

// Flüge, Passagiere und die Check-in-Ereignisse sind statisch: die Tests laufen nacheinander.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace de.ZalmeZo.Tests
{
    /// <summary>
    /// Die Jobs, die ohne Datenbank im Speicher laufen.
    /// </summary>
    public class SpeicherTests
    {
        [Fact]
        public void PersonenHabenIhrenGanzenNamenUndIhreInfo()
        {
            StringWriter ausgabe = new StringWriter();
            TextWriter konsole = Console.Out;
            // Info writes to the console, so output is redirected to capture it. The finally block
            // restores the console even if Info throws.
            Console.SetOut(ausgabe);
            try
            {
                new Pilot("Hoch", "Max").Info();
                new Passagier("Kurz", "Otto").Info();
            }
            finally
            {
                Console.SetOut(konsole);
            }
            // A Pilot prints the "Person:" line while a Passagier prints its own line.
            Assert.Equal("Person: Max Hoch" + Environment.NewLine + "Passagier: Otto Kurz" + Environment.NewLine, ausgabe.ToString());
            Assert.Equal("Anna Meier", new Person("Meier", "Anna").GanzerName);
            Assert.Equal("Eva Lang", new Mitarbeiter("Lang", "Eva").GanzerName);
        }

        [Fact]
        public void EinNeuerFlugErsetztDenAltenMitDerselbenNummer()
        {
            new Flug("T200", "Berlin", "Rom");
            DateTime datum = new DateTime(2027, 1, 2);
            // The second flight with number T200 replaces the first in Flug.Fluege, and the date
            // constructor sets Datum.
            Flug neu = new Flug("T200", "Hamburg", "Wien", datum);
            Assert.Same(neu, Flug.Fluege["T200"]);
            Assert.Equal(datum, neu.Datum);
            Assert.Equal("von Hamburg nach Wien", neu.ToString());
        }

        [Fact]
        public void EinPilotWirdDemFlugZugewiesen()
        {
            Flug flug = new Flug("T300", "Bonn", "Paris");
            Pilot erster = new Pilot("Hoch", "Max");
            Pilot zweiter = new Pilot("Tief", "Ida");
            erster.FlugZuweisen(flug);
            Assert.Same(erster, flug.Pilot);
            ((IPilot)zweiter).FlugZuweisen(flug);
            Assert.Same(zweiter, flug.Pilot);
        }

        [Fact]
        public void PassagierNummernFolgenDerHoechsten()
        {
            // Clearing makes the numbering start from an empty dictionary. Keys 1 and 2 are then
            // given out; after 1 is removed the highest key is 2, so the next PID is 3 and 1 is
            // not reused.
            Passagier.Passagiere.Clear();
            Assert.Equal(1, new Passagier("Kurz", "Otto").PID);
            Passagier zweiter = new Passagier("Lang", "Eva");
            Assert.Equal(2, zweiter.PID);
            Passagier.Passagiere.Remove(1);
            Assert.Equal(3, new Passagier("Meier", "Anna").PID);
            Assert.Same(zweiter, Passagier.Passagiere[2]);
        }

        [Fact]
        public void BuchenImSpeicher()
        {
            Flug flug = new Flug("T500", "Köln", "Oslo");
            new Flug("T501", "Köln", "Riga");
            Passagier p = new Passagier("Kurz", "Otto");
            Buchung buchung = p.Buchen(flug);
            Assert.Same(flug, buchung.Flug);
            Assert.Same(p, buchung.Passagier);
            // Every booking here gets ticket 1234 and class "M".
            Assert.Equal(1234, buchung.TicketNummer);
            Assert.Equal("M", buchung.Klasse);
            Assert.Same(flug, p.Fluege["T500"]);

            Passagier q = new Passagier("Lang", "Eva");
            // flug + q returns the flight and books q on it, which is why T500 comes first in
            // q.Fluege.
            Assert.Same(flug, flug + q);
            q.Buchen("T501");
            Assert.Equal(new[] { "T500", "T501" }, q.Fluege.Keys);
            FalscheFlugnummer fehler = Assert.Throws<FalscheFlugnummer>(() => q.Buchen("T599"));
            Assert.Equal(q.PID + "/T599", fehler.Message);
        }

        [Fact]
        public void CheckInSetztDenAktuellenFlug()
        {
            Flug flug = new Flug("T600", "Ulm", "Nizza");
            new Flug("T601", "Ulm", "Bern");
            Passagier p = new Passagier("Kurz", "Otto");
            p.Buchen(flug);
            List<string> ereignisse = new List<string>();
            Passagier.CheckInStartHandler start = x => ereignisse.Add("Start");
            Passagier.CheckInEndeHandler ende = x => ereignisse.Add("Ende " + x.AktuellerFlug.FlugNr);
            Passagier.CheckInStart += start;
            Passagier.CheckInEnde += ende;
            try
            {
                Assert.Same(flug, p.CheckIn("T600"));
                // T601 was never booked by p, so this check-in throws after the start event has
                // fired, and the end event does not fire.
                Assert.Throws<PassagierNichtAufFlugGebucht>(() => p.CheckIn("T601"));
            }
            finally
            {
                Passagier.CheckInStart -= start;
                Passagier.CheckInEnde -= ende;
            }
            // The end handler reads AktuellerFlug, so the current flight is already set when the
            // end event fires. The failed check-in leaves it at T600.
            Assert.Equal(new[] { "Start", "Ende T600", "Start" }, ereignisse);
            Assert.Same(flug, p.AktuellerFlug);
        }

        [Fact]
        public void InfoAusserhalbDesApplicationServers()
        {
            // Outside the application server the info string begins with 0.
            Assert.Equal("0 ZalmeZo_DALBL not in Application Server!", new Info().GetComponentInfoString());
        }
    }
}
