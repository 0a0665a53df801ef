// What Android generates as Resource.designer.cs from Resources/: the id of the drawable that the code names.
namespace App.Droid
{
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int measure_icon = 0x7f020000;
		}
	}
}
