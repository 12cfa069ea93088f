/*
 * WMI instance for an RDC node, which the KRC2 factory attaches below a DSE when Rdw reports a
 * known type. The factory writes the type, versions, serial number and processor data into
 * internal fields just after construction, and the getters return them unchanged. The properties
 * therefore show the values seen when the tree was built. The factory converts the hardware
 * version, serial number and software version to text before storing them.
 */
using System;
using System.Management.Instrumentation;

using BelneVel.DseRdw;
namespace BelneVel.KrcWmiProviderLib.Component
{
	/// <summary>
	/// ResolverDigitalConverter
	/// </summary>
	[InstrumentationClass(InstrumentationType.Instance)] [ManagedName("ResolverDigitalConverter")]
	public class ResolverDigitalConverter : Composite
	{
        /// <summary>
        /// Stays at the enum default until ControlFactoryKRC2 assigns it, and Type prints its name.
        /// </summary>
        internal Rdw.EType rdcType;
        internal string swVersion = String.Empty;
        internal string hwVersion = String.Empty;
        internal string serialNumber = String.Empty;
        /// <summary>
        /// Taken as it is from Rdw's frequency value, with no unit conversion here.
        /// </summary>
        internal Int64 proccessorFreq;
        internal string processorVer = String.Empty;

        #region --- Type ---

        public string Type
        {
            get
            {
                return rdcType.ToString();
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
        public ResolverDigitalConverter(string compName, uint compNum, Component component) : base(compName, compNum, component)
		{
		}


	}
}
