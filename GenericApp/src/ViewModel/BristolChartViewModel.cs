/*
 * Backs a stool-chart selection screen: seven numbered images (1 to 7) are shown, and choosing one
 * reveals the matching scale label from the bound Question and records that value as the answer.
 * The constructor builds the images, clears their highlighting and installs a gray placeholder
 * with index 0, which means nothing is chosen yet. The view sets SelectedImage and then calls
 * SelectedImageIndexChanged, which switches the screen from prompt text to the chosen image,
 * enables saving and refreshes the label. The answer is written only when SelectedImageFormatted
 * is read, through GetText, so Question must be set before any real selection.
 */
namespace GenericApp.ViewModel
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using SurveyEngine;
    using SurveyEngine.Models;
    using SurveyEngine.Models.Questions;

    using Xamarin.Forms;

    public class BristolChartViewModel : ViewModelBase
    {
        private ObservableCollection<ImageViewModel> _images;
        private ImageViewModel _selectedImage;
        private bool _isTextVisible;
        private bool _isImageVisible;
        private bool _isSaveEnabled;
        private int _selectedTextFontSize;
        private RelayCommand _goToMainScreenCommand;
        private readonly Color initialColor = Color.White;

        public BristolChartViewModel()
        {
            // Each image's last argument is its index, and that index must equal the value of one
            // of the Question's scales for GetText to find a label.
            Images = new ObservableCollection<ImageViewModel>
                         {
                             new ImageViewModel(this, ImageSource.FromFile("Bristol_Type1.png"), false, this.initialColor, 1),
                             new ImageViewModel(this, ImageSource.FromFile("Bristol_Type2.png"), false, this.initialColor, 2),
                             new ImageViewModel(this, ImageSource.FromFile("Bristol_Type3.png"), false, this.initialColor, 3),
                             new ImageViewModel(this, ImageSource.FromFile("Bristol_Type4.png"), false, this.initialColor, 4),
                             new ImageViewModel(this, ImageSource.FromFile("Bristol_Type5.png"), false, this.initialColor, 5),
                             new ImageViewModel(this, ImageSource.FromFile("Bristol_Type6.png"), false, this.initialColor, 6),
                             new ImageViewModel(this, ImageSource.FromFile("Bristol_Type7.png"), false, this.initialColor, 7), 
                         };

            // Runs after Images is assigned because it walks the backing list and would fail on a
            // null list.
            this.ResetOutlineColorAndShadows();
            // Index 0 has no image and matches no scale; SelectedImageFormatted returns an empty
            // string for it instead of looking it up.
            this.SelectedImage = new ImageViewModel(this, null, false, Color.Gray, 0);
            this.IsTextVisible = true;
            this.IsImageVisible = false;
            this.IsSaveEnabled = false;
            // Phones get 13-point text and every other idiom gets 18.
            this.SelectedTextFontSize = Device.Idiom == TargetIdiom.Phone ? 13 : 18;
        }

        public Style LabelStyle
        {
            get
            {
                return Factory.UiSettings.LabelStyleNormal;
            }
        }

        public string DisplayText
        {
            get
            {
                return Factory.UiSettings.BristolChartDisplayText;
            }
        }

        public ObservableCollection<ImageViewModel> Images
        {
            get
            {
                return this._images;
            }

            set
            {
                this.Set(() => this.Images, ref this._images, value);
            }
        }

        public string BorderColor
        {
            get
            {
                return Factory.UiSettings.ColorGreen;
            }
        }

        public ImageViewModel SelectedImage
        {
            get
            {
                return this._selectedImage;
            }

            set
            {
                // Set returns true only when the value actually changed, so reselecting the same
                // image does not refresh the formatted label.
                if (this.Set(() => this.SelectedImage, ref this._selectedImage, value))
                {
                    this.RaisePropertyChanged(() => this.SelectedImageFormatted);
                }
            }
        }

        public string InitialText
        {
            get
            {
                // Read from the translation store on every access, not cached.
                return SurveyEngine.Database.Model.TRANSLATION.GetText(8, SurveyEngine.Database.Model.TRANSLATION.TranslationType.HarvestSurvey);
            }
        }

        public Question Question { get; set; }

        public void ResetOutlineColorAndShadows()
        {
            // Restores every image to no shadow and the initial white outline, leaving no image
            // highlighted.
            foreach (var item in this._images)
            {
                item.HasShadow = false;
                item.OutlineColor = this.initialColor;
            }
        }

        public void SelectedImageIndexChanged()
        {
            // Unlike the Set-based properties, these setters notify bindings even when the value
            // is unchanged.
            this.IsTextVisible = false;
            this.IsImageVisible = true;
            this.IsSaveEnabled = true;
            this.RaisePropertyChanged(() => this.SelectedImageFormatted);
        }

        public string SelectedImageFormatted
        {
            get
            {
                // Reading this has a side effect: for index 3, GetText finds the scale with value
                // 3, sets Question.Answer to "3" and returns that scale's label.
                return !this.SelectedImage.ImageIndex.Equals(0) ? this.GetText(this.SelectedImage.ImageIndex) : string.Empty;
            }
        }

        public bool IsTextVisible
        {
            get
            {
                return _isTextVisible;
            }

            set
            {
                this._isTextVisible = value;
                this.RaisePropertyChanged(() => this.IsTextVisible);
            }
        }

        public bool IsImageVisible
        {
            get
            {
                return _isImageVisible;
            }

            set
            {
                this._isImageVisible = value;
                this.RaisePropertyChanged(() => this.IsImageVisible);
            }
        }

        public bool IsSaveEnabled
        {
            get
            {
                return _isSaveEnabled;
            }

            set
            {
                this._isSaveEnabled = value;
                this.RaisePropertyChanged(() => this.IsSaveEnabled);
            }
        }

        public int SelectedTextFontSize
        {
            get
            {
                return _selectedTextFontSize;
            }

            set
            {
                this._selectedTextFontSize = value;
                this.RaisePropertyChanged(() => this.SelectedTextFontSize);
            }
        }

        public RelayCommand GoToMainScreenCommand
        {
            get
            {
                // The log entry is written on every read of the property, including each binding
                // read, not only when the command runs.
                CustomLogging.Log(AppSettings.GetInstance().SubjectId, "MessagingCenter GoToMainScreenCommand called in BristolChartViewModel");
                // Built on first access and reused afterwards; executing it sends "ShowMainView"
                // with this view model as the sender.
                return this._goToMainScreenCommand ?? (this._goToMainScreenCommand = new RelayCommand(
                                () => MessagingCenter.Send(this, "ShowMainView")));
            }
        }

        private string GetText(int imageIndex)
        {
            // First throws if no scale has this value, and the lookup fails if Question is null.
            var scale = Question.Scales.First(q => q.value.Equals(imageIndex));
            Question.Answer = scale.value.ToString();
            return scale.Label;
        }
    }
}
