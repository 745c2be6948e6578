/*
 * Tests FileHandlerPak extraction from zip-format pak files, and ImageHandler.LoadBitmap. Each
 * test works in a new folder under the temp path. The first test builds its own archive to control
 * which entries exist. The second uses the game pak and then loads an extracted map to check that
 * it reads correctly.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace CampaignGenerator.Tests
{
    public class PakTests
    {
        [Fact]
        public void ExtractAllMaps_TakesMapFilesOutOfARealZipAndSkipsEntriesOutsideTheFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string pak = Path.Combine(folder, "test.pak");
            byte[] content = new byte[20000];
            // Seeded random bytes, so the extracted file can be compared with exactly what was
            // written.
            new Random(1).NextBytes(content);
            using (ZipArchive zip = ZipFile.Open(pak, ZipArchiveMode.Create))
            {
                // Only the first name is a map file inside the map folder; the readme and the name
                // that climbs out of the output folder must not be written.
                foreach (string name in new string[] { "map/a/map", "map/a/readme.txt", "../escape/map" })
                {
                    using (Stream entry = zip.CreateEntry(name).Open())
                    {
                        entry.Write(content, 0, content.Length);
                    }
                }
            }

            // The output path is given with a trailing slash, as in the next test.
            FileHandlerPak.ExtractAllMaps(pak, Path.Combine(folder, "out") + "/");

            Assert.Equal(content, File.ReadAllBytes(Path.Combine(folder, "out/map/a/map")));
            Assert.False(File.Exists(Path.Combine(folder, "out/map/a/readme.txt")));
            Assert.False(Directory.Exists(Path.Combine(folder, "escape")));
        }

        [Fact]
        public void ExtractAllMaps_AndExtractIcons_FillTheProgramFolderFromTheGamePak()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";

            FileHandlerPak.ExtractAllMaps(ProgramFolder.Pak, folder);
            FileHandlerPak.ExtractIcons(ProgramFolder.Pak, folder);

            foreach (string file in new string[] { "map", "map.grs", "map.net", "map.ply", "minimap.dds" })
            {
                Assert.True(File.Exists(folder + "map/single/coastline/" + file), file);
            }
            Assert.True(File.Exists(folder + "icon/south_tank_01.dds"));
            // Loading the extracted map shows its files are whole: the left bound reads as -2000
            // and the bottom edge as 1300.
            Map map = new Map(folder + "map/single/coastline/map", ProgramFolder.Game, null);
            map.LoadMap();
            Assert.Equal(-2000f, map.getBound(Map.Left));
            Assert.Equal(1300f, map.getEdge(Map.Bottom));
        }

        [Fact]
        public void LoadBitmap_TurnsADdsIntoABitmapOfItsSize_AndGivesNullForAMissingFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string dds = Path.Combine(folder, "minimap.dds");
            File.Copy(Path.Combine(ProgramFolder.Folder, "map/single/hillcrest/minimap.dds"), dds);

            Bitmap bitmap = ImageHandler.LoadBitmap(dds);

            // 256 by 384 is not square, so swapped width and height would fail; a .bmp is left
            // beside the .dds.
            Assert.Equal(new Size(256, 384), bitmap.Size);
            Assert.True(File.Exists(Path.Combine(folder, "minimap.bmp")));
            Assert.Null(ImageHandler.LoadBitmap(Path.Combine(folder, "missing.dds")));
        }
    }
}
