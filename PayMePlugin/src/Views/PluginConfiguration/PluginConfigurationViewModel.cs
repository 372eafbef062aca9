/*
 * Backs the settings window. The constructor copies the four menu-service settings from the stored
 * configuration into editable properties. CheckCommand builds a config from the current values and
 * tests it without saving anything. SaveCommand stores the values, rebuilds the menu cache and
 * ends the window session. Outcomes and failures reach the cashier through the front's OK popup.
 */
using System;
using AlraTor.Ninject.Modules;
using ConfigManager;
using ConfigManager.Models;
using LogManager;
using Ninject;
using Resto.Front.Api.UI;

namespace PayMePlugin.Views.PluginConfiguration {
    /// <summary>
    /// Модель окна настроек сервиса меню: четыре настройки, проверка и сохранение.
    /// </summary>
    public class PluginConfigurationViewModel : BaseViewModel {
        public const string Title = "Настройки плагина";
        public const string CheckSucceededMessage = "Подключение к сервису меню работает.";
        public const string CheckFailedMessage = "Не удалось получить данные из сервиса меню. Проверьте адреса и токены.";
        public const string ErrorMessage = "При сохранении настроек произошла ошибка, пожалуйста обратитесь к техническому специалисту";

        private readonly ILogger Logger;
        private readonly IViewManager _viewManager;

        public string OrganizationUrl { get; set; }

        public string OrganizationToken { get; set; }

        public string MenuUrl { get; set; }

        public string MenuToken { get; set; }

        /// <summary>
        /// Checks the entered settings against the menu service and shows the result.
        /// </summary>
        public RelayCommand CheckCommand {
            get => new RelayCommand((view) => {
                // The client is built from the typed values, so a check changes nothing that is
                // stored.
                var works = GetIxtanoClient.Client(EnteredSettings()).CheckConfig();
                _viewManager.ShowOkPopup(Title, works ? CheckSucceededMessage : CheckFailedMessage);
            });
        }

        /// <summary>
        /// Saves the entered settings, reloads the menu data with them and closes the session.
        /// </summary>
        public RelayCommand SaveCommand {
            get => new RelayCommand((view) => {
                try {
                    // Update runs before UpdateCache. If UpdateCache throws, the new settings are
                    // already stored, while the session stays open and the error popup is shown.
                    ConfigDIController.Kernel.Get<IIxtanoConfig>().Update(EnteredSettings());
                    GetIxtanoClient.Client().UpdateCache();
                    WindowDIController.GetViewController().CloseSession();
                } catch (Exception e) {
                    Logger.Error(e, e.Message);
                    _viewManager.ShowOkPopup(Title, ErrorMessage);
                }
            });
        }

        /// <param name="viewManager">Менеджер окон фронта</param>
        public PluginConfigurationViewModel(IViewManager viewManager) {
            Logger = LogDIController.GetLogger(nameof(PluginConfigurationViewModel));
            _viewManager = viewManager;

            // Read once here, so changes made to the stored config while the window is open are
            // not shown.
            var config = ConfigDIController.Kernel.Get<IIxtanoConfig>();
            OrganizationUrl = config.OrganizationUrl;
            OrganizationToken = config.OrganizationToken;
            MenuUrl = config.MenuUrl;
            MenuToken = config.MenuToken;
        }

        /// <summary>
        /// A new object is built on each call, so a check or a save never shares state with the
        /// properties; empty fields are passed on as they are.
        /// </summary>
        private IIxtanoConfig EnteredSettings() => new IxtanoConfig {
            OrganizationUrl = OrganizationUrl,
            OrganizationToken = OrganizationToken,
            MenuUrl = MenuUrl,
            MenuToken = MenuToken
        };
    }
}
