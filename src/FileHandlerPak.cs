/*
 * Extracts map and icon files from pak archives, read as zip files through the java.util.zip
 * classes. Each public entry point opens a ZipFile, walks its entries with an Enumeration, and
 * picks entries by name prefix or suffix. It hands each chosen name to ExtractFile, which copies
 * the entry's stream into a destination file through CopyStream. Every method that opens an
 * archive closes it in a finally block, so it is released even if extraction throws.
 * ExtractAllMaps and ExtractIcons build output paths from entry names, so they check those names
 * with IsRelativeEntryName and create folders with MakeFolder before writing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using java.io;
using java.util;
using java.util.zip;
using Math = System.Math;
using File = System.IO.File;
using System.IO;

namespace CampaignGenerator
{
    public class FileHandlerPak
    {
        public static void CopyStream(java.io.InputStream from, java.io.OutputStream to) {
            // Java streams work in signed bytes, so the buffer is sbyte; data is copied 8192 bytes
            // at a time.
            sbyte[] buffer = new sbyte[8192];
            int read;
            // read returns -1 at end of stream, so the test "> 0" ends the loop on both 0 and -1.
            while ((read = from.read(buffer, 0, buffer.Length)) > 0) {
                to.write(buffer, 0, read);
            }
        }


        /// <summary>
        /// Only pakfiles[0] is scanned, and an empty list throws on that index. Every map entry is
        /// extracted to the same file, outputfolder\map, so LoadMap must finish before the next
        /// entry overwrites it.
        /// </summary>
        public static void ReadAllMaps(MapManager mapmanager, string gamefolder, List<string> pakfiles, string outputfolder) {
            ZipFile zipFile = new ZipFile(gamefolder + pakfiles[0]);
            try {
                Enumeration iterator = zipFile.entries();
                while (iterator.hasMoreElements()) {
                    ZipEntry entry = (ZipEntry)iterator.nextElement();
                    string filename = entry.getName();
                    // The suffix needs a folder part: "a/b/map" matches, but a bare "map" or
                    // "a/map.grs" does not.
                    if (filename.EndsWith("/map")) {
                        ExtractFile(zipFile, filename, outputfolder + @"\map");
                        Map map = new Map(outputfolder + @"\map", gamefolder, pakfiles);
                        map.MapFilename = filename;
                        map.LoadMap();
                        mapmanager.AddMap(map);
                    }
                }
            }
            finally {
                zipFile.close();
            }
        }

        /// <summary>
        /// Keeps the archive's folder layout by joining outputfolder and the entry name directly,
        /// so outputfolder needs its own trailing separator. For example, "C:\out\" plus
        /// "maps/x/map" gives the folder "C:\out\maps/x"; Windows accepts the mixed separators.
        /// </summary>
        public static void ExtractAllMaps(string pakfilename, string outputfolder) {
            ZipFile zipFile = new ZipFile(pakfilename);
            try {
                Enumeration iterator = zipFile.entries();
                while (iterator.hasMoreElements()) {
                    ZipEntry entry = (ZipEntry)iterator.nextElement();
                    string filename = entry.getName();
                    if (!IsRelativeEntryName(filename)) {
                        continue;
                    }
                    if (filename.EndsWith("/map") || filename.EndsWith("/map.grs") || filename.EndsWith("/map.net") || filename.EndsWith("/map.ply") || filename.EndsWith("/minimap.dds")) {
                        // Every name that passes the suffix test contains '/', so LastIndexOf
                        // never returns -1 here.
                        string outputpath = outputfolder + filename.Substring(0, filename.LastIndexOf(@"/"));
                        FileHandlerPak.MakeFolder(outputpath);
                        ExtractFile(zipFile, filename, outputfolder + filename);
                        // Lets the Windows Forms message loop run between files, so the UI stays
                        // responsive during a long extraction.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            finally {
                zipFile.close();
            }
        }

        /// <summary>
        /// Flattens icons into one folder by keeping only the last path segment. For example,
        /// "interface/scene/unit_icon/tank_01.dds" is saved as outputfolder + "icon/tank_01.dds".
        /// </summary>
        public static void ExtractIcons(string pakfilename, string outputfolder) {
            string outputpath = outputfolder + @"icon/";
            FileHandlerPak.MakeFolder(outputpath);
            ZipFile zipFile = new ZipFile(pakfilename);
            try {
                Enumeration iterator = zipFile.entries();
                while (iterator.hasMoreElements()) {
                    ZipEntry entry = (ZipEntry)iterator.nextElement();
                    string filename = entry.getName();
                    if (filename.StartsWith(@"interface/scene/unit_icon") && filename.EndsWith("_01.dds")) {
                        string saveto = filename.Substring(filename.LastIndexOf(@"/") + 1);
                        // The last segment has no '/', but it can still contain '\', ':' or be
                        // "..", which the check rejects.
                        if (!IsRelativeEntryName(saveto)) {
                            continue;
                        }
                        ExtractFile(zipFile, filename, outputpath + saveto);
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            finally {
                zipFile.close();
            }
        }

        // Entry names must stay below the output folder they are appended to.
        private static bool IsRelativeEntryName(string name) {
            // Rejects any colon, such as a drive letter, and any leading slash or backslash. It
            // then rejects a ".." segment under either separator. "a/../x" fails, while "a/..b/x"
            // passes because "..b" is not "..".
            if (name.IndexOf(':') >= 0 || name.StartsWith("/") || name.StartsWith(@"\")) {
                return false;
            }
            foreach (string part in name.Split('/', '\\')) {
                if (part == "..") {
                    return false;
                }
            }
            return true;
        }

        // Makes all folders as needed to place the output file.
        public static void MakeFolder(string folder) {
            MakeFolder(new System.IO.DirectoryInfo(folder));
        }
        private static void MakeFolder(System.IO.DirectoryInfo oDirInfo) {
            // The recursion reaches the root first, so missing folders are created from the
            // outermost inward.
            if (oDirInfo.Parent != null) {
                MakeFolder(oDirInfo.Parent);
            }
            if (!oDirInfo.Exists) {
                oDirInfo.Create();
            }
        }

        /// <summary>
        /// Collects every entry ending in "/map", picks one at random, and extracts it with its
        /// .grs, .net and .ply siblings under fixed names. It returns the chosen entry name. With
        /// no match, Next(0) returns 0 and files[0] throws.
        /// </summary>
        public static string ExtractFolder(Map map, string filename, string outputfolder) {
            List<string> files = new List<string>();
            ZipFile zipFile = new ZipFile(filename);
            try {
                Enumeration iterator = zipFile.entries();
                while (iterator.hasMoreElements()) {
                    ZipEntry entry = (ZipEntry)iterator.nextElement();
                    string entryname = entry.getName();
                    // Format is expected to be "map/map"
                    if (entryname.EndsWith("/map")) {
                        files.Add(entryname);
                    }
                }
                // Next(n) returns a value from 0 to n-1; with 3 candidates the index is 0, 1 or 2.
                int index = Campaign.random.Next(files.Count);
                string directory = files[index];
                // A sibling that is absent from the archive is skipped silently, because
                // ExtractFile writes nothing for a missing entry.
                ExtractFile(zipFile, directory, outputfolder + @"\map");
                ExtractFile(zipFile, directory + ".grs", outputfolder + @"\map.grs");
                ExtractFile(zipFile, directory + ".net", outputfolder + @"\map.net");
                ExtractFile(zipFile, directory + ".ply", outputfolder + @"\map.ply");
                return (directory);
            }
            finally {
                zipFile.close();
            }
        }

        public static void ExtractFile(string filename, string source, string destination) {
            ZipFile zipFile = new ZipFile(filename);
            try {
                ExtractFile(zipFile, source, destination);
            }
            finally {
                zipFile.close();
            }
        }

        /// <summary>
        /// An entry that is not found writes nothing and raises no error. Otherwise the destination
        /// is created or overwritten, the output stream is closed first and the entry stream last.
        /// </summary>
        public static void ExtractFile(ZipFile file, string source, string destination) {
            ZipEntry entry = file.getEntry(source);
            if (entry != null) {
                InputStream stream = file.getInputStream(entry);
                try {
                    FileOutputStream fos = new FileOutputStream(destination);
                    try {
                        CopyStream(stream, fos);
                    }
                    finally {
                        fos.close();
                    }
                }
                finally {
                    stream.close();
                }
            }
        }
    }
}
