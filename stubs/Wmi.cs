// Stand-in for the Windows WMI host: System.Management.Instrumentation and the install helper of
// System.Configuration.Install. WMI is not on these machines, so an instance's publishing is kept
// as its Published state, and the install helper only finds and creates the assembly's installers.
using System.ComponentModel;
using System.Reflection;

namespace System.Management.Instrumentation
{
    public enum InstrumentationType { Instance, Abstract }

    [AttributeUsage(AttributeTargets.Class)]
    public class InstrumentationClassAttribute : Attribute
    {
        public InstrumentationClassAttribute(InstrumentationType instrumentationType)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ManagedNameAttribute : Attribute
    {
        public ManagedNameAttribute(string name)
        {
        }
    }

    public class Instance
    {
        public bool Published { get; set; }
    }

    public static class Instrumentation
    {
        public static void Revoke(Instance instanceData)
        {
            instanceData.Published = false;
        }
    }

    public class DefaultManagementProjectInstaller
    {
    }
}

namespace System.Configuration.Install
{
    public static class ManagedInstallerClass
    {
        /// <summary>
        /// Loads the assembly named by the last argument and creates each public installer marked
        /// RunInstaller(true); an assembly without one fails as the install helper does.
        /// </summary>
        public static void InstallHelper(string[] args)
        {
            Assembly assembly = Assembly.LoadFrom(args[args.Length - 1]);
            int installers = 0;
            foreach (Type type in assembly.GetExportedTypes())
            {
                RunInstallerAttribute runInstaller = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (runInstaller != null && runInstaller.RunInstaller)
                {
                    Activator.CreateInstance(type);
                    installers++;
                }
            }
            if (installers == 0)
                throw new InvalidOperationException("No public installers with RunInstaller(true) in " + assembly.Location);
        }
    }
}
