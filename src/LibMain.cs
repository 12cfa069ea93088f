/*
 * Static entry points of the library. InitLib opens the shared log and registers the WMI schema,
 * GetRobotControl builds and publishes the component tree, and ExitLib closes the log.
 * GetRobotControl and the factories write to libLog without a null check, so InitLib must run
 * first. The factory is chosen from Krc.Type, and any type not listed falls back to the KRC2
 * layout.
 */
using System;
using BelneVel.KrcWmiProviderLib.Component;
using BelneVel.KrcWmiProviderLib.Factory;
using BelneVel.DseRdw;
using BelneVel.KrcEventLog;
using System.Diagnostics;
using System.Configuration.Install;

namespace BelneVel.KrcWmiProviderLib
{
    public class LibMain
    {
        /// <summary>
        /// Shared by the factories for error entries; it is null before InitLib and again after
        /// ExitLib.
        /// </summary>
        internal static Log libLog;

        /// <summary>
        /// Private constructor, since every member is static.
        /// </summary>
        private LibMain()
        {
        }

        /// <summary>
        /// A later call keeps the existing log until ExitLib closes it.
        /// </summary>
        static private void InitLog()
        {
            // start logging first thing
            if (libLog != null) return;

            libLog = new Log("KrcWmiProviderLib");
        }

        static private void InitWMI()
        {
            // Points the installer at this assembly, found through RobotControl's type, so its
            // installer class runs on every InitLib.
            string[] args = new string[] { "/logfile=", "/LogToConsole=false", "/ShowCallStack", typeof(RobotControl).Assembly.Location };
            ManagedInstallerClass.InstallHelper(args);
        }

        static public void InitLib()
        {
            InitLog();
            InitWMI();

            // Logged only when the configured level is INFO or higher.
            if (libLog.LogLevel >= ELogLevel.INFO)
                libLog.WriteEntry("LibMain.InitLib()", EventLogEntryType.Information, ELogLevel.INFO);

        }

        /// <summary>
        /// A second call finds libLog null and skips both the log entry and the dispose.
        /// </summary>
        static public void ExitLib()
        {
            if (libLog != null && libLog.LogLevel >= ELogLevel.INFO)
                libLog.WriteEntry("LibMain.ExitLib()", EventLogEntryType.Information, ELogLevel.INFO);

            if (libLog != null)
            {
                libLog.Dispose();
                libLog = null;
            }
        }

        static public RobotControl GetRobotControl()
        {
            if (libLog.LogLevel >= ELogLevel.INFO)
                libLog.WriteEntry("LibMain.GetRobotControl()", EventLogEntryType.Information, ELogLevel.INFO);

            RobotControl control = null;

            // Runs on every call, before Krc.Type is read and before the factories query Dse, Rdw,
            // Ibs and Mfc.
            DseRdwLib.Init();

            switch (Krc.Type)
            {
                case Krc.EType.Krc23e:                    
                    {
                        ControlFactoryKRC2 factory = new ControlFactoryKRC2();
                        control = factory.CreateRobotControl();
                    }
                    break;
                case Krc.EType.Krc30e:
                    {
                        ControlFactoryKRC3 factory = new ControlFactoryKRC3();
                        control = factory.CreateRobotControl();
                    }
                    break;
                // Any type other than Krc23e and Krc30e gets the KRC2 tree.
                default:
                    {
                        ControlFactoryKRC2 factory = new ControlFactoryKRC2();
                        control = factory.CreateRobotControl();
                    }
                    break;
            }
            
            // Publishing the root recurses through Composite.PublishComponent, so the whole tree
            // becomes visible in WMI in one call.
            control.PublishComponent(true);
            return control;
        }
    }
}
