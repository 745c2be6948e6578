// Stand-in for the java.util.zip part of the J# runtime library (vjslib), written over
// System.IO.Compression: it reads real zip files (the game's .pak files are zips).
using System.Collections.Generic;
using System.IO.Compression;
using java.io;
using java.util;

namespace java.util.zip
{
    public class ZipEntry
    {
        private readonly ZipArchiveEntry _entry;

        internal ZipEntry(ZipArchiveEntry entry)
        {
            _entry = entry;
        }

        internal ZipArchiveEntry Entry
        {
            get { return _entry; }
        }

        public string getName()
        {
            return _entry.FullName;
        }
    }

    public class ZipFile
    {
        private readonly ZipArchive _archive;

        public ZipFile(string name)
        {
            _archive = System.IO.Compression.ZipFile.OpenRead(name);
        }

        public Enumeration entries()
        {
            return new EntryEnumeration(_archive.Entries);
        }

        /// <summary>
        /// Returns null when the zip holds no entry of that name.
        /// </summary>
        public ZipEntry getEntry(string name)
        {
            ZipArchiveEntry entry = _archive.GetEntry(name);
            if (entry == null)
            {
                return null;
            }
            return new ZipEntry(entry);
        }

        public InputStream getInputStream(ZipEntry entry)
        {
            return new InputStream(entry.Entry.Open());
        }

        public void close()
        {
            _archive.Dispose();
        }

        private class EntryEnumeration : Enumeration
        {
            private readonly IList<ZipArchiveEntry> _entries;
            private int _index;

            public EntryEnumeration(IList<ZipArchiveEntry> entries)
            {
                _entries = entries;
            }

            public bool hasMoreElements()
            {
                return _index < _entries.Count;
            }

            public object nextElement()
            {
                // Past the last entry this throws ArgumentOutOfRangeException from the list,
                // whereas Java's enumeration throws NoSuchElementException.
                ZipEntry entry = new ZipEntry(_entries[_index]);
                _index++;
                return entry;
            }
        }
    }
}
