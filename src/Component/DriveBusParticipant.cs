/*
 * WMI instance for one device on a drive bus. ControlFactory.AddDriveBus copies in its type,
 * hardware and software versions and serial number, and the getters return those stored values.
 * Its component name is the text of the device type and its Ordinal is the device's KSDNumber, so
 * two devices of the same type differ only by ordinal.
 */
using System;
using System.Management.Instrumentation;

using BelneVel.DseRdw;
namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// DriveBusParticipant
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("DriveBusParticipant")]
	public class DriveBusParticipant : Composite
	{
        /// <summary>
        /// Set to the same type whose text became the component name, and printed again by Type.
        /// </summary>
        internal Ibs.EType participantType;
        internal string swVersion = String.Empty;
        internal string hwVersion = String.Empty;
        internal string serialNumber = String.Empty;
            #region --- SwVersion ---

        public string SwVersion
        {
            get
            {
                return swVersion;
            }
        }
            #endregion
            #region --- HwVersion ---

        public string HwVersion
        {
            get
            {
                return hwVersion;
            }
        }
            #endregion
            #region --- SerialNumber ---

        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }
        }
            #endregion
            #region --- Type ---

        public string Type
        {
            get
            {
                return participantType.ToString();
            }
        }
            #endregion
        #region WMI methods
        #endregion
        public DriveBusParticipant(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}


	}
}
