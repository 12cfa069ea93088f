/*
 * Builds the component tree for controllers handled as KRC2, which LibMain.GetRobotControl also
 * uses for any type it does not map to KRC3. Under one hardware node it adds the MFC, then up to
 * two DSE nodes, then the bus, so the hardware node's children appear in that order. Each DSE with
 * a known type gets its processor data, an RDC child when Rdw reports one for that slot, and its
 * drive bus before it is attached.
 */
using System;
using BelneVel.KrcWmiProviderLib.Component;
using BelneVel.DseRdw;
using System.Diagnostics;

namespace BelneVel.KrcWmiProviderLib.Factory
{
    class ControlFactoryKRC2 : ControlFactory
    {
        protected override void AddControlHardware(RobotControl robotControl)
        {
            try
            {
                // Created first so the helpers can pass it as the parent, but attached to the root
                // only at the end.
                ControlHardware controlHardware = new ControlHardware("KRC", 1, robotControl);
                
                AddMultiFunctionCard(controlHardware);
                AddDigitalServoElectronic(controlHardware);
                AddBus(controlHardware);

                // Reached even when a helper failed, since each helper logs and swallows its own
                // errors.
                robotControl.AddComponent(controlHardware);
            }
            catch (Exception ex)
            {
                LibMain.libLog.WriteEntry(
                    string.Format("Exception: {0} \r\nSource: {1} \r\nStacktace: {2}", ex.Message, ex.Source, ex.StackTrace),
                    EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// The two DSE slots are checked separately. If the first reports Unknown, the second can
        /// still become the only DSE child, keeping ordinal 2.
        /// </summary>
        protected override void AddDigitalServoElectronic(ControlHardware controlHardware)
        {
            try
            {
                //Create Component for this Dse
                if (Dse.FirstType != Dse.EType.Unknown)
                {
                    DigitalServoElectronic dse = new DigitalServoElectronic("DSE", 1, controlHardware);

                    dse.dseType = Dse.FirstType;
                    dse.proccessorFreq = Dse.FirstFrequency;
                    dse.processorVer = Dse.FirstProcessorVersion;
                    dse.swVersion = Dse.FirstSwVersion;

                    //Rdw can be empty
                    //Create Component for the rdc of the dse and add it
                    if ( Rdw.FirstType != Rdw.EType.Unknown)
                    {
                        ResolverDigitalConverter rdw = new ResolverDigitalConverter("RDC", 1, dse);
                        // The RDC's hardware version, serial number and software version are
                        // stored as text through ToString.
                        rdw.hwVersion = Rdw.FirstHwVersion.ToString();
                        rdw.proccessorFreq = Rdw.FirstFrequency;
                        rdw.processorVer = Rdw.FirstProcessorVersion;
                        rdw.rdcType = Rdw.FirstType;
                        rdw.serialNumber = Rdw.FirstSerialNumber.ToString();
                        rdw.swVersion = Rdw.FirstSwVersion.ToString();
                        dse.AddComponent(rdw);
                    }
                    // Called after the RDC is added, so when both exist the DSE's children are the
                    // RDC, then the IBS.
                    AddDriveBus(dse, 1);
                    // One try covers both DSE slots, so an exception while building the first one
                    // also skips the second.
                    controlHardware.AddComponent(dse);
                }
                if (Dse.SecondType != Dse.EType.Unknown)
                {
                    //Create Component for this Dse
                    DigitalServoElectronic dse = new DigitalServoElectronic("DSE", 2, controlHardware);
                    dse.dseType = Dse.SecondType;
                    dse.proccessorFreq = Dse.SecondFrequency;
                    dse.processorVer = Dse.SecondProcessorVersion;
                    dse.swVersion = Dse.SecondSwVersion;

                    //Rdw can be empty
                    //Create Component for the rdc of the dse and add it
                    if ( Rdw.SecondType != Rdw.EType.Unknown)
                    {
                        ResolverDigitalConverter rdw = new ResolverDigitalConverter("RDC", 2, controlHardware);
                        rdw.hwVersion = Rdw.SecondHwVersion.ToString();
                        rdw.proccessorFreq = Rdw.SecondFrequency;
                        rdw.processorVer = Rdw.SecondProcessorVersion;
                        rdw.rdcType = Rdw.SecondType;
                        rdw.serialNumber = Rdw.SecondSerialNumber.ToString();
                        rdw.swVersion = Rdw.SecondSwVersion.ToString();
                        dse.AddComponent(rdw);
                    }
                    // Bus number 2 makes AddDriveBus read Ibs.SecondDriveBus.
                    AddDriveBus(dse, 2);
                    controlHardware.AddComponent(dse);
                }
            }
            catch (Exception ex)
            {
                LibMain.libLog.WriteEntry(
                    string.Format("Exception: {0} \r\nSource: {1} \r\nStacktace: {2}", ex.Message, ex.Source, ex.StackTrace),
                    EventLogEntryType.Error);
            }
        }
    }
}
