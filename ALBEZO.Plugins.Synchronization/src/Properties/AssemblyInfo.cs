using System.Runtime.CompilerServices;

// The engine's classes are internal; the tests drive them.
[assembly: InternalsVisibleTo("ALBEZO.Tests")]
// The EP synchronization plug-in (ALBEZO.Plugins.EPSynchronizer) builds the EP side of the engine on these classes.
[assembly: InternalsVisibleTo("ALBEZO.Plugins.EPSynchronizer")]
// The FreshBooks synchronization plug-in (ALBEZO.Plugins.FreshBooksSynchronizer) builds its engine and pane on these classes.
[assembly: InternalsVisibleTo("ALBEZO.Plugins.FreshBooksSynchronizer")]
