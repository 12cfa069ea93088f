/*
 * Reads the robot name from a value under HKEY_LOCAL_MACHINE and returns an empty string if the
 * key or value is missing or reading fails for any other reason.
 */
using System;

using System.Text;
using Microsoft.Win32;


namespace BelneVel.KrcWmiProviderLib
{
    class RegHelper
    {
        static public String GetRobotName()
        {
            StringBuilder name = new StringBuilder();

            try
            {
                using (RegistryKey subkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\LANDALIA Roboter GmbH\RobotData"))
                    name.Append(subkey.GetValue("RobotName").ToString());
            }
            catch (Exception)
            {

                return String.Empty;
            }
            return name.ToString();
        }
    }
}
