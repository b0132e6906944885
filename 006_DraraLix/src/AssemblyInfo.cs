using System.Reflection;

[assembly: AssemblyVersion("2015.37.1.4")]
