using System.Reflection;

