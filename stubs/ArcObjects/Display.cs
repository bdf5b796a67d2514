// Stand-in for the GIS host's API (ESRI.ArcGIS.Display): colours, symbols and number formats,
// plain objects holding what the add-in sets.
using stdole;

namespace ESRI.ArcGIS.Display
{
    /// <summary>
    /// Only the alignments the add-in uses are listed; the ArcObjects enumerations also have right,
    /// full, top, baseline and bottom alignment.
    /// </summary>
    public enum esriTextHorizontalAlignment { esriTHALeft = 0, esriTHACenter = 1 }
    public enum esriTextVerticalAlignment { esriTVACenter = 1 }

    public struct tagRECT
    {
        public int left, top, right, bottom;
    }

    public interface IColor { }

    public interface IRgbColor : IColor
    {
        int Red { get; set; }
        int Green { get; set; }
        int Blue { get; set; }
    }

    public class RgbColorClass : IRgbColor
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
    }

    public interface ISymbol { }

    public interface ITextSymbol : ISymbol
    {
        IFontDisp Font { get; set; }
        IColor Color { get; set; }
        esriTextHorizontalAlignment HorizontalAlignment { get; set; }
        esriTextVerticalAlignment VerticalAlignment { get; set; }
    }

    public interface ISimpleTextSymbol : ITextSymbol { }

    public class TextSymbolClass : ISimpleTextSymbol
    {
        public IFontDisp Font { get; set; }
        public IColor Color { get; set; }
        public esriTextHorizontalAlignment HorizontalAlignment { get; set; }
        public esriTextVerticalAlignment VerticalAlignment { get; set; }
    }

    public interface ILineSymbol : ISymbol
    {
        IColor Color { get; set; }
        double Width { get; set; }
    }

    public interface ISimpleLineSymbol : ILineSymbol { }

    public class SimpleLineSymbolClass : ISimpleLineSymbol
    {
        public IColor Color { get; set; }
        public double Width { get; set; } = 1;
    }

    public interface IMarkerSymbol : ISymbol
    {
        IColor Color { get; set; }
    }

    public interface ISimpleMarkerSymbol : IMarkerSymbol { }

    public class SimpleMarkerSymbolClass : ISimpleMarkerSymbol
    {
        public IColor Color { get; set; }
    }

    public interface INumberFormat { }

    public interface INumericFormat : INumberFormat
    {
        bool UseSeparator { get; set; }
        double RoundingValue { get; set; }
    }

    public class NumericFormatClass : INumericFormat
    {
        public bool UseSeparator { get; set; }
        public double RoundingValue { get; set; }
    }
}
