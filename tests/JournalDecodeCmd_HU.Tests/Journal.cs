using System;
using System.Formats.Asn1;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JournalDecode.Tests
{
    /// <summary>
    /// Test journals, packages and runs of the command in a folder of their own
    /// </summary>
    public abstract class Journal : IDisposable
    {
        internal const string ApNumber = "A12345678";
        internal const string Text = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ROWS>\n  <LON><APN>" + ApNumber + "</APN><HSH>1</HSH></LON>\n"
            + "  <EVT><DTS>2026-12-10</DTS><HSH>2</HSH><TXT>sale</TXT></EVT>\n  <RSR><HSH>3</HSH></RSR>\n</ROWS>";

        protected readonly string Folder = Directory.CreateTempSubdirectory("journal").FullName;

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// ContentInfo (signedData) whose SignedData holds the journal as digestedData content
        /// </summary>
        internal static byte[] Package(string xml)
        {
            Asn1Tag explicit0 = new Asn1Tag(TagClass.ContextSpecific, 0, true);
            AsnWriter writer = new AsnWriter(AsnEncodingRules.DER);
            writer.PushSequence();
            writer.WriteObjectIdentifier("1.2.840.113549.1.7.2");
            writer.PushSequence(explicit0);
            writer.PushSequence();
            writer.WriteInteger(1);
            writer.PushSetOf();
            writer.PopSetOf();
            writer.PushSequence();
            writer.WriteObjectIdentifier("1.2.840.113549.1.7.5");
            writer.PushSequence(explicit0);
            writer.WriteOctetString(Encoding.UTF8.GetBytes(xml));
            writer.PopSequence(explicit0);
            writer.PopSequence();
            writer.PopSequence();
            writer.PopSequence(explicit0);
            writer.PopSequence();
            return writer.Encode();
        }

        /// <summary>
        /// The key that the program derives from the file name
        /// </summary>
        internal static byte[] Key(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            return SHA256.HashData(Encoding.UTF8.GetBytes(StringTable.KeyPrefix() + name.Substring(name.LastIndexOf('_') + 1) + StringTable.KeySuffix()));
        }

        internal static byte[] Encipher(byte[] data, string path)
        {
            byte[] key = Key(path);
            byte[] result = new byte[data.Length];
            for (int index = 0; index < data.Length; ++index)
            {
                result[index] = (byte)(data[index] ^ key[index % key.Length]);
            }
            return result;
        }

        protected string Write(string name, byte[] data)
        {
            string path = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// Runs the command as the program does and returns what it printed
        /// </summary>
        internal static string Run(params string[] args)
        {
            TextWriter previous = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                JournalDecodeCommand.Main(args);
            }
            finally
            {
                Console.SetOut(previous);
            }
            return output.ToString();
        }
    }
}
