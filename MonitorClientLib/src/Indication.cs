using System;

namespace MonitorClientLib
{
    /// <summary>
    /// The state a status item or notification reports. The first four follow the order of the
    /// monitor's status icons: tick, warning, cross, info.
    /// </summary>
    public enum Indication
    {
        OK,
        Warning,
        Alarm,
        Info,
        Wait
    }
}
