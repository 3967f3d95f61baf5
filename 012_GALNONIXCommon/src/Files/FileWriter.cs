using GALNONIX.Common.Strings;

using System;
using System.IO;

namespace GALNONIX.Common.Files
{
    /// <summary>
    /// Little Class to write files fast
    /// You should wrap this in a using statement, or call Dispose method after finished
    /// </summary>
    public sealed class FileWriter : IDisposable
    {
        private readonly MemoryStream memoryStream;
        private readonly StreamWriter streamWriter;
        private readonly FileInfo fileInfo;
        private readonly FileMode fileMode;

        private bool disposed = false;

        /// <param name="fileMode">File IO mode</param>
        public FileWriter(FileInfo file, FileMode fileMode = FileMode.OpenOrCreate)
        {
            memoryStream = new MemoryStream();
            streamWriter = new StreamWriter(memoryStream);
            fileInfo = file;
            this.fileMode = fileMode;
        }

        /// <param name="input">Text to append into the file</param>
        public void Write(string input)
        {
            streamWriter.Write(input);
        }

        public void Write(int leadingSpaces, string input)
        {
            streamWriter.Write(StringLib.Repeat(" ", leadingSpaces) + input);
        }

        /// <param name="input">Text to append into the file with new line</param>
        public void WriteLine(string input)
        {
            streamWriter.WriteLine(input);
        }

        public void WriteLine(int leadingSpaces, string input)
        {
            streamWriter.WriteLine(StringLib.Repeat(" ", leadingSpaces) + input);
        }

        public void WriteLine()
        {
            streamWriter.WriteLine();
        }

        public void WriteFile()
        {
            streamWriter.Flush();

            // Rewind after flushing so the copy starts at the first buffered byte rather than at
            // the end.
            memoryStream.Position = 0;

            // Text is buffered in memory and written in one pass; nothing reaches disk until this
            // method runs, and it can be called again to rewrite the whole file.
            using (var fileStream = new FileStream(fileInfo.FullName, fileMode))
            {
                memoryStream.CopyTo(fileStream);
                // With OpenOrCreate an existing longer file would keep its old tail, so the length
                // is cut to what was just copied.
                fileStream.SetLength(fileStream.Position);
                fileStream.Flush();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // If disposing equals true, dispose all managed
            // and unmanaged resources.
            if (disposing)
            {
                // The writer is closed before the memory stream it wraps, so it never flushes into
                // a closed stream.
                streamWriter.Close();
                streamWriter.Dispose();

                memoryStream.Close();
                memoryStream.Dispose();
            }

            disposed = true;
        }
    }
}
