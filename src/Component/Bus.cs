/*
 * WMI instance for the bus node in the component tree. It stores no bus data: its Type is read
 * from the bus diagnosis data on every query, and the factory adds BusParticipant nodes as its
 * children.
 */
using System;
using System.Management.Instrumentation;

using BelneVel.DseRdw;
using BelneVel.BusDiagnosis;


namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// Bus
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("Bus")]
	public class Bus : Composite
	{
        public string Type
        {
            get
            {
                // Passes true here, as ControlFactory.AddBus does, while the BusParticipant
                // getters call GetBusData with no argument.
                BusData busData = BusDiagnosisLib.GetBusData(true);
                return busData.Type.ToString();
            }
        }
        #region WMI methods
        #endregion
        public Bus(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}


	}
}
