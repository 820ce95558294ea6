/*
 * Declares three interfaces: IPersonenKlasse for identity number, names and a birth value; IPilot,
 * which Pilot implements, for licence data, flight hours and flight assignment; and ITestPilot
 * with one method.
 */
using System;

namespace de.ZalmeZo
{
    interface IPersonenKlasse
    {
        string PersonalausweisNr
        {
            get;
            set;
        }
        
        string Nachname
        {
            get;
            set;
        }

        string GanzerName
        {
            get;
        }
        string Geb
        {
            get;
            set;
        }
    }

}
    namespace de.ZalmeZo.Fluggesellschaft
    {
	interface IPilot
	{
        DateTime FlugscheinSeit
        {
            get;
            set;
        }

        string FlugscheinTyp
        {
            get;
            set;
        }

        long Flugstunden
        {
            get;
            set;
        }

	/// <summary>
	/// Pilot implements this by storing itself in the flight's Pilot field.
	/// </summary>
	void FlugZuweisen(Flug Flug);

	}
}

namespace de.ZalmeZo.Mitarbeitersystem
{
	interface ITestPilot
	{
		void Pilot();
    }
}
