/*
 * Receives an event and an image stream for a crop screen and hands the event back to the caller
 * through CloseCompletionSource. Prepare stores both values. Save completes the source with the
 * stored EventDetail and Cancel marks it canceled, and each then closes the screen.
 * ProfileImageCropViewModel inherits all of this unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MvvmCross.Commands;
using Shared.Models.Event.Detail;
using System.Threading.Tasks;
using Zenriria.Core.UI.Menu;

namespace Zenriria.Core.ViewModels.Event.Actions
{
    /// <summary>
    /// Navigation parameter that pairs the event with the image stream to crop.
    /// </summary>
    public class ImageCropParameter
    {
        public EventDetail EventDetail { get; set; }
        public Stream Stream { get; set; }
    }

    public class ProfileImageCropViewModel : CoverImageCropViewModel
    {
    }
    
    public class CoverImageCropViewModel : BaseViewModel,
        MvvmCross.ViewModels.IMvxViewModel<ImageCropParameter, EventDetail>,
        MvvmCross.ViewModels.IMvxViewModelResult<EventDetail>
    {
        public EventDetail EventDetail { get; protected set;  }
        public Stream ImageStream { get; protected set; }
        
        public void Prepare(ImageCropParameter parameter)
        {
            EventDetail = parameter.EventDetail;
            ImageStream = parameter.Stream;
        }

        public override IList<MenuItem> GetMenuItems()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    // Cancel sits on the left on iOS, and Save, shown with the save icon, sits on
                    // the right.
                    AndroidPosition = AndroidPosition.None,
                    Command = CancelCommand,
                    IOSPosition = IOSPosition.Left,
                    TranslationKey = "Cancel"
                },
                new MenuItem
                {
                    AndroidPosition = AndroidPosition.Default,
                    IOSPosition = IOSPosition.Right,
                    Command = SaveCommand,
                    Icon = MenuItemIcon.Save,
                }
            };
        }

        #region Commands
        public IMvxCommand SaveCommand => new MvxCommand(async () =>
        {
            // When no completion source is set, nothing is reported and the screen just closes. A
            // TaskCompletionSource can be completed only once, so a second Save or Cancel on the
            // same source throws before CloseAsync runs.
            CloseCompletionSource?.SetResult(EventDetail);
            await CloseAsync();
        });
        
        public IMvxCommand CancelCommand => new MvxCommand(async () =>
        {
            CloseCompletionSource?.SetCanceled();
            await CloseAsync();
        });
        #endregion

        /// <summary>
        /// Set by the caller before the screen closes. It is typed as object, and Save stores the
        /// EventDetail in it as the result.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
    }
}
