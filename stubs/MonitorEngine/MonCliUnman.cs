// Stand-in for the native monitoring engine's object (MonCliUnman), which MonitorClient holds by
// pointer. The real engine is a native library that talks to the server's named instance; this
// stand-in is a block of unmanaged memory holding a handle to a MonitorEngine (MonitorEngine.cs),
// which talks to the stand-in server over TCP on this machine.
using System;

namespace MonitorClientLib
{
    internal unsafe struct MonCliUnman
    {
        // GCHandle of the MonitorEngine that does the work.
        public IntPtr hEngine;
        // The directories the engine reports, as zero-terminated strings owned by this object.
        public char* szAppDataDirectory;
        public char* szResHomeDirectory;
    }
}
