/*
 * WPF window for the fiscal error screen. Popup shows it through the window's dispatcher and logs,
 * rather than throws, any failure to show it.
 */
using System;
using System.Windows;
using LogManager;

namespace PayMePlugin.Views.FiscalError {
    /// <inheritdoc cref="IFiscalErrorView" />
    public partial class FiscalErrorView : Window, IFiscalErrorView {
        /// <inheritdoc />
        public FiscalErrorView () {
            InitializeComponent();
        }

        /// <inheritdoc />
        public void Popup () {
            var logger = LogDIController.GetLogger(nameof(FiscalErrorView));
            try {
                Dispatcher.Invoke(() => Show());
            } catch (Exception e) {
                logger.Error(e, e.Message);
            }
        }
    }
}
