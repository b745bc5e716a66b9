/*
 * Declares asynchronous start and stop operations for the application host.
 */
namespace MelroBex.Contracts.Services;

public interface IApplicationHostService
{
    Task StartAsync();

    Task StopAsync();
}
