// Stand-in for System.Type on the line of listtoexcel's Program that asks COM for Excel: there is
// no COM here, so the class that Excel's CLSID names is the Excel stand-in's Application. Being
// in namespace listtoexcel, this class shadows System.Type there; its Missing is System.Type's.
using System;
using Microsoft.Office.Interop.Excel;

namespace listtoexcel
{
    static class Type
    {
        public static readonly object Missing = System.Type.Missing;

        public static System.Type GetTypeFromCLSID(Guid clsid)
        {
            return clsid == typeof(Application).GUID ? typeof(Application) : null;
        }
    }
}
