namespace JournalDecode
{
    internal interface IElementItem
    {
        string ToString();
        bool Visible { get; set; }
    }
}
