/*
 * Starts the library, prints the robot control tree it returns depth first (each node's header,
 * then its other public property values, then its children four spaces deeper), and revokes the
 * tree before closing the library.
 */
using System;
using System.Reflection;
using BelneVel.KrcWmiProviderLib;
using BelneVel.KrcWmiProviderLib.Component;

namespace Example
{
    /// <summary>
    /// Does what the library's caller does: starts the library, builds and prints the published
    /// tree, revokes it and closes the library.
    /// </summary>
    class Program
    {
        static void Main()
        {
            LibMain.InitLib();
            RobotControl control = LibMain.GetRobotControl();
            Print(control, "");
            control.RevokeComponent();
            LibMain.ExitLib();
        }

        static void Print(Component node, string indent)
        {
            Console.WriteLine("{0}{1} {2} {3}", indent, node.GetType().Name, node.Name, node.Ordinal);
            foreach (PropertyInfo property in node.GetType().GetProperties())
            {
                // Name and Ordinal already appear on the header line, and Components is walked
                // below as children instead of being printed as a value.
                if (property.Name != "Name" && property.Name != "Ordinal" && property.Name != "Components")
                    Console.WriteLine("{0}  {1} = {2}", indent, property.Name, property.GetValue(node));
            }
            Composite composite = node as Composite;
            if (composite != null && composite.Components != null)
            {
                foreach (object child in composite.Components)
                {
                    // Child slots can be null, so they are skipped rather than cast and printed.
                    if (child != null)
                        Print((Component)child, indent + "    ");
                }
            }
        }
    }
}
