using System.Runtime.CompilerServices;

// The engine's classes are internal; the tests drive them.
[assembly: InternalsVisibleTo("ALBEZO.Tests")]
