/*
 * Supplies a second variant's look and startup wiring through IUISettings, like MeasureUISettings,
 * but with its own colours, database file name, start view and button styling. Each getter builds
 * a fresh Color, Style or view on every read. Two user texts are fixed literals instead of
 * TRANSLATION lookups. The header image file is chosen at run time from the platform and the
 * device idiom.
 */
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Xamarin.Forms.Xaml;
using SurveyEngine.Database.Model;
using App.UI;
using GenericApp.Views; 


namespace GenericApp.UI
{
    public class PersuadeUISettings : IUISettings
    {
        /// <summary>
        /// These are the only colour constants here: ColorYellow backs both button styles, and
        /// ColorLightGray backs the entry, enabled-text and drop-down backgrounds.
        /// </summary>
        public const string ColorYellow = "#cac91d";
        public const string ColorLightGray = "#d5d2d1";
        public const string FontFamily = "Open Sans";

        /// <summary>
        /// Shares its name with MeasureUISettings.ColorGreen but returns a different hex value; it
        /// colours the header and the text of labels, entries, the date picker and drop-downs.
        /// </summary>
        public string ColorGreen
        {
            get { return "#009ba6"; }
        }

        /// <summary>
        /// Database file name for this variant; it differs from the name MeasureUISettings returns.
        /// </summary>
        public string DatabaseName
        {
            get { return "_db_PersuadeENQ.sqlite"; }
        }

        public Color HeaderColor
        {
            get { return Color.FromHex(ColorGreen); }
        }

        public string HeaderImageFileName
        {
            get
            {
                // Starts empty and is replaced only inside the platform callbacks. Because the
                // WinPhone and default actions are null, any platform other than iOS and Android
                // gets an empty file name.
                string headerImageFileName = string.Empty;

                // iOS always gets the normal header image. On Android only the Phone idiom gets
                // it; any other idiom, such as a tablet, gets the large file.
                Device.OnPlatform(() =>
                {
                    // iOS
                    headerImageFileName = "persuade_header_persuade.png";

                }, () =>
                {
                    // Android
                    headerImageFileName = Device.Idiom == TargetIdiom.Phone ? "persuade_header_persuade.png" : "persuade_header_persuade_large.png";

                }, null, null);

                return headerImageFileName;

            }
        }

        /// <summary>
        /// A fixed literal rather than a TRANSLATION lookup, so unlike MeasureUISettings this text
        /// is the same whatever language is active; LogInError below is handled the same way.
        /// </summary>
        public string BristolChartDisplayText
        {
            get { return "Selecteer aub uw laatste ontlasting"; }
        }

        public string LogInError
        {
            get { return "De startdatum van de pre-onderzoeksperiode is nog onbekend."; }
        }

        /// <summary>
        /// Starts at LoginView, whereas MeasureUISettings starts at ChooseLanguageView; a new view
        /// is built on each read.
        /// </summary>
        public ContentView StartView
        {
            get { return new LoginView(); }
        }

        /// <summary>
        /// The same view type FortitudeUISettings returns for MainView.
        /// </summary>
        public ContentView MainView
        {
            get { return new MainViewPersuade(); }
        }

        public ContentView InfoView
        {
            get { return new DisclaimerView(); }

        }

        /// <summary>
        /// The same setters as MeasureUISettings' date-picker style; only the value ColorGreen
        /// resolves to differs.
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
        /// The same fixed hex as in MeasureUISettings, while the enabled background below uses
        /// ColorLightGray instead of ColorWhite.
        /// </summary>
        public Color DisabledTextBackgroundColor
        {
            get { return Color.FromHex("#B6BFC2"); }
        }

        public Color EnabledTextBackgroundColor
        {
            get { return Color.FromHex(ColorLightGray); }
        }

        /// <summary>
        /// Size 20 and centred; LabelStyleMedium repeats these setters with size 15.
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
        /// Like LabelStyleNormal but without the centring setter.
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
                // The size follows the platform's Large named size for Label, so it can differ
                // between devices; white text rather than ColorGreen.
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
                // Size 30, the largest fixed label size here.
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
                // The background is ColorLightGray, matching EnabledTextBackgroundColor, where
                // MeasureUISettings uses ColorWhite.
                style.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex(ColorLightGray) });                        
                style.Setters.Add(new Setter { Property = Entry.FontFamilyProperty, Value = FontFamily});
                return style;
			}
		}

        /// <summary>
        /// Differs from MeasureUISettings' button: ColorYellow background, gray text and size 14
        /// instead of 13; the layout options are the same.
        /// </summary>
        public Xamarin.Forms.Style ButtonStyle
        {
            get
            {
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Button));
                style.Setters.Add(new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
                style.Setters.Add(new Setter { Property = Button.VerticalOptionsProperty, Value = LayoutOptions.Center });
                style.Setters.Add(new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex(ColorYellow) });
                style.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.Gray });
                style.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = FontFamily });
                style.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 14 });
                return style;
            }
        }

        /// <summary>
        /// Differs from ButtonStyle only in text colour, white instead of gray, so enabled and
        /// disabled buttons share the yellow background.
        /// </summary>
        public Xamarin.Forms.Style ButtonDisabledStyle
        {
            get
            {
                Xamarin.Forms.Style style = new Xamarin.Forms.Style(typeof(Button));
                style.Setters.Add(new Setter { Property = Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
                style.Setters.Add(new Setter { Property = Button.VerticalOptionsProperty, Value = LayoutOptions.Center });
                style.Setters.Add(new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex(ColorYellow) });
                style.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.White });
                style.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = FontFamily });
                style.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = 14 });
                return style;
            }
        }


        /// <summary>
        /// Plain values rather than a Style: the shared font family, size 20, and ColorGreen text
        /// on ColorLightGray.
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
