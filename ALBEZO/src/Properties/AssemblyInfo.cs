using System.Reflection;

// The program's version, the same as ALBEZO.Common's (which ApplicationInfo reads); the nag
// screen shows it through Application.ProductVersion.
[assembly: AssemblyVersion("5.0.0.0")]
[assembly: AssemblyFileVersion("5.0.0.0")]
