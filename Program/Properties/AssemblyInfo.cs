using System.Runtime.CompilerServices;

// The tests drive the program's internal classes.
[assembly: InternalsVisibleTo("Tests")]
