/*
 * Supplies one variant's look and startup wiring: colour and font constants, a database file name,
 * the start, main and info views, and Xamarin.Forms styles for labels, entries, date pickers and
 * buttons. Every getter builds its result anew, so each read returns a fresh Color, Style or view
 * that a caller can change without touching another caller's copy. The two user texts are fetched
 * from TRANSLATION on each read. Most styles share the ColorGreen text colour and the FontFamily
 * constant.
 */
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Xamarin.Forms.Xaml;
using SurveyEngine.Database.Model;
using App.UI;
using GenericApp.Views; 

namespace GenericApp.UI
{
	public class MeasureUISettings: IUISettings
	{   
        /// <summary>
        /// Hex strings passed to Color.FromHex wherever a Color is needed; these are const fields,
        /// while ColorGreen below is a property.
        /// </summary>
        public const string ColorWhite = "#eeebea";
        public const string ColorRed = "#ca5b4c";
        public const string ColorBlue = "#29514f";
        public const string ColorLightGray = "#d5d2d1";
        public const string FontFamily = "Open Sans";

        /// <summary>
        /// Returned as a hex string rather than a Color, so HeaderColor, the styles and the
        /// drop-down colour each convert it with Color.FromHex.
        /// </summary>
        public string ColorGreen
        {
            get { return "#77ad83"; }
        }
            
        /// <summary>
        /// Database file name for this variant; it differs from the name PersuadeUISettings
        /// returns.
        /// </summary>
        public string DatabaseName
        {
            get { return "_db_MeasureENQ.sqlite"; }
        }

        public Color HeaderColor
        {
            get{ return Color.FromHex(ColorGreen); }
        }

        public string HeaderImageFileName
        {
            get { return "measure_header.png";}
        }

        /// <summary>
        /// Fetched from TRANSLATION on every read rather than stored, so a later read returns
        /// whatever text the lookup yields at that time; LogInError below works the same way.
        /// </summary>
        public string BristolChartDisplayText
        {
            get { return SurveyEngine.Database.Model.TRANSLATION.GetText(8); }
        }

        public string LogInError
        {
            get { return SurveyEngine.Database.Model.TRANSLATION.GetText(10); }
        }

        /// <summary>
        /// A fixed hex literal, while the enabled background reuses the ColorWhite constant.
        /// </summary>
        public Color DisabledTextBackgroundColor
        {
            get { return Color.FromHex("#B6BFC2"); }
        }

        public Color EnabledTextBackgroundColor
        {
            get { return Color.FromHex(ColorWhite); }
        }

        /// <summary>
        /// Each read constructs a new view; this variant starts at ChooseLanguageView, whereas
        /// PersuadeUISettings starts at LoginView.
        /// </summary>
        public ContentView StartView
        {
            get { return new ChooseLanguageView(); }
        }

        public ContentView MainView
        {
            get { return new MainViewMeasure(); }
        }

        public ContentView InfoView
        {
            get { return new DisclaimerView(); }

        }

        /// <summary>
        /// Same text colour, size 20 and font family as LabelStyleNormal, but with no alignment
        /// setter.
        /// </summary>
        public Xamarin.Forms.Style DatePickerStyleNormal
        {
            get
            {
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(DatePicker));
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex(ColorGreen) });             
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20 });
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });    
                return style;
            }
        }

        /// <summary>
        /// Size 20 and centred horizontally; LabelStyleMedium repeats these setters with size 15.
        /// </summary>
        public Xamarin.Forms.Style LabelStyleNormal
        {
            get
            {
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Label));            
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex(ColorGreen) });               
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20 });
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                style.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
                return style;
            }
        }

        public Xamarin.Forms.Style LabelStyleMedium
        {
            get
            {
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Label));                
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex(ColorGreen) });               
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 15 });
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                style.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
                return style;
            }
        }

        /// <summary>
        /// Like LabelStyleNormal but without the centring setter, so labels using it keep their own
        /// alignment.
        /// </summary>
        public Xamarin.Forms.Style SliderLabelStyle
        {
            get
            {
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex(ColorGreen) });
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 20 });
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                
                return style;
            }
        }

		public Xamarin.Forms.Style HeaderLabelStyle
		{
			get
			{
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
                // The size comes from the platform's Large named size for Label rather than a
                // fixed number, so it can differ between devices; the text is white rather than
                // ColorGreen.
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(NamedSize.Large, typeof(Label)) });
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                return style;
			}
		}

		public Xamarin.Forms.Style EndLabelStyle
		{
			get
			{
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Label));
                style.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex(ColorGreen) });
                // The largest fixed size in this class: 30, against 20 for normal labels and 15
                // for medium ones.
                style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 30 });
                style.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                return style;
            }
		}

		public Xamarin.Forms.Style EntryStyle
		{
			get
			{
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Entry));               
                style.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.FromHex(ColorGreen) });
                // The background is ColorWhite, the same colour EnabledTextBackgroundColor
                // returns.
                style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex(ColorWhite) });                        
                style.Setters.Add(new Setter { Property = Entry.FontFamilyProperty, Value = FontFamily});
                return style;
			}
		}

        public Xamarin.Forms.Style ButtonStyle
        {
            get
            {
                // Buttons stretch horizontally and centre vertically, with ColorRed behind
                // ColorWhite text at size 13.
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Button));
                style.Setters.Add(new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
                style.Setters.Add(new Setter { Property = Button.VerticalOptionsProperty, Value = LayoutOptions.Center });
                style.Setters.Add(new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex(ColorRed) });
                style.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.FromHex(ColorWhite) });
                style.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = FontFamily });
                style.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 13 });
                return style;
            }
        }

        /// <summary>
        /// Identical to ButtonStyle except the text colour, ColorLightGray instead of ColorWhite,
        /// so a disabled button keeps its background and only its text changes.
        /// </summary>
        public Xamarin.Forms.Style ButtonDisabledStyle
        {
            get
            {
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Button));
                style.Setters.Add(new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
                style.Setters.Add(new Setter { Property = Button.VerticalOptionsProperty, Value = LayoutOptions.Center });
                style.Setters.Add(new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex(ColorRed) });
                style.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.FromHex(ColorLightGray) });
                style.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = FontFamily });
                style.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 13 });
                
                return style;
            }
        }


        /// <summary>
        /// The drop-down settings are plain values rather than a Style: the shared font family,
        /// size 20 like normal labels, and ColorGreen text on ColorLightGray.
        /// </summary>
        public string DropDownBoxFontFamily
        {
           get { return FontFamily;}
        }

        public int DropDownBoxFontSize
        {
            get { return 20; }
        }

        public Color DropDownBoxBackColor
        {
            get { return Color.FromHex(ColorLightGray); }

        }

        public Color DropDownBoxTextColor
        {
            get { return Color.FromHex(ColorGreen); }
        }

	}
}
