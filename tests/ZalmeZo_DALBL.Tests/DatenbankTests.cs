/*
 * Exercises the data access layer against a real database: DataSet reading and writing, loading
 * one flight, stored-procedure bookings, all-or-nothing multiple bookings, and listing and
 * deleting bookings. FluegeAnlegen makes sure the needed flight rows exist without inserting
 * duplicates, so each test can run alone and repeatedly. Booking tests first delete the
 * passenger's old bookings so that counts start at zero. Flight numbers such as 8999 are assumed
 * never to exist in fluege.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using de.ZalmeZo.PassagierSystem;
using Xunit;

namespace de.ZalmeZo.Tests
{
    /// <summary>
    /// Die Jobs des Data-Access-Layers, gegen die Datenbank zalmezo, die .ci/run anlegt.
    /// </summary>
    public class DatenbankTests
    {
        /// <summary>
        /// Legt die Flüge an, die noch nicht in der Datenbank stehen.
        /// </summary>
        private static void FluegeAnlegen(params int[] Nummern)
        {
            DataSet ds = Fluege.AlleFluege_DS();
            foreach (int nr in Nummern)
            {
                // Checking first keeps repeated runs from inserting a key that is already there.
                if (ds.Tables["Fluege"].Select("fl_nr = " + nr).Length == 0)
                {
                    // The values follow the column order fl_nr, departure, destination.
                    // EinFlugAusDerDatenbank relies on this, expecting "von Frankfurt nach Ziel
                    // 8001".
                    ds.Tables["Fluege"].Rows.Add(nr, "Frankfurt", "Ziel " + nr);
                }
            }
            Fluege.Update_DS(ds);
        }

        [Fact]
        public void FluegeAlsDataSetLesenUndSpeichern()
        {
            DataSet ds = Fluege.AlleFluege_DS();
            DataTable t = ds.Tables["Fluege"];
            // Rows left over from earlier runs are deleted first, so that the same numbers can be
            // inserted again on every run.
            foreach (DataRow alt in t.Select("fl_nr IN (7001, 7002)"))
            {
                alt.Delete();
            }
            t.Rows.Add(7001, "Berlin", "Rom");
            t.Rows.Add(7002, "Bonn", "Oslo");
            Fluege.Update_DS(ds);

            ds = Fluege.AlleFluege_DS();
            t = ds.Tables["Fluege"];
            Assert.Equal("Oslo", t.Select("fl_nr = 7002")[0]["fl_zielort"]);
            // This second round covers the update and delete paths, after the first round covered
            // inserts.
            t.Select("fl_nr = 7001")[0]["fl_zielort"] = "Wien";
            t.Select("fl_nr = 7002")[0].Delete();
            Fluege.Update_DS(ds);

            t = Fluege.AlleFluege_DS().Tables["Fluege"];
            Assert.Equal("Wien", t.Select("fl_nr = 7001")[0]["fl_zielort"]);
            Assert.Empty(t.Select("fl_nr = 7002"));
        }

        [Fact]
        public void EinFlugAusDerDatenbank()
        {
            FluegeAnlegen(8001);
            Flug flug = Flug.GetFlug(8001);
            Assert.Equal("von Frankfurt nach Ziel 8001", flug.ToString());
            Assert.Same(flug, Flug.Fluege["8001"]);

            // Mit nur einer Verbindung im Pool geht es nur weiter, wenn GetFlug seinen Reader schließt.
            string alt = Properties.Settings.Default.ZalmeZoConnectionString;
            Properties.Settings.Default["ZalmeZoConnectionString"] = alt + ";Maximum Pool Size=1;Timeout=2";
            try
            {
                // No flight 8999 exists, so GetFlug throws. The next two calls succeed with only
                // one pooled connection only if this failing path also gave its connection back.
                Assert.Throws<System.InvalidOperationException>(() => Flug.GetFlug(8999));
                Flug.GetFlug(8001);
                Assert.Equal("von Frankfurt nach Ziel 8001", Flug.GetFlug(8001).ToString());
            }
            finally
            {
                // The setting is restored in finally so that later tests get the normal pool
                // again.
                Properties.Settings.Default["ZalmeZoConnectionString"] = alt;
            }
        }

        [Fact]
        public void BuchenMitStoredProcedure()
        {
            FluegeAnlegen(8001);
            Passagier p = new Passagier("Kurz", "Otto");
            long erste = p.Buchen(8001L);
            Assert.True(erste > 0);
            // This relies on booking numbers rising by one, with no other booking in between.
            Assert.Equal(erste + 1, p.Buchen(8001L));
        }

        [Fact]
        public void MehrfachBuchungAllesOderNichts()
        {
            FluegeAnlegen(8001, 8002);
            Passagier p = new Passagier("Kurz", "Otto");
            p.AlleBuchungenLoeschen();
            Assert.Throws<Npgsql.PostgresException>(() => p.Buchen(new long[] { 8001, 8999 }));
            // Zero here shows that the rollback also removed the 8001 booking made before 8999
            // failed.
            Assert.Equal(0, p.AlleBuchungenLoeschen());
            p.Buchen(new long[] { 8001, 8002 });
            Assert.Equal(2, p.AlleBuchungenLoeschen());
        }

        [Fact]
        public void AlleBuchungenMitIhrenFluegen()
        {
            FluegeAnlegen(8001, 8002);
            Passagier p = new Passagier("Kurz", "Otto");
            p.AlleBuchungenLoeschen();
            p.Buchen(8002L);
            p.Buchen(8001L);
            List<string> fluege = new List<string>();
            using (DbDataReader dr = p.AlleBuchungen())
            {
                while (dr.Read())
                {
                    fluege.Add(dr["fl_nr"] + " " + dr["fl_zielort"]);
                }
            }
            // 8002 was booked first, and the result is ordered by bu_id, so the list follows
            // booking order, not flight number.
            Assert.Equal(new[] { "8002 Ziel 8002", "8001 Ziel 8001" }, fluege);
        }

        [Fact]
        public void AlleBuchungenLoeschenNurDesPassagiers()
        {
            FluegeAnlegen(8001);
            Passagier p = new Passagier("Kurz", "Otto");
            Passagier andere = new Passagier("Lang", "Eva");
            p.AlleBuchungenLoeschen();
            andere.AlleBuchungenLoeschen();
            p.Buchen(8001L);
            p.Buchen(8001L);
            andere.Buchen(8001L);
            // The second call returns 0 and the other passenger still has 1, which shows that
            // deletion filters by PID alone.
            Assert.Equal(2, p.AlleBuchungenLoeschen());
            Assert.Equal(0, p.AlleBuchungenLoeschen());
            Assert.Equal(1, andere.AlleBuchungenLoeschen());
        }
    }
}
