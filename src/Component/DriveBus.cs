/*
 * WMI instance that groups the drive bus participants of one DSE. Its Ordinal is the bus number, 1
 * or 2, passed by ControlFactory.AddDriveBus.
 */
using System.Management.Instrumentation;

using BelneVel.DseRdw;
namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// DriveBus
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("DriveBus")]
	public class DriveBus : Composite
	{
        #region WMI methods
        #endregion
        public DriveBus(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}


	}
}
