/*
 * Stores objects as JSON files through Newtonsoft.Json. Read returns default(T) when the file is
 * missing, Save creates the folder if needed and replaces the file as UTF-8, and Delete does
 * nothing for a null name or a missing file.
 */
using MelroBex.Contracts.Services;
using Newtonsoft.Json;
using System.IO;
using System.Text;

namespace MelroBex.Services
{
    public class FileService : IFileService
    {
        public T Read<T>(string folderPath, string fileName)
        {
            var path = Path.Combine(folderPath, fileName);
            if (File.Exists(path))
            {
                var json = File.ReadAllText(path);
                // Returns whatever Newtonsoft produces for the text, including null for a file
                // containing "null".
                return JsonConvert.DeserializeObject<T>(json);
            }

            return default;
        }

        public void Save<T>(string folderPath, string fileName, T content)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            var fileContent = JsonConvert.SerializeObject(content);
            // WriteAllText replaces any existing file in full.
            File.WriteAllText(Path.Combine(folderPath, fileName), fileContent, Encoding.UTF8);
        }

        public void Delete(string folderPath, string fileName)
        {
            if (fileName != null && File.Exists(Path.Combine(folderPath, fileName)))
            {
                File.Delete(Path.Combine(folderPath, fileName));
            }
        }
    }
}
