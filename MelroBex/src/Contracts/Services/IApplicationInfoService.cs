/*
 * Declares one query that returns the application's version number.
 */
namespace MelroBex.Contracts.Services;

public interface IApplicationInfoService
{
    Version GetVersion();
}
