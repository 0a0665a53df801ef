/*
 * Inherits everything from GeneralUISettings except MainView, which builds a new MainViewTender on
 * every read.
 */
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;
using Xamarin.Forms.Xaml;
using SurveyEngine.Database.Model;
using App.UI;
using GenericApp.Views;


namespace GenericApp.UI
{
	public class TenderUISettings: GeneralUISettings
	{
        public override ContentView MainView
        {
            get { return new MainViewTender(); }
        }
	}
}
