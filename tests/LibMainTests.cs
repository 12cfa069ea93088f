using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BelneVel.BusDiagnosis;
using BelneVel.DseRdw;
using BelneVel.KrcWmiProviderLib;
using BelneVel.KrcWmiProviderLib.Component;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelneVel.KrcWmiProviderLib.Tests
{
    /// <summary>
    /// Drives the library as its caller does, with the stand-ins' values set by each test and
    /// reset after it.
    /// </summary>
    public class LibMainTests : IDisposable
    {
        /// <summary>
        /// RobotName is written here by a test and read back live through RobotControl.RobotName;
        /// Dispose deletes the parent key so the next test starts without it.
        /// </summary>
        const string RobotDataKey = @"SOFTWARE\LANDALIA Roboter GmbH\RobotData";
        readonly TextWriter standardError = Console.Error;
        readonly StringWriter log = new StringWriter();

        public LibMainTests()
        {
            // Redirected before InitLib so that its own information entry is captured, which the
            // first test checks.
            Console.SetError(log);
            LibMain.InitLib();
        }

        public void Dispose()
        {
            Console.SetError(standardError);
            Krc.Type = Krc.EType.Unknown;
            Mfc.Type = Mfc.EType.Unknown;
            Dse.FirstType = Dse.SecondType = Dse.EType.Unknown;
            Rdw.FirstType = Rdw.SecondType = Rdw.EType.Unknown;
            Ibs.FirstDriveBus = Ibs.SecondDriveBus = new Ibs.Device[0];
            BusDiagnosisLib.Data = new BusData();
            // Passing false makes the deletion succeed quietly when a test never created the key.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\LANDALIA Roboter GmbH", false);
        }

        static Ibs.Device Device(Ibs.EType type, int ksdNumber)
        {
            // Versions derive from the KSD number, so KSD 3 gives H3, S3 and V3, which lets a test
            // tell which device ended up in which slot.
            return new Ibs.Device { Type = type, KSDNumber = ksdNumber, HwVersion = "H" + ksdNumber, SerialNumber = "S" + ksdNumber, SWVersion = "V" + ksdNumber };
        }

        static Participant Entry(string name, bool active, bool error)
        {
            // Slot values follow the Participant layout: address 7, group 2, in address 65535, out
            // address 12, class Digital, 16 bits, type Input; the tests expect the 65535 to read
            // back as NoAssignment.
            return new Participant { Params = new object[] { 7, name, 2, active, error, 65535, 12, "Digital", 16, "Input" } };
        }

        /// <summary>
        /// A card, two servo electronics with converters and drive buses (each bus one also holds
        /// a device of unknown type) and a field bus of three participants.
        /// </summary>
        static void Fit(Krc.EType type)
        {
            Krc.Type = type;
            Mfc.Type = Mfc.EType.Standard;
            Dse.FirstType = Dse.SecondType = Dse.EType.Standard;
            Rdw.FirstType = Rdw.SecondType = Rdw.EType.Standard;
            // The Unknown device with KSD 2 sits between the servo module and the power module, so
            // the tests can check that it is dropped while the KSD numbers of its neighbours stay
            // their ordinals.
            Ibs.FirstDriveBus = new[] { Device(Ibs.EType.ServoModule, 1), Device(Ibs.EType.Unknown, 2), Device(Ibs.EType.PowerModule, 3) };
            Ibs.SecondDriveBus = new[] { Device(Ibs.EType.ServoModule, 4) };
            // The three participants are active, inactive, and active with error, which gives
            // three different LED statuses.
            BusDiagnosisLib.Data = new BusData { Type = "FieldBus", Participants = new[] { Entry("Coupler", true, false), Entry("Valves", false, false), Entry("Gripper", true, true) } };
        }

        static T Node<T>(Composite parent, int slot, string name, uint ordinal) where T : Component.Component
        {
            // Slot indexes the Components array directly, so a null entry there fails the type
            // check.
            T node = Assert.IsType<T>(parent.Components[slot]);
            Assert.Equal(name, node.Name);
            Assert.Equal(ordinal, node.Ordinal);
            Assert.True(node.Published);
            return node;
        }

        static int Count(Composite parent)
        {
            // A null array, as after revoking, counts as 0, and null slots are not counted.
            return parent.Components == null ? 0 : parent.Components.Count(child => child != null);
        }

        static IEnumerable<Composite> All(Composite node)
        {
            // Yields the node first, then its descendants depth first; each child is cast to
            // Composite, so a child of another type would throw.
            return new[] { node }.Concat(node.Components == null ? new Composite[0] : node.Components.Where(child => child != null).SelectMany(child => All((Composite)child)));
        }

        static ControlHardware Hardware(RobotControl control)
        {
            // The hardware node is expected as the control's first child, named KRC with ordinal
            // 1.
            return Node<ControlHardware>(control, 0, "KRC", 1);
        }

        [Fact]
        public void InitLib_WritesInfoEntryAndInstallsProvider()
        {
            Assert.Contains("Information KrcWmiProviderLib: LibMain.InitLib()", log.ToString());
        }

        [Fact]
        public void GetRobotControl_Krc23e_BuildsAndPublishesWholeTree()
        {
            Fit(Krc.EType.Krc23e);
            RobotControl control = LibMain.GetRobotControl();

            Assert.Equal("LANDALIA ROBOT", control.Name);
            Assert.True(control.Published);
            Assert.Equal(1, Count(control));
            ControlHardware hardware = Hardware(control);
            // The four children are the card, two servo electronics and the field bus.
            Assert.Equal(4, Count(hardware));
            Node<MultiFunctionCard>(hardware, 0, "MFC", 1);
            // Servo electronics 1 and 2 sit in slots 1 and 2, and their converter and drive bus
            // carry the same ordinal as their parent.
            for (uint number = 1; number <= 2; number++)
            {
                DigitalServoElectronic dse = Node<DigitalServoElectronic>(hardware, (int)number, "DSE", number);
                Assert.Equal(2, Count(dse));
                Node<ResolverDigitalConverter>(dse, 0, "RDC", number);
                Node<DriveBus>(dse, 1, "IBS", number);
            }
            DriveBus first = (DriveBus)((DigitalServoElectronic)hardware.Components[1]).Components[1];
            // Three devices were fitted, but the Unknown one is left out. Ordinals are KSD
            // numbers, not positions, which the second bus shows with a single device of ordinal
            // 4.
            Assert.Equal(2, Count(first));
            Node<DriveBusParticipant>(first, 0, "ServoModule", 1);
            Node<DriveBusParticipant>(first, 1, "PowerModule", 3);
            DriveBus second = (DriveBus)((DigitalServoElectronic)hardware.Components[2]).Components[1];
            Assert.Equal(1, Count(second));
            Node<DriveBusParticipant>(second, 0, "ServoModule", 4);
            Bus bus = Node<Bus>(hardware, 3, "Bus", 1);
            Assert.Equal(3, Count(bus));
            // Bus participants take their 1-based position in the bus data as ordinal.
            Node<BusParticipant>(bus, 0, "Coupler", 1);
            Node<BusParticipant>(bus, 1, "Valves", 2);
            Node<BusParticipant>(bus, 2, "Gripper", 3);
        }

        [Fact]
        public void GetRobotControl_Krc30eLeavesOutConverters_OtherTypesBuildLikeKrc23e()
        {
            Fit(Krc.EType.Krc30e);
            ControlHardware hardware = Hardware(LibMain.GetRobotControl());
            for (int slot = 1; slot <= 2; slot++)
            {
                DigitalServoElectronic dse = (DigitalServoElectronic)hardware.Components[slot];
                Assert.Equal(1, Count(dse));
                // Without the converter, the drive bus moves up to slot 0.
                Assert.IsType<DriveBus>(dse.Components[0]);
            }
            Assert.IsType<Bus>(hardware.Components[3]);

            // Any type other than Krc30e keeps the converters, so an Unknown controller builds
            // like Krc23e.
            Fit(Krc.EType.Unknown);
            hardware = Hardware(LibMain.GetRobotControl());
            Assert.IsType<ResolverDigitalConverter>(((DigitalServoElectronic)hardware.Components[1]).Components[0]);
        }

        [Fact]
        public void RobotControlAndCardValues_AreReadLive()
        {
            Fit(Krc.EType.Krc23e);
            RobotControl control = LibMain.GetRobotControl();
            // Dispose deletes the registry key, so at this point it is missing and the name reads
            // as empty.
            Assert.Equal("", control.RobotName);

            // Every value below is changed after the tree is built, so the assertions after it
            // prove these properties read their sources on each get.
            Registry.LocalMachine.CreateSubKey(RobotDataKey).SetValue("RobotName", "Robot7");
            Dse.TrafoName = "Trafo";
            Rdw.FirstRobruntimeHours = "1234";
            Dse.RobotSerialNumber = "SN9";
            Krc.Type = Krc.EType.Krc30e;
            Mfc.SwVersion = "5.1";

            Assert.Equal("Robot7", control.RobotName);
            Assert.Equal("Trafo", control.Type);
            Assert.Equal("1234", control.RobotRuntime);
            Assert.Equal("SN9", control.RobotSerialNumber);
            ControlHardware hardware = Hardware(control);
            // The hardware type is the controller enum's name, and it follows the type change made
            // after building.
            Assert.Equal("Krc30e", hardware.Type);
            MultiFunctionCard card = (MultiFunctionCard)hardware.Components[0];
            Assert.Equal("Standard", card.Type);
            Assert.Equal("5.1", card.SwVersion);
        }

        [Fact]
        public void ServoConverterAndDriveBusValues_AreCapturedWhileBuilding()
        {
            Fit(Krc.EType.Krc23e);
            Dse.FirstSwVersion = "D1";
            Dse.FirstFrequency = 400;
            Dse.FirstProcessorVersion = "P1";
            Rdw.FirstHwVersion = "RH1";
            Rdw.FirstSwVersion = "RS1";
            Rdw.FirstSerialNumber = "RN1";
            Rdw.FirstFrequency = 20;
            Rdw.FirstProcessorVersion = "RP1";
            Rdw.SecondHwVersion = "RH2";
            ControlHardware hardware = Hardware(LibMain.GetRobotControl());
            Fit(Krc.EType.Krc30e);
            Dse.FirstType = Dse.EType.Unknown;
            // These changes after building must not show up, because servo, converter and drive
            // bus values are copied while the tree is built.
            Dse.FirstSwVersion = Rdw.FirstHwVersion = Rdw.SecondHwVersion = "changed";

            DigitalServoElectronic dse = (DigitalServoElectronic)hardware.Components[1];
            // 400L must be a long, because the object arrays are compared element by element with
            // Equals and a boxed int 400 would not equal the frequency.
            Assert.Equal(new object[] { "Standard", "D1", 400L, "P1" }, new object[] { dse.Type, dse.SwVersion, dse.ProcessorFrequency, dse.ProcessorVersion });
            ResolverDigitalConverter rdc = (ResolverDigitalConverter)dse.Components[0];
            Assert.Equal(new object[] { "Standard", "RH1", "RS1", "RN1", 20L, "RP1" }, new object[] { rdc.Type, rdc.HwVersion, rdc.SwVersion, rdc.SerialNumber, rdc.ProcessorFrequency, rdc.ProcessorVersion });
            Assert.Equal("RH2", ((ResolverDigitalConverter)((DigitalServoElectronic)hardware.Components[2]).Components[0]).HwVersion);
            DriveBusParticipant device = (DriveBusParticipant)((DriveBus)dse.Components[1]).Components[1];
            Assert.Equal(new[] { "PowerModule", "H3", "S3", "V3" }, new[] { device.Type, device.HwVersion, device.SerialNumber, device.SwVersion });
        }

        [Fact]
        public void BusValues_AreReadLiveFromBusData()
        {
            Fit(Krc.EType.Krc23e);
            Bus bus = (Bus)Hardware(LibMain.GetRobotControl()).Components[3];
            BusParticipant coupler = (BusParticipant)bus.Components[0];
            BusParticipant valves = (BusParticipant)bus.Components[1];
            BusParticipant gripper = (BusParticipant)bus.Components[2];

            Assert.Equal("FieldBus", bus.Type);
            // Each participant value is read from its Params slot as a string, with bools giving
            // True or False and the 65535 in address giving NoAssignment.
            Assert.Equal(new[] { "Coupler", "7", "2", "True", "False", "NoAssignment", "12", "Digital", "16", "Input" },
                new[] { coupler.Name, coupler.Address, coupler.Group, coupler.Active, coupler.Error, coupler.MpmInAddress, coupler.MpmOutAddress, coupler.ClassName, coupler.BitSize, coupler.IoType });
            Assert.Equal(16, coupler.LEDStatus);
            Assert.Equal(18, valves.LEDStatus);
            Assert.Equal(20, gripper.LEDStatus);

            // Changing the shared bus data after building shows up at once, including an out
            // address that now reads NoAssignment.
            BusDiagnosisLib.Data.Participants[0].Params[1] = "Renamed";
            BusDiagnosisLib.Data.Participants[0].Params[6] = 65535;
            Assert.Equal("Renamed", coupler.Name);
            Assert.Equal("NoAssignment", coupler.MpmOutAddress);

            // With the third participant gone, the gripper's text values read empty, while its LED
            // status is expected to stay 20.
            BusDiagnosisLib.Data.Participants = BusDiagnosisLib.Data.Participants.Take(2).ToArray();
            Assert.Equal("", gripper.Name);
            Assert.Equal("", gripper.Active);
            Assert.Equal(20, gripper.LEDStatus);
        }

        [Fact]
        public void RevokeAndUnpublish_ReachEveryNode()
        {
            Fit(Krc.EType.Krc23e);
            RobotControl control = LibMain.GetRobotControl();
            List<Composite> nodes = All(control).ToList();
            // The count is 1 control + 1 hardware + 1 card + 2 servo electronics + 2 converters +
            // 2 drive buses + 3 drive devices + 1 bus + 3 bus participants = 16.
            Assert.Equal(16, nodes.Count);
            control.RevokeComponent();
            Assert.All(nodes, node => Assert.False(node.Published));
            // Revoking also drops the children array, so nodes gathered before revoking are the
            // only way left to check them.
            Assert.Null(control.Components);

            control = LibMain.GetRobotControl();
            // Publishing with false is expected to unpublish every node of a freshly built tree.
            control.PublishComponent(false);
            Assert.All(All(control), node => Assert.False(node.Published));
        }

        [Fact]
        public void ExitLib_WritesInfoEntry_AndDoesNothingBeforeInitLib()
        {
            LibMain.ExitLib();
            Assert.Contains("Information KrcWmiProviderLib: LibMain.ExitLib()", log.ToString());

            // A new AppDomain gets its own copies of static fields, so LibMain there has never
            // seen InitLib, and ExitLib must return without throwing.
            AppDomain fresh = AppDomain.CreateDomain("BeforeInitLib", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                fresh.DoCallBack(LibMain.ExitLib);
            }
            finally
            {
                // Unloading in finally frees the domain even when the callback throws.
                AppDomain.Unload(fresh);
            }
        }

        [Fact]
        public void AddBus_SkipsUnnamedEntryKeepingPositions_AndStandsWithoutBusData()
        {
            Fit(Krc.EType.Krc23e);
            // A null name makes the middle participant fail to build; the error is logged and the
            // remaining participants are still added.
            BusDiagnosisLib.Data.Participants[1].Params[1] = null;
            Bus bus = (Bus)Hardware(LibMain.GetRobotControl()).Components[3];
            Assert.Equal(2, Count(bus));
            Node<BusParticipant>(bus, 0, "Coupler", 1);
            // The gripper moves up to slot 1 but keeps ordinal 3, its position in the bus data.
            Node<BusParticipant>(bus, 1, "Gripper", 3);
            Assert.Contains("Error KrcWmiProviderLib: Exception:", log.ToString());

            // With no bus data at all, the bus node is still built, just without participants.
            BusDiagnosisLib.Data = null;
            bus = Node<Bus>(Hardware(LibMain.GetRobotControl()), 3, "Bus", 1);
            Assert.Equal(0, Count(bus));
        }

        [Fact]
        public void UnknownCardAndServoTypes_AreLeftOut()
        {
            Fit(Krc.EType.Krc23e);
            Mfc.Type = Mfc.EType.Unknown;
            Dse.FirstType = Dse.EType.Unknown;
            Rdw.SecondType = Rdw.EType.Unknown;
            ControlHardware hardware = Hardware(LibMain.GetRobotControl());
            // Only the second servo electronics and the bus remain: an Unknown card type and an
            // Unknown first servo type are left out.
            Assert.Equal(2, Count(hardware));
            DigitalServoElectronic dse = Node<DigitalServoElectronic>(hardware, 0, "DSE", 2);
            // An Unknown second converter type leaves only the drive bus under servo electronics
            // 2.
            Assert.Equal(1, Count(dse));
            Assert.IsType<Bus>(hardware.Components[1]);
        }

        [Fact]
        public void AddComponent_RefusesNullAndTwentyFirstChild()
        {
            // Built directly with a null parent, outside LibMain, to test the child limit on its
            // own.
            Bus bus = new Bus("Bus", 1, null);
            Assert.Throws<ArgumentNullException>(() => bus.AddComponent(null));
            for (uint number = 1; number <= 20; number++)
                bus.AddComponent(new BusParticipant("Participant", number, bus));
            // Assert.Throws checks the exact type, so the limit must be raised as a plain
            // Exception, not as a subclass.
            Exception refused = Assert.Throws<Exception>(() => bus.AddComponent(new BusParticipant("Participant", 21, bus)));
            Assert.Contains("max number", refused.Message);
        }
    }
}
