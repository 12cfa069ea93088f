/*
 * Builds the component tree for controllers that LibMain.GetRobotControl identifies as Krc30e. The
 * hardware node is assembled as in the KRC2 factory, with the MFC, then the DSE nodes, then the
 * bus. Each DSE gets only its processor data and its drive bus, with no RDC child.
 */
using System;
using BelneVel.KrcWmiProviderLib.Component;
using BelneVel.DseRdw;
using System.Diagnostics;

namespace BelneVel.KrcWmiProviderLib.Factory
{
    class ControlFactoryKRC3 : ControlFactory
    {  
        /// <summary>
        /// Same order and error handling as the KRC2 override: the hardware node is attached to the
        /// root only after the three helpers have run, and each helper logs its own failures.
        /// </summary>
        protected override void AddControlHardware(RobotControl robotControl)
        {
            try
            {
                ControlHardware controlHardware = new ControlHardware("KRC", 1, robotControl);
                
                AddMultiFunctionCard(controlHardware);
                AddDigitalServoElectronic(controlHardware);
                AddBus(controlHardware);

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
        /// One try covers both DSE slots, so an exception while building the first one skips the
        /// second as well. An Unknown first DSE still lets the second be built with ordinal 2.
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

                    // Bus number 1 selects Ibs.FirstDriveBus; the drive bus is complete before the
                    // DSE is attached to the hardware node.
                    AddDriveBus(dse, 1);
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
