using System.Xml;
namespace JournalDecodeCmd.Contracts
{
    internal interface IXmlLoadable
    {
        void Load(XmlDocument document);
    }
    internal interface IFlaggedEntry
    {
        string ToString();
        bool IsSet { get; set; }
    }
}
