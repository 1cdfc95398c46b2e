using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle( "ConnectMonitor" )]
[assembly: InternalsVisibleTo( "Tests" )]
