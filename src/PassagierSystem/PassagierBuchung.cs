/*
 * A passenger gets a PID from the static Passagiere registry, keeps its own list of booked
 * flights, and checks in on one of them, raising static start and end events. In-memory bookings
 * go through Buchen(Flug) directly, or through the global Flug.Fluege lookup by number. The
 * long-based overloads pass the PID to the data layer. Two exception types report unknown flight
 * numbers and check-in on unbooked flights. Buchung is a plain record returned by a booking.
 */
using System;

namespace de.ZalmeZo.PassagierSystem
{
    public class FalscheFlugnummer : ApplicationException
    {
        public FalscheFlugnummer(string Beschreibung)
            : base(Beschreibung)
        { }
    }

    /// <summary>
    /// Derives from FalscheFlugnummer, so a catch for that type also catches this one.
    /// </summary>
    public class PassagierNichtAufFlugGebucht : FalscheFlugnummer
    {
        public PassagierNichtAufFlugGebucht(string Beschreibung)
            : base(Beschreibung)
        { }
    }
	
		[Serializable]
		public class Passagier : Person
		{

        /// <summary>
        /// Set only by the two-argument constructor. A passenger from the parameterless constructor
        /// keeps 0 and is not registered.
        /// </summary>
        public readonly long PID;
        private Flug _AktuellerFlug;
        public Flug AktuellerFlug
        {
            get { return _AktuellerFlug; }
        }
		
		public delegate void CheckInStartHandler(Passagier p); 
		/// <summary>
		/// Static, so a handler attached once receives check-ins of every passenger.
		/// </summary>
		public static event CheckInStartHandler CheckInStart;
		public delegate void CheckInEndeHandler(Passagier p);
		public static event CheckInEndeHandler CheckInEnde;
			
        [CLSCompliant(false)]
        public Fluege Fluege = new Fluege();

        [CLSCompliant(false)]
        public static Passagiere Passagiere = new Passagiere();


        public Passagier()
        { }

        public Passagier(string Name, string Vorname)
            :base(Name, Vorname)
        {
            // The first passenger created gets 1, the next 2, and so on, as assigned by
            // Passagiere.Add.
            PID = Passagiere.Add(this);
        }

        public Buchung Buchen(Flug flug)
        {
            // Throws ArgumentException if this passenger already booked that flight number. The
            // Buchung is only returned, not stored.
            Fluege.Add(flug.FlugNr, flug);
            Buchung buchung = new Buchung();
            buchung.Flug = flug;
            buchung.Passagier = this;
			
            return buchung;
        }

        public void Buchen(string Flugnummer)
        {
            // Looks the number up in the global flight list; the message is PID and number, e.g.
            // "3/LH1".
            if (!Flug.Fluege.ContainsKey(Flugnummer))
            {
                throw new FalscheFlugnummer(PID + "/" + Flugnummer);
            }
            Buchen(Flug.Fluege[Flugnummer]);
        }

        public Flug CheckIn(string Flugnummer)
        {

            // Raised before the booking check, so start handlers also see check-ins that then
            // throw; CheckInEnde fires only on success.
            if (CheckInStart != null)
            {
                CheckInStart(this);
            }

            if (!Fluege.ContainsKey(Flugnummer))
            {
                throw new PassagierNichtAufFlugGebucht(PID + "/" + Flugnummer);
            }
            _AktuellerFlug = Fluege[Flugnummer];
            if (CheckInEnde != null)
            {
                CheckInEnde(this);
            }
            return Fluege[Flugnummer];
        }
		
		public override void Info()
		{
			Console.WriteLine("Passagier: "+GanzerName);
		}
	
		/// <summary>
		/// BuchungMitStoredProcedures
		/// </summary>
		/// <param name="Flugnummer"></param>
		/// <returns></returns>
		public long Buchen(long Flugnummer)
		{	 
			// Books in the database by PID, so a passenger whose PID was never assigned books
			// under 0.
			DAL.Passagier_DataManager passMan = new DAL.Passagier_DataManager();
			return passMan.Buchung(this.PID, Flugnummer);
		}
		
		/// <summary>
		/// BuchungMitProceduresUndTransaktionen
		/// </summary>
		/// <param name="Flugnummern"></param>
		public void Buchen(long[] Flugnummern)
		{	
			DAL.Passagier_DataManager passMan = new DAL.Passagier_DataManager();
			passMan.MehrfachBuchung(this.PID, Flugnummern);
		}
	
		///<summary>
		///Buchungenloeschen
		///</summary>
		///<returns>Anzahl der gelöschten Buchungen</returns>
		public long AlleBuchungenLoeschen()
		{
			DAL.Passagier_DataManager passMan = new DAL.Passagier_DataManager();
			return passMan.AlleBuchungenLoeschen(this.PID);
		}
	
		/// <summary>
		/// Returns the data layer's reader unchanged; the caller owns it and must dispose it.
		/// </summary>
		public System.Data.Common.DbDataReader AlleBuchungen()
		{
			DAL.Passagier_DataManager passMan = new DAL.Passagier_DataManager();
			return passMan.AlleBuchungen(this.PID);
		}
						
	}

	public class Buchung
	{
		/// <summary>
		/// Every Buchung starts with this ticket number and class "M"; Buchen(Flug) sets only Flug
		/// and Passagier.
		/// </summary>
		public long TicketNummer=1234;
		public Flug Flug=null;
		public Passagier Passagier=null;
		public string Klasse="M";
	
	}
}
