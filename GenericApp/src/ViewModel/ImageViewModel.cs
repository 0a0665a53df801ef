/*
 * Represents one tile in a grid of selectable pictures and reports selection to its
 * BristolChartViewModel. When the tile is clicked, the command asks the chart to reset outlines
 * and shadows, copies this tile's picture and index into the chart's SelectedImage, and then
 * highlights this tile with a green outline and a shadow. Writing an index fires the chart's
 * SelectedImageIndexChanged callback, so the selected picture must already be in place when that
 * happens.
 */
using GalaSoft.MvvmLight;
using Xamarin.Forms;
using GalaSoft.MvvmLight.Command;

namespace GenericApp.ViewModel
{
    public class ImageViewModel : ViewModelBase
    {
        /// <summary>
        /// The chart that owns the shared selection; both the index setter and the click command
        /// call into it.
        /// </summary>
        private readonly BristolChartViewModel _bristolChartViewModel;
        private int _imageIndex;
        private ImageSource _imageSource;
        private bool _hasShadow;
        private Color _outlineColor;
        private RelayCommand _imageClickCommand;

        /// <summary>
        /// Assigns the backing fields directly, so construction raises no PropertyChanged and never
        /// triggers the chart callback.
        /// </summary>
        public ImageViewModel(BristolChartViewModel bristolChartViewModel, ImageSource imageSource, bool hasShadow, Color outlineColor, int imageIndex)
        {
            this._bristolChartViewModel = bristolChartViewModel;
            _imageSource = imageSource;
            _hasShadow = hasShadow;
            _outlineColor = outlineColor;
            _imageIndex = imageIndex;
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            // Other ImageViewModel instances can still reach this private setter, and the click
            // command uses it on the chart's SelectedImage. It raises no PropertyChanged and only
            // notifies the chart.
            private set
            {
                _imageIndex = value;
                _bristolChartViewModel.SelectedImageIndexChanged();
            }
        }

        /// <summary>
        /// The <see cref="ImageSource" /> property's name.
        /// </summary>
        public ImageSource ImageSource
        {
            get
            {
                return _imageSource;
            }

            set
            {
                _imageSource = value;
                RaisePropertyChanged(() => ImageSource);
            }
        }

        /// <summary>
        /// The <see cref="HasShadow" /> property's name.
        /// </summary>
        public bool HasShadow
        {
            get
            {
                return _hasShadow;
            }

            set
            {
                _hasShadow = value;
                RaisePropertyChanged(() => HasShadow);
            }
        }

        /// <summary>
        /// The <see cref="OutlineColor" /> property's name.
        /// </summary>
        public Color OutlineColor
        {
            get
            {
                return _outlineColor;
            }

            set
            {
                _outlineColor = value;
                RaisePropertyChanged(() => OutlineColor);
            }
        }

        /// <summary>
        /// Gets the command that selects this image.
        /// </summary>
        public RelayCommand ImageClickCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same command
                // instance.
                return _imageClickCommand
                    ?? (_imageClickCommand = new RelayCommand(
                        () =>
                        {
                            // this code gets executed when someone clicks on the image
                            // delegate to the bristol chart view model which holds the selected image
                            this._bristolChartViewModel.ResetOutlineColorAndShadows();
                            // The reset runs before this tile is highlighted below, so the green
                            // outline and shadow are the last writes. The source is copied before
                            // the index because the index setter fires SelectedImageIndexChanged.
                            this._bristolChartViewModel.SelectedImage.ImageSource = this.ImageSource;
                            this._bristolChartViewModel.SelectedImage.ImageIndex = this.ImageIndex;
                            this.OutlineColor = Color.FromHex(Factory.UiSettings.ColorGreen);
                            this.HasShadow = true;
                        }));
            }
        }
    }
}
