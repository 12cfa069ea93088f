// Stand-in for the field bus diagnosis library (BelneVel.BusDiagnosis), a device not on these
// machines. It returns the bus data it holds, settable, starting as a bus with no participants.
namespace BelneVel.BusDiagnosis
{
    public class Participant
    {
        /// <summary>
        /// 0 address, 1 name, 2 group, 3 active, 4 error, 5 and 6 in and out addresses, 7 class,
        /// 8 bit size, 9 io type.
        /// </summary>
        public object[] Params { get; set; } = new object[0];
    }

    public class BusData
    {
        public string Type { get; set; } = "";
        public Participant[] Participants { get; set; } = new Participant[0];
    }

    public static class BusDiagnosisLib
    {
        public static BusData Data { get; set; } = new BusData();

        public static BusData GetBusData()
        {
            return Data;
        }

        public static BusData GetBusData(bool refresh)
        {
            return Data;
        }
    }
}
