/*
 * WMI instance for the MFC node, which ControlFactory.AddMultiFunctionCard creates only when Mfc
 * reports a known type. The node stores nothing itself: Type and SwVersion are read from Mfc on
 * every query.
 */
using System;
using System.Management.Instrumentation;

using BelneVel.DseRdw;
namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// MultiFunctionCard
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("MultiFunctionCard")]
	public class MultiFunctionCard : Composite
	{
            #region --- Type ---

        public string Type
        {
            get
            {
                // Read live, so the result can differ from the type that was checked when the node
                // was built.
                return Mfc.Type.ToString();
            }
        }
            #endregion
            #region --- SwVersion ---

        public string SwVersion
        {
            get
            {
                return Mfc.SwVersion.ToString();
            }
        }
            #endregion
        #region WMI methods
        #endregion
        public MultiFunctionCard(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}


	}
}
