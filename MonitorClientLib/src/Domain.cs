using System;

namespace MonitorClientLib
{
    /// <summary>
    /// The kind of record a record view request is about.
    /// </summary>
    public enum Domain
    {
        Invalid,
        Subscription,
        ListSubscription,
        Publishing,
        History,
        TimeAndSales
    }
}
