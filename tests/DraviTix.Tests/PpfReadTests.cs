using DraviTix.Classes;
using DraviTix.Classes.Coding;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DraviTix.Tests
{
    public class PpfReadTests
    {
        [Fact]
        public void LoadReadsBothSidesWithTheirSeparationsAndPreviews()
        {
            string path = PpfMaker.Write(TestSetup.NewFolder(), "Brochure_2.ppf", true,
                ("Cyan", 2, 2, 10, 10), ("Magenta", 12, 2, 20, 10), ("Yellow", 2, 12, 10, 20), ("Black", 20, 15, 30, 25));
            using (var convert = new Convert2PPF(25))
            {
                Assert.Null(convert.Load(path));
                PPF ppf = convert.ppf;
                Assert.Equal("Test (job)", ppf.JobName);
                Assert.Equal("Sheet1", ppf.SheetName);
                Assert.Equal(new[] { "Cyan", "Magenta", "Yellow", "Black" }, ppf.Front.separations.Select(s => s.Name));
                Assert.Equal(new[] { "Cyan", "Magenta", "Yellow", "Black" }, ppf.Back.separations.Select(s => s.Name));
                Models.Separation black = ppf.Back.separations[3];
                Assert.Equal(40, black.ImageWidth);
                Assert.Equal(30, black.ImageHeight);
                var pixels = black.PreviewImage.GetPixels();
                Assert.Equal(0, pixels.GetPixel(25, 20).GetChannel(0));
                Assert.Equal(255, pixels.GetPixel(10, 20).GetChannel(0));
            }
        }

        [Fact]
        public void LoadOfAFileWithoutCip3HeaderAnswersNoSeparation()
        {
            string path = Path.Combine(TestSetup.NewFolder(), "plain.ppf");
            File.WriteAllText(path, "just text\n");
            using (var convert = new Convert2PPF(25))
            {
                Assert.Equal("No separation found", convert.Load(path));
                Assert.Null(convert.ppf);
            }
        }

        [Fact]
        public void RunLengthDecodeCopiesLiteralsRepeatsBytesAndStopsAtTheEnd()
        {
            byte[] data = { 2, 1, 2, 3, 254, 9, 128, 7, 7 };
            Assert.Equal(new byte[] { 1, 2, 3, 9, 9, 9 }, data.RLEDecompressor());
        }

        [Fact]
        public void Ascii85DecodesZerosAndAShortLastGroup()
        {
            // "z" is four zero bytes; "9jqo^" is "Man " and the short group "Er" is "s".
            Assert.Equal(new byte[] { 0, 0, 0, 0, (byte)'M', (byte)'a', (byte)'n', (byte)' ', (byte)'s' },
                new Ascii85().Decode("<~z9jqo^E\n r~>"));
        }

        [Fact]
        public void GetFileValueReadsEscapedStringsAndArrays()
        {
            string text = "/CIP3AdmJobName (A \\(def\\) \\\\ job) def\n/CIP3AdmPSExtent [ 10 20.5 ] def\n/CIP3AdmSeparationNames [(Cyan) /Black (Pantone 485\\051)] def";
            Assert.True(Tools.GetFileValue(text, "/CIP3AdmJobName", 0, "def", out string name));
            Assert.Equal("A (def) \\ job", name);
            Assert.True(Tools.GetFileValue(text, "/CIP3AdmPSExtent", 0, "def", out List<double> extent));
            Assert.Equal(new[] { 10, 20.5 }, extent);
            Assert.True(Tools.GetFileValue(text, "/CIP3AdmSeparationNames", 0, "def", out List<string> names));
            Assert.Equal(new[] { "Cyan", "Black", "Pantone 485)" }, names);
            Assert.False(Tools.GetFileValue(text, "/CIP3AdmSheetName", 0, "def", out string _));
        }
    }
}
