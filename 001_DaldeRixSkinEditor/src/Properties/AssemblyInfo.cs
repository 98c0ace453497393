using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("SkinEditor")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("SkinEditor.Tests")]
