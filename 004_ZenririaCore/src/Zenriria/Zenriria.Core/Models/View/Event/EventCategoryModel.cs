/*
 * Wraps one event category for a category picker, comparing it against the event being edited. The
 * display name and icon come from the category. The colors switch between two fixed pairs
 * depending on whether the category is the event's current one or is highlighted.
 */
using System.Drawing;
using Zenriria.Core.Extensions;
using Shared.Models.Event.Category;
using Shared.Models.Event.Detail;

namespace Zenriria.Core.Models.View.Event
{
    public class EventCategoryModel
    {

        private readonly EventDetail _eventDetail;

        public EventCategoryModel(
            EventDetail eventDetail,
            EventCategory eventCategory)
        {
            _eventDetail = eventDetail;
            EventCategory = eventCategory;
        }

        public EventCategory EventCategory { get; }

        public string Name => EventCategory.Label;

        public string Icon => EventCategory.FontHex;

        /// <summary>
        /// Matches on the category's Name, not on the Label shown to the user.
        /// </summary>
        public bool Selected => _eventDetail.Category == EventCategory.Name;

        /// <summary>
        /// Set from outside, and combined with Selected, so either flag alone is enough to switch
        /// the colors.
        /// </summary>
        public bool Highlighted { get; set; }

        public Color BackgroundColor {
            get {
                // Evaluated on each read, so it reflects Selected and Highlighted as they are now.
                return Selected || Highlighted ?
                    ColorExtensions.ToColor("47d074") :
                    ColorExtensions.ToColor("f7f7f7");
            } 
        }

        public Color TextColor => Selected || Highlighted ?
            ColorExtensions.ToColor("ffffff") :
            ColorExtensions.ToColor("303030");
    }
}
