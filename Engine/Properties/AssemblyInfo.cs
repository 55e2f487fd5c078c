using System.Runtime.CompilerServices;

// The tests reach the engine's internal helpers (header detection, RTF decompression, recipients).
[assembly: InternalsVisibleTo("Tests")]
