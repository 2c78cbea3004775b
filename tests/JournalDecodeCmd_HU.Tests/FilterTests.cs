using System.IO;
using System.Linq;
using Xunit;

namespace JournalDecode.Tests
{
    public class FilterTests : Journal
    {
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
        }
    }
}
