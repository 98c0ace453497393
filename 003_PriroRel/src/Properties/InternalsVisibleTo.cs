// The test projects reach the application's internal classes (GenerateAssemblyInfo is off).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PriroRel.Platform.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PriroRel.Views.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PriroRel.App.Tests")]
// The stand-in host sets the platform's plain UI in place of the WPF one.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("FormsHost")]
