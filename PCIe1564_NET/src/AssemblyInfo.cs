using System.Reflection;
using System.Security.Permissions;

// Information about this assembly is defined by the following attributes.
// Change them to the values specific to your project.

[assembly: AssemblyTitle ("PCIe1564_NET")]
[assembly: AssemblyDescription ("")]
[assembly: AssemblyConfiguration ("")]
[assembly: AssemblyCompany ("CALDAVEL I/O Products, Inc.")]
[assembly: AssemblyProduct ("PCIe-1564")]
[assembly: AssemblyCopyright ("Copyright (c) 2025, CALDAVEL I/O Products, Inc.")]
[assembly: AssemblyTrademark ("")]
[assembly: AssemblyCulture ("")]


// version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion ("1.0.11.21")]
[assembly: AssemblyFileVersion ("1.0.11.21")]


// The following attributes specify the key for the sign of your assembly. See the
// .NET Framework documentation for more information about signing.
// This is not required, if you don't want signing let these attributes like they're.
[assembly: AssemblyDelaySign (false)]
[assembly: AssemblyKeyFile ("")]


[assembly: SecurityPermission (
    SecurityAction.RequestMinimum, UnmanagedCode = true)]
