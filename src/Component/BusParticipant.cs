/*
 * Exposes one participant of the bus as a WMI instance whose properties are read from fresh bus
 * diagnosis data on every get. Each property reads a fixed slot of the Params array of the
 * participant at position index, which ControlFactory.AddBus sets right after construction. Any
 * failure, such as an index past the end of a changed participant list, yields an empty string.
 * LEDStatus derives a code from the Error and Active strings, and the two Mpm address properties
 * replace the value "65535" with "NoAssignment".
 */
using System;
using System.Management.Instrumentation;

using BelneVel.DseRdw;
using BelneVel.BusDiagnosis;
namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// BusParticipant
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("BusParticipant")]
	public class BusParticipant : Composite
	{
        /// <summary>
        /// Zero-based position of this participant in BusData.Participants, while its Ordinal is i
        /// + 1. If it is never assigned it stays 0, and every getter then reads the first
        /// participant.
        /// </summary>
        internal int index;
        #region WMI methods
        #endregion
        public BusParticipant(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}
            #region --- Index ---

        public int Index
        {
            get
            {
                return index;
            }
        }
     
            #endregion
            #region --- Name ---

        /// <summary>
        /// Params slots used by the getters: 0 Address, 1 Name, 2 Group, 3 Active, 4 Error, 5 and 6
        /// the Mpm addresses, 7 ClassName, 8 BitSize, 9 IoType.
        /// </summary>
        public string Name
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    // Hides Component.Name, so a query returns the live slot-1 value rather than
                    // the name stored at construction, although ControlFactory.AddBus took that
                    // stored name from this same slot.
                    return busData.Participants[Index].Params[1].ToString();
                }
                catch
                {
                    // Any exception is swallowed and reported as an empty string, for example a
                    // missing slot or an index beyond a shortened participant list. LEDStatus
                    // relies on this empty result.
                    return "";
                }
            }
        }
            #endregion
            #region --- Address ---

        public string Address
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    return busData.Participants[Index].Params[0].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
            #region --- Group ---

        public string Group
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    return busData.Participants[Index].Params[2].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
            #region --- Active ---

        public string Active
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    return busData.Participants[Index].Params[3].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
            #region --- Error ---

        public string Error
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    return busData.Participants[Index].Params[4].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
            #region --- LEDStatus ---

        public int LEDStatus
        {
            get
            {
                // Error is checked first. "TRUE" in any letter case, or the empty string produced
                // by a failed read, gives 20. Otherwise an Active value of "TRUE" gives 16 and
                // anything else gives 18. Example: Error "False" and Active "True" give 16. Each
                // property access fetches the bus data again, so one read can fetch it up to three
                // times.
                if(Error.ToUpper() == "TRUE" || Error.ToUpper() == ""){
                    return 20;
                }
                else if(Active.ToUpper() == "TRUE")
                {
                    return 16;
                }
                else 
                {
                    return 18;
                }
            }
        }
            #endregion
            #region --- MpmInAddress ---

        public string MpmInAddress
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    string value = busData.Participants[Index].Params[5].ToString();
                    // The comparison is on text, so only the exact string "65535" is replaced:
                    // "65535" becomes "NoAssignment", while "123" passes through unchanged.
                    if (value == "65535")
                        value = "NoAssignment";

                    return value;
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
            #region --- MpmOutAddress ---

        public string MpmOutAddress
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    string value = busData.Participants[Index].Params[6].ToString();
                    // Same substitution as MpmInAddress, applied to slot 6.
                    if (value == "65535")
                        value = "NoAssignment";

                    return value;
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
            #region --- ClassName ---

        public string ClassName
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    return busData.Participants[Index].Params[7].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
            #region --- BitSize ---

        public string BitSize
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    return busData.Participants[Index].Params[8].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
            #region --- IoType ---

        public string IoType
        {
            get
            {
                try
                {
                    BusData busData = BusDiagnosisLib.GetBusData();
                    return busData.Participants[Index].Params[9].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
            #endregion
	}
}
