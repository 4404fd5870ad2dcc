/*
 * Holds serializable settings for invoice text, such as a print flag, alignment and a TextStyle
 * with font, size range and color. Font and Color are kept as XmlFont and XmlColor structs of
 * plain fields, and ToFont and ToColor rebuild the drawing objects from them. Tax takes a
 * percentage of an amount. Tax2 either does the same or, when cumulative, applies its rate to the
 * amount plus Tax1's tax.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;

namespace ALBEZO.Modules.Invoices
{
	[Serializable]
	public class InvoiceText
	{
		public InvoiceText()
		{
			// Starts every instance with a non-null Style holding the TextStyle defaults.
			Style = new TextStyle();
		}

		private bool _print;
		private string _text;
		private HorizontalAlignment _textAlign;
		private TextStyle _style;

		/// <summary>
		/// Set if this is printable
		/// </summary>
		public bool Print
		{
			get { return _print; }
			set { _print = value; }
		}

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public HorizontalAlignment TextAlign
		{
			get { return _textAlign; }
			set { _textAlign = value; }
		}

		public TextStyle Style
		{
			get { return _style; }
			set { _style = value; }
		}
		
		public static InvoiceText Default
		{
			get
			{
				// Each read builds a new instance, so callers can change the result without
				// affecting other users of Default.
				InvoiceText i = new InvoiceText();
				i.Print = true;
				i.Text = string.Empty;
				i.TextAlign = HorizontalAlignment.Left;
				i.Style = new TextStyle();
				return i;
			}
		}

	}

	[Serializable]
	public class SimpleStyleText
	{
		private string _text;
		private TextStyle _style;

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public TextStyle Style
		{
			get { return _style; }
			set { _style = value; }
		}
	}

	[Serializable]
	public class TextStyle
	{
		private XmlFont _textFont;
		private int _fontMinSize;
		private int _fontMaxSize;
		private XmlColor _textColor;

		public XmlFont TextFont
		{
			get { return _textFont; }
			set { _textFont = value; }
		}

		public int FontMinSize
		{
			get { return _fontMinSize; }
			set { _fontMinSize = value; }
		}

		public int FontMaxSize
		{
			get { return _fontMaxSize; }
			set { _fontMaxSize = value; }
		}

		public XmlColor TextColor
		{
			get { return _textColor; }
			set { _textColor = value; }
		}

		public TextStyle()
		{
			// The Font is reduced to family name, unit, size and style, so ToFont rebuilds it from
			// those four fields.
			TextFont = new XmlFont(new System.Drawing.Font("Arial", 10, FontStyle.Regular, GraphicsUnit.Point, (byte)204));
			FontMinSize = 8;
			FontMaxSize = 14;
			TextColor = new XmlColor(Color.Black);
		}

	}

	[Serializable]
	public struct XmlFont
	{
		public string FontFamily;
		public GraphicsUnit GraphicsUnit;
		public float Size;
		public FontStyle Style;
		public XmlFont(Font f)
		{
			FontFamily = f.FontFamily.Name;
			GraphicsUnit = f.Unit;
			Size = f.Size;
			Style = f.Style;
		}

		public Font ToFont()
		{
			return new Font(FontFamily, Size, Style, GraphicsUnit);
		}

	}

	[Serializable]
	public struct XmlColor
	{
		public string Name;
		
		public XmlColor(Color color)
		{
			// Only named colors are accepted because ToColor rebuilds the color from its name
			// alone; for example, Color.Black is stored as "Black".
			if(color.IsNamedColor)
			{
				Name = color.Name;
			}
			else
			{
				throw new ArgumentException("color must be NamedColor ");
			}		
		}

		public Color ToColor()
		{
			return Color.FromName(Name);
		}
	}

	/// <summary>
	/// Responsible for tax info
	/// </summary>
	[Serializable]
	public class Tax
	{
		private string _taxName = string.Empty;
		private decimal _value = 0;

		public Tax(string taxName, decimal value)
		{
			this._taxName = taxName;
			this._value = value;
		}

		public Tax()
		{
			this._taxName = "Tax 1";
			this._value = 0;
		}

		public string TaxName
		{
			get { return _taxName; }
			set { _taxName = value;}
		}

		public decimal Value
		{
			get { return _value; }
			set { _value = value; }
		}

		/// <summary>
		/// Calculates the tax using the current properties
		/// </summary>
		public virtual decimal CalculateTax(decimal taxableAmount)	
		{ 
			// Value is a percentage. For example, an amount of 200 at a Value of 15 gives 200 * 15
			// / 100 = 30.
			return taxableAmount * _value/100; 
		}

		public override string ToString()
		{
			// For the parameterless constructor this gives "Tax 1 - 0%:".
			return string.Format("{0} - {1}%:", this.TaxName, this.Value);
		}
	}

	[Serializable]
	public class Tax2 : Tax
	{
		ALBEZO.Common.TaxType _taxType;
		Tax _tax1;

		public Tax2( string taxName, decimal value, Tax tax1, ALBEZO.Common.TaxType type) : base(taxName, value)
		{
			this._taxType = type;
			this.Tax1 = tax1;
		}

		public Tax2() : base("Tax 2", 0)
		{
			this._taxType = ALBEZO.Common.TaxType.NotCumulative;
			this.Tax1 = new Tax();
		}

		/// <summary>
		/// XmlSerializer skips Tax1, so after deserialization Tax1 is the Tax with a 0 rate that
		/// the parameterless constructor set, unless it is assigned again.
		/// </summary>
		[XmlIgnore()]
		public Tax Tax1
		{
			get { return _tax1;}
			set { _tax1 = value;}
		}

		public ALBEZO.Common.TaxType TaxType
		{
			get { return _taxType; }
			set { _taxType = value;}
		}

		public override decimal CalculateTax(decimal taxableAmount)
		{
			// The null check runs before the switch, so it applies to the NotCumulative case too.
			if (Tax1 == null)
			{
				throw new ArgumentException("Tax1 not setted");
			}

			switch (_taxType)
			{
				case ALBEZO.Common.TaxType.NotCumulative :
					return (taxableAmount * Value/100);
				case ALBEZO.Common.TaxType.Cumulative :
					// The rate is applied to the amount after Tax1's tax. For example, with 100,
					// Tax1 at 10% and Value at 5: (100 + 10) * 5 / 100 = 5.5.
					return (taxableAmount + Tax1.CalculateTax(taxableAmount)) * Value/100;
				default:
					// Any TaxType value other than the two handled here throws.
					throw new NotImplementedException();
			}	
		}

	}
}
