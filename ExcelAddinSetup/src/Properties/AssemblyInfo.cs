using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle( "ExcelAddinSetup" )]
[assembly: InternalsVisibleTo( "Tests" )]
