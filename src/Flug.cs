/*
 * Describes a flight. Each flight built with a flight number registers itself in the static Fluege
 * list under that number, so later lookups by number find the newest instance. The + operator
 * books a passenger onto a flight, and GetFlug builds a flight from a data-layer row. Info is a
 * serviced component that counts its activations and reports its COM+ context. Settings exposes
 * two application-scoped settings through the configuration indexer.
 */
using System;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Diagnostics;
using System.Data.Common;

namespace de.ZalmeZo
{
    [Serializable]        // für .NET-Remoting
    [Synchronization(SynchronizationOption.Required)]    // automatische Synchronisation der Threads
    [Description("Flug-Klasse")]           // wäre generell einfügbar, bei Komponenten obligatorisch
    [Transaction(TransactionOption.Required)]
    [ObjectPooling(true, 10, 20)]        // inaktiv 10 Objekte halten, max. aktuell 20 Objekte
    [EventTrackingEnabled(true)]        // für alle Methoden JIT-Events senden lassen
    [DebuggerDisplay("Flug Nr={FlugNr}")]
    public class Flug
    {
        [CLSCompliant(false)]
        public static Fluege Fluege = new Fluege();
        public string FlugNr;
        public string AbflugOrt;
        public string ZielOrt;
        [DebuggerBrowsable(DebuggerBrowsableState.Collapsed)]
        public float Preis;
        /// <summary>
        /// Defaults to the moment of creation; only the four-argument constructor sets another
        /// date.
        /// </summary>
        public DateTime Datum = DateTime.Now;
        [DebuggerDisplay("Pilot={Pilot.GanzerName}")]
        public MitarbeiterSystem.Pilot Pilot;

        /// <summary>
        /// Does not register in Fluege, because there is no flight number to use as a key.
        /// </summary>
        public Flug()
        {

        }

        public Flug(string FlugNr, string AbflugOrt, string ZielOrt)
        {
            this.FlugNr = FlugNr;
            this.AbflugOrt = AbflugOrt;
            this.ZielOrt = ZielOrt;

            // Removing first avoids the duplicate-key exception from SortedList.Add, so the newest
            // instance replaces an older one. A null FlugNr makes ContainsKey throw
            // ArgumentNullException.
            if (Fluege.ContainsKey(this.FlugNr)) Fluege.Remove(this.FlugNr);
            Fluege.Add(this.FlugNr, this);
        }

        /// <summary>
        /// The chained constructor runs first and registers this object. The registered object is
        /// the same one, so the list also sees the date set afterwards.
        /// </summary>
        public Flug(string FlugNr, string AbflugOrt, string ZielOrt, DateTime Datum):this(FlugNr, AbflugOrt, ZielOrt)
        {
            this.Datum = Datum;
        }

        /// <summary>
        /// Returns the same flight so that additions can be chained, as in f + p1 + p2, which books
        /// each passenger in turn. The Buchung returned by Buchen is discarded, and booking one
        /// passenger twice on the same flight number throws from that passenger's list.
        /// </summary>
        public static Flug operator +(Flug flug, PassagierSystem.Passagier pass)
        {
            pass.Buchen(flug);
            return flug;
        }

		
		/// <summary>
		/// The key is the decimal text of the number, e.g. 4711 becomes "4711". Only the departure
		/// and destination columns are read, so Datum keeps its creation-time default.
		/// </summary>
		public static Flug GetFlug(long FlugNr) 
		{ 
			using (DbDataReader dr = new de.ZalmeZo.DAL.Flug_DataManager().GetFlug_DR(FlugNr))
			{
				// Read moves the reader onto the flight's row; the new flight also replaces any
				// flight with this number in the shared list. Disposing the reader closes its connection.
				dr.Read();
				return new Flug(FlugNr.ToString(), dr["fl_abflugort"].ToString(), dr["fl_zielort"].ToString()); 
			}
		}
		 
        /// <summary>
        /// Gives only the route, e.g. "von A nach B", without flight number or date.
        /// </summary>
        public override string ToString()
        {
            return "von " + AbflugOrt + " nach " + ZielOrt;
        }
    }


    [EventTrackingEnabled(true)]        // für alle Methoden JIT-Events senden lassen
    public class Info : ServicedComponent
    {
        /// <summary>
        /// Counts activations of this one instance; Activate is called by the COM+ runtime, not by
        /// this code.
        /// </summary>
        private long Aktivierungen = 0;

        protected override void Activate()
        {
            Aktivierungen++;
        }
        /// <summary>
        /// Starts with the activation count. If reading ContextUtil throws, for example outside a
        /// COM+ context, the catch returns the count with a fixed message instead.
        /// </summary>
        public string GetComponentInfoString()
        {
            try
            {
                return Aktivierungen + " " +
                String.Format("Komponente im Application Server: {0}\n" +
                "Instance: {1}\nContext: {2}\n",
                ContextUtil.ApplicationId.ToString(),
                ContextUtil.ApplicationInstanceId.ToString(),
                ContextUtil.ContextId.ToString());
            }
            catch (Exception)
            { return Aktivierungen + " ZalmeZo_DALBL not in Application Server!"; }
        }


    }
}

namespace de.ZalmeZo.Properties
{
    
    
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Created once when the type initializes; Default always hands back this instance.
        /// </summary>
        private static Settings defaultInstance = new Settings();

        /// <summary>
        /// Ruft die Standardinstanz von Einstellungen ab
        /// </summary>
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Die URL auf den Webdienst, der von diesem Client verwendet wird.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:15115/N2C_ASPNET/Webservice/ZalmeZoFlugplanService.asmx")]
        public string ZalmeZo_DALBL_x_y_BrivaTo_Flugplan_Webservice {
            get {
                // Read by key name from the configuration; the attribute default applies when no
                // configured value is present.
                return ((string)(this["ZalmeZo_DALBL_x_y_BrivaTo_Flugplan_Webservice"]));
            }
        }

        /// <summary>
        /// Die Verbindungszeichenfolge der ZalmeZo-Datenbank, die der Data-Access-Layer verwendet.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Host=localhost;Port=5432;Database=zalmezo;Username=postgres")]
        public string ZalmeZoConnectionString {
            get {
                return ((string)(this["ZalmeZoConnectionString"]));
            }
        }
    }
}
