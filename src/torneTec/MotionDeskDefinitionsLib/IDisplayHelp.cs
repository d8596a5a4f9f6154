/*
 * Declares a COM interface, matched by its GUID, that displays help for a numeric context
 * identifier.
 */
using System;
using System.Runtime.InteropServices;

namespace torneTec.MotionDeskDefinitionsLib
{
    [ComImport]
    [Guid("F4081BD6-7D83-4BFF-9487-45869EC18C3A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifier]
    public interface IDisplayHelp
    {					
        void DisplayHelp(int contextID);
    }
}
