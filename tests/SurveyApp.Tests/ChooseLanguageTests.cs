/*
 * Starts the Measure study's app in this process and drives its first view, the language choice,
 * through its view model. Choosing the UK flag enables confirming and swaps the flag images, and
 * confirming stores the language and replaces the choice with the login view.
 */
using GenericApp.ViewModel;
using GenericApp.Views;
using Plugin.Settings;
using SurveyEngine;
using Xamarin.Forms;
using Xunit;

namespace SurveyApp.Tests
{
    /// <summary>
    /// The language choice, Measure's start view.
    /// </summary>
    [Collection(QuestionEngineCollection.Name)]
    public class ChooseLanguageTests
    {
        public ChooseLanguageTests(QuestionEngineFixture service)
        {
        }

        [Fact]
        public void MeasureStartsWithTheLanguageChoiceAndConfirmingAFlagStoresItsLanguageAndShowsTheLoginView()
        {
            using (Study.Start(Project.Measure))
            {
                var background = new BackgroundView();
                var content = background.FindByName<StackLayout>("content");
                // At first start the background's content stack holds the language choice as its
                // only child.
                var choice = Assert.IsType<ChooseLanguageView>(Assert.Single(content.Children));
                var viewModel = (ChooseLanguageViewModel)choice.BindingContext;

                // What the login view's receivers of ShowLoginView see of the setting.
                var languageIdAtShowLoginView = 0;
                // Reads the setting when the message is sent, so this checks that it was stored
                // before the login view was asked for; the default 0 makes an unstored language
                // fail.
                MessagingCenter.Subscribe<ChooseLanguageViewModel>(this, "ShowLoginView", _ => languageIdAtShowLoginView = CrossSettings.Current.GetValueOrDefault("LanguageId", 0));
                background.SubscribeEvents();
                try
                {
                    Assert.False(viewModel.IsConfirmEnabled);
                    viewModel.SetLanguageCodeCommand.Execute("uk");
                    Assert.True(viewModel.IsConfirmEnabled);
                    Assert.Equal("vlaggen_uk_selected.png", ((FileImageSource)viewModel.ImageSourceUk).File);
                    Assert.Equal("vlaggen_nl.png", ((FileImageSource)viewModel.ImageSourceNl).File);

                    viewModel.ConfirmCommand.Execute(null);

                    Assert.Equal(2, languageIdAtShowLoginView);
                    Assert.IsType<LoginView>(Assert.Single(content.Children));
                }
                finally
                {
                    // MessagingCenter subscriptions are process-wide, so both are removed even
                    // when an assertion fails.
                    background.UnSubscribeEvents();
                    MessagingCenter.Unsubscribe<ChooseLanguageViewModel>(this, "ShowLoginView");
                }
            }
        }
    }
}
