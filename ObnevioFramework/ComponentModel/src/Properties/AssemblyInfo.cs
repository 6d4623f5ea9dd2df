using System.Runtime.CompilerServices;

// The framework's ConnectionManager keeps the program's connections in 017's connection cache.
[assembly: InternalsVisibleTo("Obnevio.BatchProcessor")]
