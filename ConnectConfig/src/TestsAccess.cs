// Lets the repository's test project reach the editor's internal classes (added with the build).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]
