/*
 * Holds fixed text blocks for generating an assembly-info source file: two using directives and
 * five comment headers, all made of C# // lines with CRLF line breaks.
 */
using System;

internal class AssemblyInfoTemplates
{
    /// <summary>
    /// Two using lines, each already ending in CRLF, so whatever is appended next starts on a fresh
    /// line.
    /// </summary>
    internal static string UsingDirectives = "using System.Reflection;\r\nusing System.Runtime.CompilerServices;\r\n";
    /// <summary>
    /// Starts with CRLF so it is set apart from the text before it. Every header here begins this
    /// way.
    /// </summary>
    internal static string GeneralHeader = "\r\n//\r\n// General Information about an assembly is controlled through the following\r\n// set of attributes. Change these attribute values to modify the information\r\n// associated with an assembly.\r\n//\r\n";
    /// <summary>
    /// Unlike the other headers, this one ends with an extra empty line after its last comment
    /// line.
    /// </summary>
    internal static string VersionHeader = "\r\n//\r\n// Version information for an assembly consists of the following four values:\r\n//\r\n//      Major Version\r\n//      Minor Version\r\n//      Build Number\r\n//      Revision\r\n//\r\n// You can specify all the values or you can default the Revision and Build Numbers\r\n// by using the '*' as shown below:\r\n\r\n";
    /// <summary>
    /// Backslashes are escaped in this literal, so the path example comes out with doubled
    /// backslashes, as it must be written inside a C# string in the generated file.
    /// </summary>
    internal static string KeyHeader = "\r\n//\r\n// In order to sign your assembly you must specify a key to use. Refer to the\r\n// Microsoft .NET Framework documentation for more information on assembly signing.\r\n//\r\n// Use the attributes below to control which key is used for signing.\r\n//\r\n// Notes:\r\n//   (*) If no key is specified, the assembly is not signed.\r\n//   (*) KeyName refers to a key that has been installed in the Crypto Service\r\n//       Provider (CSP) on your machine. KeyFile refers to a file which contains\r\n//       a key.\r\n//   (*) If the KeyFile and the KeyName values are both specified, the\r\n//       following processing occurs:\r\n//       (1) If the KeyName can be found in the CSP, that key is used.\r\n//       (2) If the KeyName does not exist and the KeyFile does exist, the key\r\n//           in the KeyFile is installed into the CSP and used.\r\n//   (*) In order to create a KeyFile, you can use the sn.exe (Strong Name) utility.\r\n//       When specifying the KeyFile, the location of the KeyFile should be\r\n//       relative to the project output directory which is\r\n//       %Project Directory%\\obj\\<configuration>. For example, if your KeyFile is\r\n//       located in the project directory, you would specify the AssemblyKeyFile\r\n//       attribute as [assembly: AssemblyKeyFile(\"..\\\\..\\\\mykey.snk\")]\r\n//   (*) Delay Signing is an advanced option - see the Microsoft .NET Framework\r\n//       documentation for more information on this.\r\n//\r\n";
    /// <summary>
    /// Short headers made of a leading line break and a single comment line.
    /// </summary>
    internal static string OtherHeader = "\r\n// Other assembly attributes\r\n";
    internal static string ModuleHeader = "\r\n// Module attributes\r\n";
}
