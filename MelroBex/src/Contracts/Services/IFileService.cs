/*
 * Declares reading, saving and deleting typed content by folder path and file name.
 */
namespace MelroBex.Contracts.Services;

public interface IFileService
{
    T Read<T>(string folderPath, string fileName);

    void Save<T>(string folderPath, string fileName, T content);

    void Delete(string folderPath, string fileName);
}
