// Stand-in for the absent Telerik Reporting assembly: measures and styles of report items. They
// are kept as set; the plain-text renderer does not lay anything out.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType { Pixel, Point, Pica, Inch, Mm, Cm }

    /// <summary>A length with its unit; arithmetic is done in the left operand's unit.</summary>
    public struct Unit
    {
        private static readonly Dictionary<UnitType, double> PointsPer = new Dictionary<UnitType, double>
        {
            { UnitType.Pixel, 0.75 }, { UnitType.Point, 1 }, { UnitType.Pica, 12 },
            { UnitType.Inch, 72 }, { UnitType.Mm, 72 / 25.4 }, { UnitType.Cm, 72 / 2.54 }
        };

        public Unit(double value, UnitType type)
        {
            Value = value;
            Type = type;
        }

        public Unit(double value) : this(value, UnitType.Pixel) { }

        public double Value { get; }
        public UnitType Type { get; }

        public static Unit Cm(double value) { return new Unit(value, UnitType.Cm); }

        private Unit To(UnitType type)
        {
            return new Unit(Value * PointsPer[Type] / PointsPer[type], type);
        }

        public Unit Add(Unit other) { return new Unit(Value + other.To(Type).Value, Type); }
        public Unit Subtract(Unit other) { return new Unit(Value - other.To(Type).Value, Type); }
        public Unit Divide(double divisor) { return new Unit(Value / divisor, Type); }

        public static Unit operator +(Unit a, Unit b) { return a.Add(b); }
        public static Unit operator -(Unit a, Unit b) { return a.Subtract(b); }

        public override string ToString()
        {
            return Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + Type.ToString().ToLowerInvariant();
        }
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; set; }
        public Unit Height { get; set; }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; set; }
        public Unit Y { get; set; }
    }

    public enum HorizontalAlign { Left, Center, Right, Justify }
    public enum VerticalAlign { Top, Middle, Bottom }
    public enum BorderType { None, Solid, Dashed, Dotted, Double }
    public enum ImageSizeMode { AutoSize, Center, Normal, Stretch, ScaleProportional }

    public class Font
    {
        public string Name { get; set; } = "Arial";
        public Unit Size { get; set; } = new Unit(10, UnitType.Point);
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Strikeout { get; set; }
        public bool Underline { get; set; }

        public FontStyle Style
        {
            get
            {
                return (Bold ? FontStyle.Bold : 0) | (Italic ? FontStyle.Italic : 0)
                    | (Strikeout ? FontStyle.Strikeout : 0) | (Underline ? FontStyle.Underline : 0);
            }
            set
            {
                Bold = (value & FontStyle.Bold) != 0;
                Italic = (value & FontStyle.Italic) != 0;
                Strikeout = (value & FontStyle.Strikeout) != 0;
                Underline = (value & FontStyle.Underline) != 0;
            }
        }
    }

    /// <summary>A value per side, with Default for the sides not set.</summary>
    public class SidesValue<T>
    {
        private T _left, _right, _top, _bottom;
        private bool _hasLeft, _hasRight, _hasTop, _hasBottom;

        public T Default { get; set; }
        public T Left { get { return _hasLeft ? _left : Default; } set { _left = value; _hasLeft = true; } }
        public T Right { get { return _hasRight ? _right : Default; } set { _right = value; _hasRight = true; } }
        public T Top { get { return _hasTop ? _top : Default; } set { _top = value; _hasTop = true; } }
        public T Bottom { get { return _hasBottom ? _bottom : Default; } set { _bottom = value; _hasBottom = true; } }
    }

    public class BorderStyle : SidesValue<BorderType> { }
    public class BorderWidth : SidesValue<Unit> { }
    public class Padding : SidesValue<Unit> { }

    public class Style
    {
        public Font Font { get; } = new Font();
        public Color Color { get; set; } = Color.Black;
        public Color BackgroundColor { get; set; } = Color.Transparent;
        public HorizontalAlign TextAlign { get; set; }
        public VerticalAlign VerticalAlign { get; set; }
        public BorderStyle BorderStyle { get; } = new BorderStyle();
        public BorderWidth BorderWidth { get; } = new BorderWidth();
        public Padding Padding { get; } = new Padding();
        public Unit LineWidth { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>A style applied to an item when all its filters hold (kept, not drawn).</summary>
    public class FormattingRule
    {
        public List<Data.Filter> Filters { get; } = new List<Data.Filter>();
        public Style Style { get; } = new Style();
    }
}

namespace Telerik.Reporting.Data
{
    public enum FilterOperator { Equal, NotEqual, GreaterThan, GreaterOrEqual, LessThan, LessOrEqual, Like, In, TopN, BottomN }

    public class Filter
    {
        public Filter(string expression, FilterOperator op, string value)
        {
            Expression = expression;
            Operator = op;
            Value = value;
        }

        public string Expression { get; set; }
        public FilterOperator Operator { get; set; }
        public string Value { get; set; }
    }
}
