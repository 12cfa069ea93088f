// Stand-in for the controller's hardware library (BelneVel.DseRdw), a device not on these
// machines. Every value is settable and starts as "nothing fitted".
namespace BelneVel.DseRdw
{
    public static class DseRdwLib
    {
        public static void Init()
        {
        }
    }

    public static class Krc
    {
        public enum EType { Unknown, Krc23e, Krc30e }
        public static EType Type { get; set; }
    }

    public static class Dse
    {
        public enum EType { Unknown, Standard }
        public static EType FirstType { get; set; }
        public static long FirstFrequency { get; set; }
        public static string FirstProcessorVersion { get; set; } = "";
        public static string FirstSwVersion { get; set; } = "";
        public static EType SecondType { get; set; }
        public static long SecondFrequency { get; set; }
        public static string SecondProcessorVersion { get; set; } = "";
        public static string SecondSwVersion { get; set; } = "";
        public static string TrafoName { get; set; } = "";
        public static string RobotSerialNumber { get; set; } = "";
    }

    public static class Rdw
    {
        public enum EType { Unknown, Standard }
        public static EType FirstType { get; set; }
        public static string FirstHwVersion { get; set; } = "";
        public static long FirstFrequency { get; set; }
        public static string FirstProcessorVersion { get; set; } = "";
        public static string FirstSerialNumber { get; set; } = "";
        public static string FirstSwVersion { get; set; } = "";
        public static string FirstRobruntimeHours { get; set; } = "";
        public static EType SecondType { get; set; }
        public static string SecondHwVersion { get; set; } = "";
        public static long SecondFrequency { get; set; }
        public static string SecondProcessorVersion { get; set; } = "";
        public static string SecondSerialNumber { get; set; } = "";
        public static string SecondSwVersion { get; set; } = "";
    }

    public static class Mfc
    {
        public enum EType { Unknown, Standard }
        public static EType Type { get; set; }
        public static string SwVersion { get; set; } = "";
    }

    public static class Ibs
    {
        public enum EType { Unknown, ServoModule, PowerModule }

        public class Device
        {
            public EType Type { get; set; }
            public int KSDNumber { get; set; }
            public string HwVersion { get; set; } = "";
            public string SerialNumber { get; set; } = "";
            public string SWVersion { get; set; } = "";
        }

        public static Device[] FirstDriveBus { get; set; } = new Device[0];
        public static Device[] SecondDriveBus { get; set; } = new Device[0];
    }
}
