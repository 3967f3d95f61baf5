using System.Reflection;

// The About box (FormMain.FormsManagement.cs) reads these from the entry assembly.
[assembly: AssemblyTitle("Decodes")]
[assembly: AssemblyProduct("Decodes V3")]
[assembly: AssemblyCopyright("")]
[assembly: AssemblyVersion("3.0.0.0")]
[assembly: AssemblyFileVersion("3.0.0.0")]
[assembly: AssemblyBuildNumber("0")]
[assembly: AssemblyBuildDate("")]
