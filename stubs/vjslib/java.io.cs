// Stand-in for the java.io part of the J# runtime library (vjslib), which can't be had here.
// Only the members that FileHandlerPak calls; streams work on signed bytes as in Java.
using System;
using System.IO;

namespace java.io
{
    public class InputStream
    {
        private readonly Stream _stream;

        public InputStream(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Returns the number of bytes read, or -1 at the end of the stream.
        /// </summary>
        public int read(sbyte[] buffer, int offset, int length)
        {
            byte[] bytes = new byte[length];
            int count = _stream.Read(bytes, 0, length);
            if (count <= 0)
            {
                return -1;
            }
            Buffer.BlockCopy(bytes, 0, buffer, offset, count);
            return count;
        }

        public void close()
        {
            _stream.Dispose();
        }
    }

    public class OutputStream
    {
        private readonly Stream _stream;

        public OutputStream(Stream stream)
        {
            _stream = stream;
        }

        public void write(sbyte[] buffer, int offset, int length)
        {
            byte[] bytes = new byte[length];
            Buffer.BlockCopy(buffer, offset, bytes, 0, length);
            _stream.Write(bytes, 0, length);
        }

        public void close()
        {
            _stream.Dispose();
        }
    }

    public class FileOutputStream : OutputStream
    {
        public FileOutputStream(string name)
            : base(new FileStream(name, FileMode.Create, FileAccess.Write))
        {
        }
    }
}
