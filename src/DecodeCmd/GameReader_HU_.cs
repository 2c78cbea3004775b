using System.Xml;
namespace JournalDecode
{
    internal interface ILicenseFilter
    {
        void Apply(XmlDocument document);
    }
    internal interface IElementItem
    {
        string ToString();
        bool Visible { get; set; }
    }
}
