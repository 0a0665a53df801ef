/*
 * Supplies the app's look and startup wiring through App.UI.IUISettings: a database file name,
 * colors, fonts, user-facing Dutch text, the views for the start, main and info screens, and
 * Xamarin.Forms Style objects for labels, entries, date pickers and buttons. Each Style, view and
 * Color getter builds a new object on every access, so callers never share an instance through
 * these properties. Colors are kept as hex strings and parsed with Color.FromHex where they are
 * used.
 */
using Xamarin.Forms;


namespace GenericApp.UI
{
	public class GeneralUISettings : App.UI.IUISettings
	{
		/// <summary>
		/// Being const, these values are embedded at compile time in code that uses them, unlike
		/// ColorGreen, which is read through its getter each time.
		/// </summary>
		public const string ColorYellow = "#cac91d";
		public const string ColorLightGray = "#d5d2d1";
		public const string FontFamily = "Open Sans";

		public string ColorGreen { get { return "#009ba6"; } }




		public string DatabaseName { get { return "_db_localENQ.sqlite"; } }
		public Color HeaderColor { get { return Color.FromHex(ColorGreen); } }
		public string HeaderImageFileName 
		{
			get 
			{
				// Starts empty so that on a platform other than Android or iOS, where
				// Device.OnPlatform runs neither action, the property returns string.Empty.
				string headerImageFileName = string.Empty;
				Device.OnPlatform (
					Android: () => {
						headerImageFileName = "android_header.png";
					},
					iOS: () => { 
						headerImageFileName = "android_header.png";
					}
				);
				return headerImageFileName;
			} 
		}
		public string BristolChartDisplayText 
		{
			get
			{
				return "Selecteer aub uw laatste ontlasting";
			}
		}
		public string LogInError 
		{
			get {
				return "De startdatum van de pre-onderzoeksperiode is nog onbekend.";	
			}
		}


		/// <summary>
		/// Each read constructs a new view, so reading the property twice yields two separate view
		/// instances.
		/// </summary>
		public ContentView StartView{ get { return new Views.LoginView(); } }
		/// <summary>
		/// Virtual so a subclass can supply a different main view while inheriting all other
		/// settings.
		/// </summary>
		public virtual ContentView MainView{ get { return new GenericApp.Views.MainViewTender(); } }
		public ContentView InfoView { get { return new Views.CustomWebView(); } }


		/// <summary>
		/// The disabled background is given inline, while the enabled one reuses ColorLightGray,
		/// the same color EntryStyle uses for its background.
		/// </summary>
		public Color DisabledTextBackgroundColor {get { return Color.FromHex("#B6BFC2"); } }
		public Color EnabledTextBackgroundColor {get { return Color.FromHex(ColorLightGray); } }



 
		#region Styles and Defaults
		public Style DatePickerStyleNormal 
		{
			get 
			{
				// A new Style targeting DatePicker is made on every read, so changes to the
				// returned object do not carry over to the next read.
				var _style = new Style (typeof(DatePicker));
				_style.Setters.Add (new Setter { Property = DatePicker.TextColorProperty, Value = Color.FromHex (ColorGreen) });
				return _style;
			}
		}
		public Style LabelStyleNormal 
		{
			get 
			{
				var _style = new Style (typeof(Label));
				_style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
				_style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 20 });
				_style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
				// Centering is what sets this style apart from SliderLabelStyle, which has the
				// same color, size 20 and font but keeps the default alignment; LabelStyleMedium
				// and SliderLabelStyleMedium differ the same way at size 15.
				_style.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
				return _style;
			}
		}
		public Style LabelStyleMedium 
		{
			get 
			{
				var _style = new Style (typeof(Label));
				_style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
				_style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 15 });
				_style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
				_style.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
				return _style;
			}
		}
		public Style SliderLabelStyle 
		{
			get 
			{
				var _style = new Style (typeof(Label));
				_style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
				_style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 20 });
				_style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
				return _style;
			}
		}
		public Style SliderLabelStyleMedium 
		{
			get 
			{
				var _style = new Style (typeof(Label));
				_style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
				_style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 15 });
				_style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
				return _style;
			}
		}
		public Style HeaderLabelStyle 
		{
			get 
			{
				var _style = new Style (typeof(Label));
				_style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.White });
				// Unlike the fixed sizes used in the other styles, this size is taken from the
				// platform's Large named size when the getter runs, so it can differ per device.
				_style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize (NamedSize.Large, typeof(Label)) });				
				_style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
				return _style;
			}
		}
		public Style EndLabelStyle 
		{
			get 
			{
				var _style = new Style (typeof(Label));
				_style.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
				_style.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 30 });
				_style.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
				return _style;
			}
		}
		public Style EntryStyle 
		{
			get 
			{
				var _style = new Style (typeof(Entry));
				_style.Setters.Add (new Setter { Property = Entry.TextColorProperty, Value = Color.FromHex (ColorGreen) });
				_style.Setters.Add (new Setter { Property = Entry.BackgroundColorProperty, Value = Color.FromHex (ColorLightGray) });
				_style.Setters.Add (new Setter { Property = Entry.FontFamilyProperty, Value = FontFamily });
				return _style;
			}
		}
		public Style ButtonStyle 
		{
			get 
			{
				var _style = new Style (typeof(Button));
				_style.Setters.Add (new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
				_style.Setters.Add (new Setter { Property = Button.VerticalOptionsProperty, Value = LayoutOptions.Center });
				_style.Setters.Add (new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex (ColorYellow) });
				// Gray text here and white text in ButtonDisabledStyle are the only difference
				// between the two button styles; both keep the ColorYellow background,
				// FillAndExpand width and size 14.
				_style.Setters.Add (new Setter { Property = Button.TextColorProperty, Value = Color.Gray });
				_style.Setters.Add (new Setter { Property = Button.FontFamilyProperty, Value =  FontFamily });
				_style.Setters.Add (new Setter { Property = Button.FontSizeProperty, Value = 14 });
				return _style;
			}
		}
		public Style ButtonDisabledStyle 
		{
			get 
			{
				var _style = new Style (typeof(Button));
				_style.Setters.Add (new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
				_style.Setters.Add (new Setter { Property = Button.VerticalOptionsProperty, Value = LayoutOptions.Center });
				_style.Setters.Add (new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex (ColorYellow) });
				_style.Setters.Add (new Setter { Property = Button.TextColorProperty, Value = Color.White });
				_style.Setters.Add (new Setter { Property = Button.FontFamilyProperty, Value =  FontFamily });
				_style.Setters.Add (new Setter { Property = Button.FontSizeProperty, Value = 14 });
				return _style;
			}
		}
		/// <summary>
		/// The drop-down box settings are plain values rather than a Style; they reuse the same
		/// font family and ColorGreen text as the labels, and size 20 matches LabelStyleNormal.
		/// </summary>
		public string DropDownBoxFontFamily {get { return FontFamily; } }
		public int DropDownBoxFontSize {get { return 20; } }
		public Color DropDownBoxBackColor {get { return Color.FromHex (ColorLightGray); } }
		public Color DropDownBoxTextColor {get { return Color.FromHex (ColorGreen); } }
		#endregion
	}
}
