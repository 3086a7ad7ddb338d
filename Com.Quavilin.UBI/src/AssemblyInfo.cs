using System.Reflection;

[assembly: AssemblyTitle( "PrineVex" )]
[assembly: AssemblyDescription( "UBI Client for .Net" )]
[assembly: AssemblyProduct( "UBI Client for .Net client API" )]
[assembly: AssemblyConfiguration( "Debug/Release" )]
[assembly: AssemblyCompany( "Quavilin AG" )]
[assembly: AssemblyCopyright( "Quavilin AG 1995 - 2009" )]
[assembly: AssemblyTrademark( "" )]
[assembly: AssemblyCulture( "" )]
