using System.Runtime.CompilerServices;

// The EP synchronization's classes are internal; the tests drive them.
[assembly: InternalsVisibleTo("ALBEZO.Tests")]
