using System.Xml;
namespace JournalDecode
{
    internal interface ILicenseFilter
    {
        void Apply(XmlDocument document);
    }
}
