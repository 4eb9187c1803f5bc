/*
 * Lists each language code from the configuration as a selectable row titled with that culture's
 * native name, and marks the row that matches the stored setting. Tapping a row saves its code
 * through ILocalSettingsBL and shows an alert asking for an application restart. The last callback
 * then rebuilds the rows so the selected mark moves to the new language.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Zenriria.Core.Extensions;
using Zenriria.Core.Models.Message;
using Zenriria.Core.Models.Message.Alert;
using Zenriria.Core.Models.Sections;
using Zenriria.Core.Models.View.General;
using MvvmCross.Commands;
using MvvmCross.IoC;
using Shared.BL.Interfaces;
using Shared.IConfiguration;

namespace Zenriria.Core.ViewModels.Settings
{
    public class SelectLanguageViewModel : BaseSectionsViewModel<Section>
    {
        private ILocalSettingsBL _localSettingsBL;
        public SelectLanguageViewModel(ILocalSettingsBL localSettingsBL)
        {
            _localSettingsBL = localSettingsBL;
        }

        public override void Start()
        {
            base.Start();

            InitializeSections();
        }

        public override string GetTitle()
        {
            return "Language".Localize();
        }

        public override void InitializeSections()
        {
            List<Row> rows = new List<Row>();

            // Resolved from the MvvmCross container on each rebuild, not through the constructor.
            IConfigurationService configurationService = MvxIoCProvider.Instance.Resolve<IConfigurationService>();

            foreach (string language in configurationService.GetLanguages)
            {
                // Data keeps the raw code for the tap handler, while Title shows the native name.
                // For "fr" that name is "français", which FirstLetterToUpper turns into
                // "Français".
                rows.Add(new DefaultRow()
                {
                    Selectable = true,
                    Selected = _localSettingsBL.GetLanguage() == language,
                    Title = FirstLetterToUpper(CultureInfo.GetCultureInfo(language).NativeName),
                    Data = language,
                    ClickCommand = LanguageSelectedCommand
                });
            }
            
            Sections = new ObservableCollection<Section>()
            {
                new Section()
                {
                    Rows = rows
                }
            };
        }

        /// <summary>
        /// Capitalizes only the first character. "español" becomes "Español", a one-letter string
        /// is upper-cased whole, "" stays "", and null comes back as null.
        /// </summary>
        public string FirstLetterToUpper(string str)
        {
            if (str == null)
                return null;

            if (str.Length > 1)
                return Char.ToUpper(str[0]) + str.Substring(1);

            return str.ToUpper();
        }

        public IMvxCommand<string> LanguageSelectedCommand
        {
            get
            {
                return new MvxCommand<string>(async s =>
                {
                    TaskNotifier = SyterelNotifyTask.Create(async () =>
                        {
                            // The code "default" is stored as null rather than as text; any other
                            // code is stored unchanged.
                            _localSettingsBL.SetLanguage(s == "default" ? null : s);
                            Interaction.Raise(new InteractionAlertModel()
                            {
                                Description = "Please_restart__application__for_the_changes_to_take_effect".Localize(),
                                Buttons = new List<InteractionButtonModel>()
                                {
                                    new InteractionButtonModel()
                                    {
                                        Label = "OK".Localize(),
                                        Type = InteractionButtonType.Cancel
                                    }
                                }
                            });
                        },
                        HandleExceptionAsync,
                        () =>
                        {
                            // Rebuilding recomputes Selected from the newly stored language.
                            InitializeSections();
                        });
                });
            }
        }
    }
}
