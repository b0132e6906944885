using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DraraLix.Tests")]
