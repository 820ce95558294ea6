/*
 * Models people, employees and pilots, and holds two keyed collections: one for flights and one
 * for passengers. Person joins its name parts on demand. Mitarbeiter and Pilot pass names through
 * to it, and Pilot links itself to a flight through IPilot. Fluege maps flight numbers to Flug
 * objects and passes DataSet loads and updates to the data layer. Passagiere picks each new key
 * itself, one above the current highest.
 */
using System;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Data.Common;

namespace de.ZalmeZo
{
    internal class test
    {
    }
    public class Person
    {
        private string _PersonalausweisNr;
        private string _Vorname;
        private string _Nachname;
        

        public string PersonalausweisNr
        {
            set { _PersonalausweisNr = value; }
            get { return _PersonalausweisNr; }
        }

        public string Vorname
        {
            set { _Vorname = value; }
            get { return _Vorname; }
        }


        public string Nachname
        {
            set { _Nachname = value; }
            get { return _Nachname; }
        }

        /// <summary>
        /// Built on every read from the current name parts, so it never goes stale; a null part
        /// adds an empty string, e.g. Vorname "A" with Nachname null gives "A ".
        /// </summary>
        public string GanzerName
        {
            get
            { return Vorname + " " + Nachname; }
        }

        public Person()
        {
            
        }

        /// <summary>
        /// Takes the last name first, then the first name; Mitarbeiter, Pilot and Passagier pass
        /// their arguments on in this same order.
        /// </summary>
        public Person(string Nachname, string Vorname)
        {
            this.Vorname = Vorname;
            this.Nachname = Nachname;
        }

        /// <summary>
        /// Virtual so that Passagier can print its own prefix instead of "Person: ".
        /// </summary>
        public virtual void Info()
        {
            Console.WriteLine("Person: " + GanzerName);
        }

     
    }
}


namespace de.ZalmeZo.MitarbeiterSystem
{
    public class Mitarbeiter : Person
    {
        public long MitarbeiterNr;
        public DateTime Einstellungsdatum;

        public Mitarbeiter(string Name, string vorname)
            : base(Name, vorname)
        { }

        public Mitarbeiter()
        { }
    }

    /// <summary>
    /// Holds one value of each type, as given to the constructor; the parameterless constructor
    /// leaves both at their type defaults.
    /// </summary>
    [Serializable]
    [CLSCompliant(false)]
    public class Mitarbeiterzuordnung<ChefTyp, AssistentTyp>
    {
        private ChefTyp Chef;
        private AssistentTyp Assi;

        public Mitarbeiterzuordnung()
        {
        }

        public Mitarbeiterzuordnung(ChefTyp Chef, AssistentTyp Assi)
        {
            this.Chef = Chef;
            this.Assi = Assi;
        }
    }

}

namespace de.ZalmeZo
{
    /// <summary>
    /// Flights are kept sorted by flight number, and SortedList.Add throws on a key that is already
    /// present, so callers must check or remove the key first.
    /// </summary>
    [CLSCompliant(false)]
    public class Fluege : SortedList<string, Flug> 
    {
		public static System.Data.DataSet AlleFluege_DS ()
		{
			return de.ZalmeZo.DAL.Flug_DataManager.AlleFluege_DS();
		}
		
		public static void Update_DS(System.Data.DataSet ds)
		{
			de.ZalmeZo.DAL.Flug_DataManager.Update(ds);
		}

    }

}
    namespace de.ZalmeZo.PassagierSystem
    {
    [CLSCompliant(false)]
    public class Passagiere : SortedList<long, Passagier>
    {
        /// <summary>
        /// SortedList keeps its keys ascending, so Keys[Count - 1] is the largest. Keys 1, 2 and 7
        /// give 8, and an empty list gives 1. Numbers freed below the maximum are not reused.
        /// </summary>
        private long NaechstePassagierNummer()
        {
            if (Count == 0)
            {
                return 1;
            }
            else
            {
                return Keys[Count - 1] + 1;
            }
        }

        /// <summary>
        /// Picks the key itself and returns it so the caller can keep it; the Passagier constructor
        /// stores it as its PID.
        /// </summary>
        public long Add(Passagier P)
        {

            long rc = NaechstePassagierNummer();
            base.Add(rc, P);
            return rc;

        }


				
	}

}
namespace de.ZalmeZo.Mitarbeitersystem
{
    internal class TestPilot
    {
        private string x;
        public string X2
        {
            get { return x; }
            set { x = value; }
        }

        public void FlugZuweisen(Flug Flug, int u)
        {
            Console.WriteLine();
        }

        private DateTime _FlugscheinSeit;
        
    }

}

namespace de.ZalmeZo.MitarbeiterSystem
{
    [Serializable]
    public class Pilot : Mitarbeiter , ZalmeZo.Fluggesellschaft.IPilot
    {
        [CLSCompliantAttribute(false)]
        public long _Flugstunden;
        private DateTime _FlugscheinSeit;
        private string _FlugscheinTyp;

        #region IPilot Members

        public DateTime FlugscheinSeit
        {
            get { return _FlugscheinSeit; }
            set { _FlugscheinSeit = value; }
        }

        public string FlugscheinTyp
        {
            get { return _FlugscheinTyp; }
            set { _FlugscheinTyp = value; }
        }

        public long Flugstunden
        {
            get { return _Flugstunden; }
            set { _Flugstunden = value; }
        }

        public Pilot()
        {
        }

        public Pilot(string Name, string Vorname)
            :base(Name, Vorname)
        {
        }

        /// <summary>
        /// Overwrites any pilot the flight already had; nothing else on the flight changes.
        /// </summary>
        public void FlugZuweisen(Flug Flug)
        {
            Flug.Pilot = this;
        }

        #endregion
    }
}
