/*
 * Turns response scores into drawable resource ids for list icons. An unmatched score gives 0,
 * meaning no image.
 */
using Zenriria.BL;
using Zenriria.Model;
using Zenriria.BL.Repository;
using Zenriria.Core;

namespace Zenriria.AL
{
	public static class ResponseExtension
	{
		/// <summary>
		/// Location votes have two icons: score 0 shows the no icon and score 1 the yes icon.
		/// </summary>
		public static int ResponseImage(this EventLocationResponse response)
        {
            switch (response.Score)
            {
                case 0:
                    return Resource.Drawable.vote_no;
                case 1:
                    return Resource.Drawable.vote_yes;
            }
            return 0;
        }
		/// <summary>
		/// Date availability maps each of the four Constants.Scores values to its own icon.
		/// </summary>
		public static int ResponseImage(this Response response)
        {
            switch (response.Score)
            {
                case (int) Constants.Scores.Yes:
                    return Resource.Drawable.availability_yes;
                case (int) Constants.Scores.No:
                    return Resource.Drawable.availability_no;
                case (int) Constants.Scores.PreferNot:
                    return Resource.Drawable.availability_prefernot;
                case (int) Constants.Scores.Unknown:
                    return Resource.Drawable.availability_unknown;
            }
            return 0;
        }
	}
}
