using Xamarin.Forms.Xaml;

// Compile every XAML view of this assembly (XamlC) instead of parsing it at run time.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]
