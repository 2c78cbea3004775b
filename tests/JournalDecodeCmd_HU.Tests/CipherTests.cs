using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Xunit;

namespace JournalDecode.Tests
{
    public class CipherTests : Journal
    {
        [Fact]
        public void MalformedSerialIsRefused()
        {
            string journal = Write("journal_0042.xml", Encipher(Encoding.UTF8.GetBytes(Text), "journal_0042.xml"));
            string package = Write("journal_0043.p7b", Encipher(Package(Text), "journal_0043.p7b"));

            foreach (string path in new[] { journal, package })
            {
                string output = Run("/nowait", "/ap", ApNumber, "/sn", "CM12", path);

                Assert.Contains(StringTable.ErrorSeparator(), output);
                Assert.False(File.Exists(Path.ChangeExtension(path, ".dec.xml")));
            }
        }

        private static object Call(string name, params object[] args)
        {
            return typeof(JournalDecoder).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);
        }

        [Fact]
        public void CutJournalIsDecipheredAndClosed()
        {
            const string cut = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ROWS version=\"3\">\n  <LON><APN>" + ApNumber + "</APN></LON>\n  <EVT no=\"7\"><TXT>sale</TXT>";
            string path = Write("journal_0042.xml", Encipher(Encoding.UTF8.GetBytes(cut), "journal_0042.xml"));

            Stream stream = (Stream)Call("CloseOpenTags", Call("OpenDecrypted", path, string.Empty));
            string text = new StreamReader(stream).ReadToEnd();
            XmlDocument document = new XmlDocument { PreserveWhitespace = true };
            document.LoadXml(text);

            Assert.Equal(cut + "</EVT></ROWS>", text);
            Assert.True((bool)Call("IsProductDocument", document, ApNumber));
            Assert.False((bool)Call("IsProductDocument", document, "A00000000"));
        }

        [Fact]
        public void DecryptGivesBackPackage()
        {
            byte[] package = Package(Text);
            string path = Write("journal_0043.p7b", Encipher(package, "journal_0043.p7b"));

            MemoryStream plain = new MemoryStream();
            JournalDecoder.Decrypt(path, Key(path)).CopyTo(plain);

            Assert.Equal(package, plain.ToArray());
        }

        [Fact]
        public void LimitedStreamWritesUpToItsLimit()
        {
            MemoryStream target = new MemoryStream();
            LimitedStream limited = new LimitedStream(target, 5);

            limited.Write(new byte[] { 1, 2, 3 }, 0, 3);
            limited.Write(new byte[] { 4, 5, 6 }, 0, 3);

            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, target.ToArray());
            Assert.Equal(5, limited.Position);
        }
    }
}
