/*
 * Maps a date's score percentage to a red-to-green colour in quarter steps.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Zenriria.Core;
using Zenriria.Model;

namespace Zenriria.AL
{
    public static class EventDateExtension
    {
        /// <summary>
        /// Bounds are inclusive: 25 gives the first colour, 60 the third, and anything above 75 the
        /// last.
        /// </summary>
        public static Color GetColor(this EventDate date)
        {
            if (date.ScorePercentage <= 25)
            {
                return new Color(192, 0, 0);
            }
            if (date.ScorePercentage <= 50)
            {
                return new Color(216, 148, 0);
            }
            if (date.ScorePercentage <= 75)
            {
                return new Color(165, 206, 0);    
            }
            return new Color(0, 176, 0);
        }
    }
}
