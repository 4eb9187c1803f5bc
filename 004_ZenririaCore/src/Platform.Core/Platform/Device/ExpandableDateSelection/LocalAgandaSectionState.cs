/*
 * Computes a section's display height, deriving it from screen dimensions for the large state and
 * from a height attribute for the others.
 */
using Zenriria.Core.UI.Style.Attributes;
using Shared.Core.Extensions;

namespace Zenriria.Core.ViewModels.Event.Manage
{
    public static class LocalAgendaSectionStateExtensions
    {
        public static float GetHeight(this LocalAgendaSectionState state, int width, int height, int heightMainScreen)
        {
            if (state == LocalAgendaSectionState.Large)
            {
                // With width 350, height 1000 and heightMainScreen 900: 350/7*5 = 250, so
                // 1000-250-110 = 640.
                return heightMainScreen > 800 ? height - ((width / 7) * 5) - 110 : height - ((width / 7) * 5) - 65;
            }
            
            // Falls back to 0 when no HeightAttribute is found.
            return state.GetAttribute<HeightAttribute>()?.Height ?? 0;
        }
    }
}
