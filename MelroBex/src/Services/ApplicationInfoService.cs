/*
 * Reports the running assembly's file version as a Version, which throws when that string is
 * missing or not in version format.
 */
using System.Diagnostics;
using System.Reflection;
using MelroBex.Contracts.Services;

namespace MelroBex.Services;

public class ApplicationInfoService : IApplicationInfoService
{
    public Version GetVersion()
    {
        var assemblyLocation = Assembly.GetExecutingAssembly().Location;
        var versionInfo = FileVersionInfo.GetVersionInfo(assemblyLocation);

        return new Version(versionInfo.FileVersion);
    }
}
