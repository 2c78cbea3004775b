using System.IO;
using System.Linq;
using System.Xml;
using Telbetec.JrnDecoderHU;
using Xunit;

namespace JournalDecode.Tests
{
    public class FilterTests : Journal
    {
        private static readonly string NoReceipt = Text.Replace("  <RSR><HSH>3</HSH></RSR>\n", "");

        private string Decode(params string[] filter)
        {
            string path = Write("journal.p7b", Package(Text));
            Run(new[] { "/nowait", "/ap", "", "/sn", "" }.Concat(filter).Append(path).ToArray());
            return File.ReadAllText(Path.Combine(Folder, "journal.dec.xml"));
        }

        [Fact]
        public void LeaveKeepsOnlyNamedRootNodes()
        {
            string xml = Decode("/leave", "evt,lon");

            Assert.Contains("<LON>", xml);
            Assert.Contains("<EVT>", xml);
            Assert.DoesNotContain("<RSR>", xml);

            // a later journal holds a root node that the first lacks
            string first = Write("first.p7b", Package(NoReceipt));
            Run("/nowait", "/leave", "evt,lon", first, Path.Combine(Folder, "journal.p7b"));
            Assert.DoesNotContain("<RSR>", File.ReadAllText(Path.Combine(Folder, "journal.dec.xml")));
        }

        [Fact]
        public void RemoveTakesOutNodesAtEveryDepth()
        {
            string xml = Decode("/remove", "//hsh,//dts");

            Assert.DoesNotContain("<HSH>", xml);
            Assert.DoesNotContain("<DTS>", xml);
            Assert.Contains("<APN>" + ApNumber + "</APN>", xml);
            Assert.Contains("<TXT>sale</TXT>", xml);
            Assert.Contains("<RSR", xml);

            // the matches nest: each lies inside or beside the one before
            xml = Decode("/remove", "/rows//*");
            Assert.DoesNotContain("<EVT>", xml);
            Assert.DoesNotContain("<RSR", xml);
        }

        [Fact]
        public void OlderVersionFiltersEveryJournal()
        {
            XmlDocument first = new XmlDocument(), second = new XmlDocument();
            first.LoadXml(NoReceipt);
            second.LoadXml(Text);
            ProcessXml leave = new ProcessXml { leave = "EVT|LON" };
            leave.Process(first);
            leave.Process(second);
            new ProcessXml { remove = "/ROWS//*" }.Process(first);

            Assert.Null(second.SelectSingleNode("//RSR"));
            Assert.Null(first.DocumentElement.FirstChild);
        }
    }
}
