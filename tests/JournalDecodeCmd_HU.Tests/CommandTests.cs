using System;
using System.IO;
using System.Linq;
using Xunit;

namespace JournalDecode.Tests
{
    public class CommandTests : Journal
    {
        [Fact]
        public void NoArgumentsOrHelpPrintsUsage()
        {
            foreach (string[] args in new[] { new string[0], new[] { "/?" } })
            {
                string output = Run(args);
                Assert.Contains("Usage:", output);
                Assert.Contains("/xml    - output file will be in XML format", output);
                Assert.Contains("/p7b    - output file will be in p7b format", output);
            }
        }

        [Fact]
        public void PackageDecodesBesideIt()
        {
            string path = Write("journal.p7b", Package(Text));

            string output = Run("/nowait", "/ap", "", "/sn", "", path);

            Assert.Contains("File: " + path, output);
            string xml = File.ReadAllText(Path.Combine(Folder, "journal.dec.xml"));
            Assert.StartsWith("<?xml", xml);
            Assert.Contains("<ROWS>", xml);
            Assert.Contains("<LON>", xml);
            Assert.Contains("<APN>" + ApNumber + "</APN>", xml);
            Assert.Contains("<EVT>", xml);
            Assert.Contains("<RSR>", xml);
        }

        [Fact]
        public void OtherApNumberIsRefused()
        {
            string path = Write("journal.p7b", Package(Text));

            string output = Run("/nowait", "/ap", "A00000000", "/sn", "XYZ", path);

            Assert.Contains(StringTable.ErrorSeparator(), output);
            Assert.False(File.Exists(Path.Combine(Folder, "journal.dec.xml")));
        }

        [Fact]
        public void MaskInOtherFolderWithSubfoldersDecodesIntoOutputFolder()
        {
            Write(Path.Combine("in", "first.p7b"), Package(Text));
            Write(Path.Combine("in", "sub", "second.p7b"), Package(Text));
            string output = Directory.CreateDirectory(Path.Combine(Folder, "out")).FullName;

            Run("/nowait", "/ap", "", "/sn", "", "/r", "/o", output, Path.Combine(Folder, "in", "*.p7b"));

            Assert.Equal(new[] { "first.xml", "second.xml" }, Directory.GetFiles(output).Select(Path.GetFileName).Order());
        }

        [Fact]
        public void MaskAtRootSearchesTheRoot()
        {
            string output = Run("/nowait", "/" + Guid.NewGuid() + "*.p7b");

            Assert.DoesNotContain(StringTable.ErrorBanner(), output);
            Telbetec.Utils.AdvPath.SplitSrcPath(@"E:\*.xml", out string path, out _);
            Assert.Equal(@"E:\", path);
        }

        [Fact]
        public void UpdateLeavesNewerOutput()
        {
            string path = Write("journal.p7b", Package(Text));
            string output = Write("journal.dec.xml", new byte[] { (byte)'x' });
            File.SetLastWriteTime(path, DateTime.Now.AddHours(-1));

            Run("/nowait", "/ap", "", "/sn", "", "/u", path);

            Assert.Equal("x", File.ReadAllText(output));
        }

        [Fact]
        public void NoWaitReturnsAfterFailedFile()
        {
            string path = Write("broken.p7b", new byte[] { 1, 2, 3 });

            string output = Run("/nowait", "/ap", "", "/sn", "", path);

            Assert.Contains(StringTable.ErrorSeparator(), output);
            Assert.DoesNotContain(StringTable.KeyPrompt(), output);
        }
    }
}
