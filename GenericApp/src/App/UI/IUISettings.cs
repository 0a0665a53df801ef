/*
 * Declares the look each app supplies to the shared screens: colors, fonts and styles for labels,
 * entries, buttons and pickers, a few display strings, and the start, info and main views.
 */
namespace App.UI
{
	using Xamarin.Forms;

	public interface IUISettings
	{
		string DatabaseName { get; }

		Color HeaderColor { get; }

		Style DatePickerStyleNormal { get; }
		Style LabelStyleNormal { get; }

		Style LabelStyleMedium { get; }

		Style EntryStyle { get; }

		Style ButtonStyle { get; }

		Style ButtonDisabledStyle { get; }

		Style EndLabelStyle { get; }

		Style HeaderLabelStyle { get; }

		Style SliderLabelStyle { get; }

		string DropDownBoxFontFamily { get; }

		int DropDownBoxFontSize { get; }

		Color DropDownBoxBackColor { get; }

		Color DropDownBoxTextColor { get; }

		Color DisabledTextBackgroundColor { get; }

		Color EnabledTextBackgroundColor { get; }

		/// <summary>
		/// Unlike the other color members, this green is exposed as a string rather than a Color.
		/// </summary>
		string ColorGreen { get; }

		string HeaderImageFileName { get; }

		string BristolChartDisplayText { get; }

		string LogInError { get; }

		ContentView StartView { get; }

		ContentView InfoView { get; }

		ContentView MainView { get; }
	}
}
