/*
 * WMI instance for a DSE node. The KRC2 and KRC3 factories copy its type, software version and
 * processor data into internal fields right after construction. The getters only return these
 * stored values, so they reflect the state at the time the tree was built. Its children are its
 * drive bus and, in the KRC2 factory, an RDC node.
 */
using System;
using System.Management.Instrumentation;

using BelneVel.DseRdw;
namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// DigitalServoElectronic
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("DigitalServoElectronic")]
	public class DigitalServoElectronic : Composite
	{
        /// <summary>
        /// Stays at the enum default until the factory assigns it, and Type returns its name
        /// through ToString.
        /// </summary>
        internal Dse.EType dseType;
        internal string swVersion = String.Empty;
        internal Int64 proccessorFreq;
        internal string processorVer = String.Empty;

            #region --- Type ---

        public string Type
        {

            get
            {
                return dseType.ToString();
            }
        }
            #endregion
            #region --- SwVersion ---

        public string SwVersion
        {
            get
            {
                return swVersion;
            }
        }
            #endregion
            #region --- ProcessorFrequency ---

        public Int64 ProcessorFrequency
        {
            get
            {
                return proccessorFreq;
            }
        }
            #endregion
            #region --- ProcessorVersion ---

        public string ProcessorVersion
        {
            get
            {
                return processorVer;
            }
        }
            #endregion
        #region WMI methods
        #endregion
        /// <summary>
        /// compNum is 1 or 2, depending on which DSE slot of the controller this node represents.
        /// </summary>
        public DigitalServoElectronic(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}


	}
}
