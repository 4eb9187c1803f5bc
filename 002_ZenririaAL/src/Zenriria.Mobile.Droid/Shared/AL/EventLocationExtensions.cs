/*
 * Maps a location's Percentage to one of four blue shades that deepen as it rises.
 */
using Android.Graphics;
using Zenriria.Model;

namespace Zenriria.AL
{
    public static class EventLocationExtensions
    {
        public static Color GetColor(this EventLocation location)
        {
            // Bands end at 25, 50 and 75 inclusive; for example 60 yields the third shade.
            if (location.Percentage <= 25)
                return new Color(176, 206, 219, 255);
            else if(location.Percentage <= 50)
                return new Color(134, 194, 219, 255);
            else if(location.Percentage <= 75)
                return new Color(93, 182, 220, 255);
            else
                return new Color(51, 170, 221, 255);
        }
    }
}
