// Stand-in for the GIS host's API (OLE font type stdole.IFontDisp): a font handed to symbols.
namespace stdole
{
    public interface IFontDisp
    {
        string Name { get; }
        decimal Size { get; }
    }
}
