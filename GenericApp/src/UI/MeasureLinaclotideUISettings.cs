/*
 * Provides the app's visual settings through IUISettings by turning a few hex color constants and
 * one font name into Xamarin.Forms colors, styles, views and plain values whenever a property is
 * read. The class keeps no state, so each getter builds a fresh object per call. Text for the
 * disclaimer and the login error is fetched from TRANSLATION, and the login error additionally
 * depends on Factory.TimeLine being a TimeLineMeasureLinaclotide. Its members match
 * MeasureDortebexUISettings except that InfoView returns a DisclaimerView.
 */
using Xamarin.Forms;
using App.UI;
using SurveyEngine.Database.Model;

namespace GenericApp.UI
{
    /// <summary>
    /// All UI decisions are made here.
    /// </summary>
    public class MeasureLinaclotideUISettings : IUISettings
    {

        /// <summary>
        /// Kept as hex strings; each use parses them with Color.FromHex, so editing one here
        /// changes every color or style that refers to it.
        /// </summary>
        public const string ColorWhite = "#eeebea";
        public const string ColorRed = "#ca5b4c";
        public const string ColorBlue = "#29514f";
		public const string ColorLightGray = "#d5d2d1";
        public const string FontFamily = "Open Sans";

        #region IUISettings implementation

        /// <summary>
        /// Read through a property rather than a constant, yet it drives the header color and the
        /// text color of labels, the date picker, entries and the drop-down.
        /// </summary>
        public string ColorGreen { get { return "#77ad83"; } }

        /// <summary>
        /// Same database file name as MeasureDortebexUISettings returns.
        /// </summary>
        public string DatabaseName { get { return "_db_MeasureENQ.sqlite"; } }

        // choose the header color
        public Color HeaderColor { 
            get { 
                return Color.FromHex (ColorGreen);
            } 
        }


        public string HeaderImageFileName { 
            get { 
                return "measure_header.png"; 
            }
        }

        // Disclaimer bristol chart text
        public string BristolChartDisplayText { 
            get { 
                // Fetched from the Disclaimer translations with id 8 on each access, never cached
                // here.
                return TRANSLATION.GetText (8, TRANSLATION.TranslationType.Disclaimer); 
            } 
        }

        // error text displayed if someone is trying to complete a diary that  is not due
        public string LogInError { 
            get { 
                // If Factory.TimeLine is any other type the `as` cast gives null and the property
                // access throws a NullReferenceException. One is added to the period before it is
                // formatted into the text with id 10, so a period of 0 is shown as 1.
                return string.Format (TRANSLATION.GetText (10, TRANSLATION.TranslationType.Disclaimer),  
                    (Factory.TimeLine as Timing.TimeLineMeasureLinaclotide).CurrentStudyPeriod + 1); 
            } 
        }

        /// <summary>
        /// Hard-coded hex, independent of the color constants.
        /// </summary>
        public Color DisabledTextBackgroundColor {
            get {
                return Color.FromHex ("#B6BFC2");
            }
        }

        public Color EnabledTextBackgroundColor {
            get {
                return Color.FromHex (ColorWhite);
            }
        }

        /// <summary>
        /// New view objects are created on every read, so callers must keep the instance they
        /// received if they need it again.
        /// </summary>
        public ContentView StartView { get { return new Views.LoginView (); } }
        public ContentView MainView { get { return new Views.MainViewMeasure (); } }
        public ContentView InfoView { get { return new Views.DisclaimerView (); } }

        /// <summary>
        /// Uses the green, size 20 and font of LabelStyleNormal without centering.
        /// </summary>
        public Style DatePickerStyleNormal { 
            get {
                var result = new Style (typeof(DatePicker));
                result.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
                result.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 20 });
                result.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                return result;
            }
        }

        /// <summary>
        /// Centered text at size 20; LabelStyleMedium repeats it at size 15 and SliderLabelStyle
        /// drops the centering.
        /// </summary>
        public Style LabelStyleNormal { 
            get {
                var result = new Style (typeof(Label));
                result.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
                result.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 20 });
                result.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                result.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
                return result;
            }
        }

        public Style LabelStyleMedium { 
            get {
                var result = new Style (typeof(Label));
                result.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
                result.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 15 });
                result.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                result.Setters.Add (new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center });
                return result;
            }
        }

        public Style SliderLabelStyle { 
            get {
                var result = new Style (typeof(Label));
                result.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
                result.Setters.Add (new Setter { Property = Label.FontSizeProperty, Value = 20 });
                result.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                return result;
            }
        }

        public Style HeaderLabelStyle { 
            get {
                var result = new Style (typeof(Label));
                result.Setters.Add (new Setter { Property = Label.TextColorProperty, Value = Color.White });
                // Size comes from the platform's Large named size at build time, not from a fixed
                // number.
                result.Setters.Add (new Setter { Property = Label.FontSizeProperty, 
                    Value = Device.GetNamedSize (NamedSize.Large, typeof(Label)) });
                result.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = FontFamily });
                return result;
            }
        }

        public Style EndLabelStyle { 
            get {
                var result = new Style (typeof(Label));
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Label.TextColorProperty, Value = Color.FromHex (ColorGreen) });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Label.FontSizeProperty, Value = 30 });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Label.FontFamilyProperty, Value = FontFamily });
                return result;
            }
        }

        /// <summary>
        /// Green text on the ColorWhite background also returned by EnabledTextBackgroundColor.
        /// </summary>
        public Style EntryStyle { 
            get {
                var result = new Style (typeof(Entry));
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Entry.TextColorProperty, Value = Color.FromHex (ColorGreen) });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Entry.BackgroundColorProperty, Value = Color.FromHex (ColorWhite) });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Entry.FontFamilyProperty, Value = FontFamily });
                return result;

            }
        }

        /// <summary>
        /// Fills the available width, centers vertically, and uses red with near-white text at size
        /// 13.
        /// </summary>
        public Style ButtonStyle { 
            get {
                var result = new Style (typeof(Button));
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.VerticalOptionsProperty, Value = LayoutOptions.Center });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.BackgroundColorProperty, Value = Color.FromHex (ColorRed) });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.TextColorProperty, Value = Color.FromHex (ColorWhite) });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.FontFamilyProperty, Value = FontFamily });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.FontSizeProperty, Value = 13 });

                return result;
            }

        }

        /// <summary>
        /// Only the text color differs from ButtonStyle; background, layout, font and size stay the
        /// same.
        /// </summary>
        public Style ButtonDisabledStyle { 
            get {
                var result = new Style (typeof(Button));
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.VerticalOptionsProperty, Value = LayoutOptions.Center });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.BackgroundColorProperty, Value = Color.FromHex (ColorRed) });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.TextColorProperty, Value = Color.FromHex (ColorLightGray) });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.FontFamilyProperty, Value = FontFamily });
                result.Setters.Add (new Setter { Property = Xamarin.Forms.Button.FontSizeProperty, Value = 13 });

				return result;
            }

        }

        public string DropDownBoxFontFamily { 
            get { 
                return FontFamily;
            } 
        }

        /// <summary>
        /// The drop-down is configured by separate values rather than a Style; the size 20 and font
        /// match LabelStyleNormal, while the background is light gray.
        /// </summary>
        public int DropDownBoxFontSize { 
            get { 
                return 20;
            } 
        }

        public Color DropDownBoxBackColor { 
            get { 
                return Color.FromHex (ColorLightGray); 
            } 
        }

        public Color DropDownBoxTextColor { 
            get { 
                return Color.FromHex (ColorGreen); 
            }
        }



        #endregion
    }
}
