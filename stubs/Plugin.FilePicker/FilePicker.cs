// Stand-in for the Xamarin.Plugin.FilePicker plugin (not served by any registry here): PickFile returns the file
// the platform was told to pick (CrossFilePicker.NextFile, used once), or null (cancelled) when none was set.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Plugin.FilePicker.Abstractions
{
    public class FileData
    {
        public FileData() { }

        public FileData(string filePath)
        {
            FilePath = filePath;
            FileName = Path.GetFileName(filePath);
            DataArray = File.ReadAllBytes(filePath);
        }

        public string FilePath { get; set; }
        public string FileName { get; set; }
        public byte[] DataArray { get; set; }
    }

    public interface IFilePicker
    {
        Task<FileData> PickFile();
    }
}

namespace Plugin.FilePicker
{
    using Plugin.FilePicker.Abstractions;

    public static class CrossFilePicker
    {
        /// <summary>The path of the file the next PickFile returns; null makes it return null (cancelled).</summary>
        public static string NextFile { get; set; }

        public static IFilePicker Current { get; } = new FilePicker();

        class FilePicker : IFilePicker
        {
            public Task<FileData> PickFile()
            {
                var path = NextFile;
                NextFile = null;
                if (path != null && !File.Exists(path))
                {
                    Console.Out.WriteLine("file: " + path + " (not found, cancelled)");
                    path = null;
                }
                else Console.Out.WriteLine("file: " + (path ?? "cancelled"));
                return Task.FromResult(path == null ? null : new FileData(path));
            }
        }
    }
}
