using System.Reflection;

// The program's version; the database's Version row must equal its first two parts.
[assembly: AssemblyVersion("5.0.0.0")]
