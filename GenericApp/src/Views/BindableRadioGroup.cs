/*
 * A vertical list of radio buttons, one per item of ItemsSource. SelectedIndex is the checked
 * button (-1: none) and binds two-way; CheckedChanged reports every change of it. It starts at 0,
 * as a view model's int does, so that binding it writes no value back to the view model.
 */
using System;
using System.Collections;
using Xamarin.Forms;

namespace GenericApp.Views
{
    public class BindableRadioGroup : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(BindableRadioGroup), null,
            propertyChanged: (bindable, oldValue, newValue) => ((BindableRadioGroup)bindable).CreateButtons());

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex), typeof(int), typeof(BindableRadioGroup), 0, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((BindableRadioGroup)bindable).OnSelectedIndexChanged((int)newValue));

        private readonly string _groupName = Guid.NewGuid().ToString();

        public event EventHandler<int> CheckedChanged;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        private void CreateButtons()
        {
            Children.Clear();
            if (ItemsSource == null)
            {
                return;
            }

            var index = 0;
            foreach (var item in ItemsSource)
            {
                var buttonIndex = index++;
                var button = new RadioButton { Content = item?.ToString(), GroupName = _groupName, IsChecked = buttonIndex == SelectedIndex };
                button.CheckedChanged += (sender, e) =>
                {
                    if (e.Value)
                    {
                        SelectedIndex = buttonIndex;
                    }
                };
                Children.Add(button);
            }
        }

        private void OnSelectedIndexChanged(int selectedIndex)
        {
            for (var i = 0; i < Children.Count; i++)
            {
                ((RadioButton)Children[i]).IsChecked = i == selectedIndex;
            }

            CheckedChanged?.Invoke(this, selectedIndex);
        }
    }
}
