/*
 * Holds an observable list of sections of one type, finds sections by identifier, and lets a view
 * run a tapped row's own click command. Subclasses fill Sections; InitializeSections is an empty
 * hook for them to override.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Zenriria.Core.Models.Sections;
using MvvmCross.Commands;
using Xamarin.Essentials;

namespace Zenriria.Core.ViewModels
{
    public abstract class BaseSectionsViewModel<T> : BaseViewModel where T : Section
    {
        private ObservableCollection<T> _sections;

        public ObservableCollection<T> Sections
        {
            get { return _sections; }
            // SetProperty raises a change only when the value differs, so the second raise makes a
            // change fire even when the same collection is assigned again.
            set { SetProperty(ref _sections, value); RaisePropertyChanged("Sections"); }
        }

        public virtual void InitializeSections()
        {
        }

        public virtual IMvxCommand<Row> RowSelectedCommand
        {
            get
            {
                // A new command is built on every get; it does nothing with the row except run the
                // row's own command.
                return new MvxCommand<Row>((s) =>
                {
                    try
                    {
                        // The row's command runs only when the row is clickable and the command
                        // accepts the row's data; any exception it throws is reported to App
                        // Center and not rethrown.
                        if (s.Clickable && s.ClickCommand.CanExecute(s.Data))
                        {
                            s.ClickCommand.Execute(s.Data);
                        }
                    }
                    catch (Exception ex)
                    {
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    }
                });
            }
        }

        protected T GetSection(string identifier)
        {
            // Returns the first section with a matching identifier, or null if none; Sections must
            // already be set.
            var baseSection = Sections.FirstOrDefault(it => it.Identifier == identifier);
            return baseSection;
        }

        /// <summary>
        /// Null means no section has that identifier, which keeps it apart from index 0.
        /// </summary>
        protected int? GetSectionIndex(string identifier)
        {
            var baseSection = GetSection(identifier);
            if (baseSection == null)
            {
                return null;
            }
            return Sections.IndexOf(baseSection);
        }
    }
}
