using Android.Graphics;
using Android.Graphics.Drawables;

namespace Zenriria.AL.Views
{
	/// <summary>
	/// A picture (a contact's photo) drawn in a circle.
	/// </summary>
	public class CircleDrawable : Drawable
	{
		public CircleDrawable(Bitmap bitmap) : base(0)
		{
			Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; private set; }

		public override string ToString()
		{
			return "circle " + (Bitmap == null ? "" : Bitmap.Resource ?? "bitmap");
		}
	}
}
