// Stand-in for the skinnable application that the skin editor opens: the skin versions it
// declares for both modes.
using System.Reflection;
using DaldeRix.Skins;

[assembly: AssemblyTitle("SkinApplication")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: SkinVersion("GUI", 1, 0)]
[assembly: SkinVersion("OSD", 1, 0)]
