// Stand-in for the Delphi IDE's VCLEditors unit: the owner-drawing interfaces of property editors and the Object Inspector's default drawing of a property's name, value and list values.
using System;
using Borland.Vcl;

namespace Borland.Vcl.Design
{
    /// <summary>A property editor that draws its name and value in the Object Inspector itself.</summary>
    public interface ICustomPropertyDrawing
    {
        void PropDrawName(TCanvas ACanvas, TRect ARect, bool ASelected);
        void PropDrawValue(TCanvas ACanvas, TRect ARect, bool ASelected);
    }
    /// <summary>A property editor that measures and draws the entries of its value list itself.</summary>
    public interface ICustomPropertyListDrawing
    {
        void ListMeasureWidth(string Value, TCanvas ACanvas, ref int AWidth);
        void ListMeasureHeight(string Value, TCanvas ACanvas, ref int AHeight);
        void ListDrawValue(string Value, TCanvas ACanvas, TRect ARect, bool ASelected);
    }
}

namespace Borland.Vcl.Design.Units
{
    /// <summary>The VCLEditors unit: the default drawing, each text clipped to its rectangle.</summary>
    public sealed class VCLEditors
    {
        public static void DefaultPropertyDrawName(TPropertyEditor Prop, TCanvas Canvas, TRect Rect) { Canvas.TextRect(Rect, Rect.Left + 2, Rect.Top + 1, Prop.GetName()); }
        public static void DefaultPropertyDrawValue(TPropertyEditor Prop, TCanvas Canvas, TRect Rect) { Canvas.TextRect(Rect, Rect.Left + 1, Rect.Top + 1, Prop.GetVisualValue()); }
        public static void DefaultPropertyListDrawValue(string Value, TCanvas Canvas, TRect Rect, bool Selected) { Canvas.TextRect(Rect, Rect.Left + 1, Rect.Top + 1, Value); }
    }
}
