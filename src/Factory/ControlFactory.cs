/*
 * Builds the tree of WMI component nodes for the robot controller from the DseRdw and bus
 * diagnosis data. CreateRobotControl makes the root and hands it to AddControlHardware, which does
 * nothing here. The KRC2 and KRC3 subclasses override it and AddDigitalServoElectronic, and call
 * the shared helpers for the MFC, drive buses and bus. Each helper with a body catches its own
 * exceptions and logs them, so a failing part is left out while the rest is still built. A node is
 * attached to its parent only after its own children have been added.
 */
using System;
using BelneVel.KrcWmiProviderLib.Component;
using BelneVel.DseRdw;
using System.Diagnostics;

namespace BelneVel.KrcWmiProviderLib.Factory
{
    /// <summary>
    /// Logging in every catch goes through LibMain.libLog, so LibMain.InitLib must have run before
    /// any build.
    /// </summary>
    class ControlFactory
    {
        public RobotControl CreateRobotControl()
        {
            // The root has no parent, so null is passed, and it gets ordinal 1.
            RobotControl control = new RobotControl("LANDALIA ROBOT", 1, null);
            try
            {
                AddControlHardware(control);
            }
            catch (Exception ex)
            {
                // The root is still returned after a failure, possibly without children.
                LibMain.libLog.WriteEntry(
                    string.Format("Exception: {0} \r\nSource: {1} \r\nStacktace: {2}", ex.Message, ex.Source, ex.StackTrace),
                    EventLogEntryType.Error);
            }
            return control;
        }

        /// <summary>
        /// Empty here, so a plain ControlFactory produces a root with no children.
        /// </summary>
        protected virtual void AddControlHardware(RobotControl robotControl)
        {
        }

        protected virtual void AddMultiFunctionCard(ControlHardware controlHardware)
        {
            try
            {
                // A card that reports the Unknown type gets no node at all.
                if (Mfc.Type != Mfc.EType.Unknown)
                {
                    MultiFunctionCard mfc = new MultiFunctionCard("MFC", 1, controlHardware);

                    controlHardware.AddComponent(mfc);
                }
            }
            catch (Exception ex)
            {
                LibMain.libLog.WriteEntry(
                    string.Format("Exception: {0} \r\nSource: {1} \r\nStacktace: {2}", ex.Message, ex.Source, ex.StackTrace),
                    EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// busNumber 1 selects FirstDriveBus and any other value selects SecondDriveBus; the number
        /// also becomes the DriveBus ordinal. An empty device list adds no DriveBus node. Devices
        /// of Unknown type are skipped, so a bus whose devices are all Unknown still gets an empty
        /// DriveBus node.
        /// </summary>
        protected virtual void AddDriveBus(DigitalServoElectronic dse, UInt32 busNumber)
        {
            try
            {
                Ibs.Device[] ibsBus;
                if (busNumber == 1)
                {
                    ibsBus = Ibs.FirstDriveBus;
                }
                else
                {
                    ibsBus = Ibs.SecondDriveBus;
                }

                if (ibsBus.Length > 0)
                {
                    DriveBus driveBus = new DriveBus("IBS", busNumber, dse);


                    for (int i = 0; i < ibsBus.Length; i++)
                    {
                        if (ibsBus[i].Type != Ibs.EType.Unknown)
                        {
                            DriveBusParticipant ibsDevice = new DriveBusParticipant(ibsBus[i].Type.ToString(), (uint)ibsBus[i].KSDNumber, driveBus);
                            ibsDevice.hwVersion = ibsBus[i].HwVersion;
                            ibsDevice.participantType = ibsBus[i].Type;
                            ibsDevice.serialNumber = ibsBus[i].SerialNumber;
                            ibsDevice.swVersion = ibsBus[i].SWVersion;
                            // A 21st device makes AddComponent throw. The outer catch logs it, and
                            // the whole DriveBus is then dropped because the attach below is never
                            // reached.
                            driveBus.AddComponent(ibsDevice);
                        }
                    }
                    dse.AddComponent(driveBus);
                }
            }
            catch (Exception ex)
            {
                LibMain.libLog.WriteEntry(
                    string.Format("Exception: {0} \r\nSource: {1} \r\nStacktace: {2}", ex.Message, ex.Source, ex.StackTrace),
                    EventLogEntryType.Error);
            }
        }
        /// <summary>
        /// Empty here; the KRC2 and KRC3 factories supply the DSE nodes.
        /// </summary>
        protected virtual void AddDigitalServoElectronic(ControlHardware controlHardware)
        {
        }
        protected virtual void AddBus(ControlHardware controlHardware)
        {
            try
            {
                // Fetched once to count and name the participants. Each BusParticipant later reads
                // the data again on its own, so the tree stores positions, not copies.
                BusDiagnosis.BusData busData = BusDiagnosis.BusDiagnosisLib.GetBusData(true);
                Bus bus = new Bus("Bus", 1, controlHardware);
                // When there is no data or no participant list, the Bus node is still created and
                // attached, just empty.
                if (busData != null && busData.Participants != null)
                {
                    for (int i = 0; i < busData.Participants.Length; i++)
                    {
                        // Each participant has its own try, so one with an unreadable name slot,
                        // or any beyond the 20 that AddComponent accepts, is logged and skipped
                        // while the loop goes on.
                        try
                        {
                            // The name comes from Params slot 1 and the ordinal is the one-based
                            // position, so participant 0 becomes ordinal 1.
                            BusParticipant busParticipant = new BusParticipant(busData.Participants[i].Params[1].ToString(), Convert.ToUInt32(i + 1), bus);
                            // Keeps the zero-based position even when earlier participants were
                            // skipped, so every getter still finds the matching entry in fresh bus
                            // data.
                            busParticipant.index = i;
                            bus.AddComponent(busParticipant);
                        }
                        catch (Exception ex)
                        {
                            LibMain.libLog.WriteEntry(
                                string.Format("Exception: {0} \r\nSource: {1} \r\nStacktace: {2}", ex.Message, ex.Source, ex.StackTrace),
                                EventLogEntryType.Error);
                        }
                    }
                }
                controlHardware.AddComponent(bus);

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
