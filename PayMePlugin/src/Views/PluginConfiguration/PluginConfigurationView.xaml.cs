/*
 * WPF settings window bound to the view model it is given. Popup shows it through its dispatcher,
 * so a call from another thread is marshalled, and logs any failure instead of throwing.
 */
using System;
using System.Windows;
using LogManager;

namespace PayMePlugin.Views.PluginConfiguration {
    /// <inheritdoc cref="IPluginConfigurationView" />
    public partial class PluginConfigurationView : Window, IPluginConfigurationView {
        /// <param name="viewModel">Модель окна; WindowDIController passes it by this name.</param>
        public PluginConfigurationView (PluginConfigurationViewModel viewModel) {
            InitializeComponent();
            // Set after InitializeComponent, so the XAML bindings resolve against this view model.
            DataContext = viewModel;
        }

        /// <inheritdoc />
        public void Popup () {
            var logger = LogDIController.GetLogger(nameof(PluginConfigurationView));
            try {
                Dispatcher.Invoke(() => Show());
            } catch (Exception e) {
                logger.Error(e, e.Message);
            }
        }
    }
}
