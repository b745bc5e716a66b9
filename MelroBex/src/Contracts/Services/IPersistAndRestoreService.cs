/*
 * Declares a pair of calls: one persists application data, the other restores it.
 */
namespace MelroBex.Contracts.Services;

public interface IPersistAndRestoreService
{
    void PersistData();

    void RestoreData();
}
