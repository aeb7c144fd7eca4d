using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#region common

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.

[assembly: AssemblyProduct("RestaurationPlugin")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: ComVisible(false)]
[assembly: Guid("bdfddac3-9b1c-4407-adf7-16ec350b5711")]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion("4.5.18.5008")]
[assembly: AssemblyFileVersion("4.5.18.5008")]

#endregion
