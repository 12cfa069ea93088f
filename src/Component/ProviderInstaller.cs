/*
 * Lets the installer run from LibMain.InitWMI register this assembly's WMI classes.
 */
using System.Management.Instrumentation;
using System.ComponentModel;

namespace BelneVel.KrcWmiProviderLib.Component
{
    [RunInstaller(true)]
    public class ProviderInstaller : DefaultManagementProjectInstaller
    {
        public ProviderInstaller() : base()
        {

        }
    }
}
