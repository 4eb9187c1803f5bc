/*
 * Exposes two separate date checks that each return a bool for a DateTime.
 */
using System;

namespace Zenriria.Core.ViewModels.Event.Manage.Interface
{
    public interface IDateSelection
    {
        bool IsDateSelected(DateTime dateTime);

        /// <summary>
        /// Nothing in this interface ties this result to IsDateSelected.
        /// </summary>
        bool IsRemoved(DateTime dateTime);
    }
}
