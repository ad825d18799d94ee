#nullable disable

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Provides information about the version of this assembly configured during the build.
/// </summary>
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.6.139.59561")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>
    /// The entire version information string for this assembly.
    /// </summary>
    internal const string AssemblyInformationalVersion = "2.16.1.1+53f9e92aa0";
    /// <summary>
    /// The file version for the assembly.
    /// </summary>
    internal const string AssemblyFileVersion = "2.16.1.1";
    /// <summary>
    /// The build configuration this assembly was compiled with.
    /// </summary>
    internal const string AssemblyConfiguration = "Release";
    /// <summary>
    /// The version for the assembly.
    /// </summary>
    internal const string AssemblyVersion = "2.16.0.0";
    /// <summary>
    /// The plain text name of the assembly.
    /// </summary>
    internal const string AssemblyName = "TALDAREN.Framework.Variable";
    /// <summary>
    /// The title of this assembly.
    /// </summary>
    internal const string AssemblyTitle = "TALDAREN.Framework.Variable";
    /// <summary>
    /// The root namespace of this project.
    /// </summary>
    internal const string RootNamespace = "TALDAREN.Framework.Variable";
    /// <summary>
    /// Whether this is a pre-release version.
    /// </summary>
    internal const bool IsPrerelease = false;
    /// <summary>
    /// Whether this is a release version.
    /// </summary>
    internal const bool IsPublicRelease = true;
    /// <summary>
    /// The Git commit ID used to build this assembly.
    /// </summary>
    internal const string GitCommitId = "53f9e92aa0d7ef3e0de5c8ef7836f2865cc098e7";
    /// <summary>
    /// The UTC date of the Git commit used to build this assembly.
    /// </summary>
    internal static readonly System.DateTime GitCommitDate = new System.DateTime(638584512980000000, System.DateTimeKind.Utc);
}
