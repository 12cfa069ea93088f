/*
 * Root WMI instance of the component tree, built by ControlFactory.CreateRobotControl and
 * published by LibMain.GetRobotControl. Its properties hold no state. Each get reads either the
 * robot name from the registry through RegHelper or the type, runtime and serial number from Dse
 * and Rdw. Its child is the controller hardware node.
 */
using System;
using System.Management.Instrumentation;

using BelneVel.DseRdw;
using BelneVel.BusDiagnosis;
using Microsoft.Win32;

namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// RobotControl
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("RobotControl")]
	public class RobotControl : Composite
	{
        #region WMI properties
            #region --- RobotName ---

        public string RobotName
        {
            get
            {
                // Returns an empty string instead of throwing when the registry key or value is
                // missing.
                return RegHelper.GetRobotName();
            }
        }
            #endregion

            #region --- Type ---

        public string Type
        {
            get
            {
                return Dse.TrafoName;
            }
        }
            #endregion

            #region --- RobotRuntime ---

        public string RobotRuntime
        {
            get
            {
                // Reads only the first runtime value that Rdw provides.
                return Rdw.FirstRobruntimeHours;
            }
        }
            #endregion

            #region --- RobotSerialNumber ---

        public string RobotSerialNumber
        {
            get
            {
                return Dse.RobotSerialNumber;
            }
        }
            #endregion
        #endregion


        #region WMI methods
        #endregion
        public RobotControl(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}


	}
}
