// The test projects reach the framework's internal members, such as the billing stand-in's
// test state (GenerateAssemblyInfo is off).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PriroRel.Platform.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PriroRel.Views.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PriroRel.App.Tests")]
