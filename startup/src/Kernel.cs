using System;
using System.Diagnostics;
using System.IO;

namespace startup
{
    /// <summary>
    /// Starts the modules, whose programs lie in the launcher's own folder, each named after its
    /// FDModule in lower case (struct3d.exe, plate.exe, ...).
    /// </summary>
    public static class Kernel
    {
        public enum FDModule
        {
            Struct3D,
            Plate,
            PM,
            SectionEditor,
            SJoint
        }

        public static string GetModuleName(FDModule eModule)
        {
            return eModule.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Starts moduleName.exe with arg, after the /demo switch when bForceDemo is set.
        /// </summary>
        public static void Launch(string moduleName, string arg, bool bForceDemo)
        {
            string program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, moduleName + ".exe");
            Process.Start(program, (bForceDemo ? "/demo " : "") + arg);
        }
    }
}
