/*
 * WMI instance for the controller hardware node, the parent of the MFC, DSE and bus nodes built by
 * the factories. Its Type is read from Krc on every query.
 */
using System;
using System.Management.Instrumentation;

using BelneVel.DseRdw;
namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// ControlHardware
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("ControlHardware")]
	public class ControlHardware : Composite
	{
            #region --- Type ---

        public string Type
        {
            get
            {
                return Krc.Type.ToString();
            }
        }
            #endregion
        #region WMI methods
        #endregion
        public ControlHardware(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}


	}
}
