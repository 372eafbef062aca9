/*
 * WPF code-behind for the action selector window; Popup shows the window non-modally through its
 * dispatcher and logs, rather than throws, any failure.
 */
using System;
using System.Windows;
using LogManager;

namespace PayMePlugin.Views.ActionSelector {
    /// <inheritdoc cref="IActionSelectorView" />
    public partial class ActionSelectorView : Window, IActionSelectorView {
        #region Конструкторы

        /// <inheritdoc />
        public ActionSelectorView () {
            InitializeComponent();
        }
        #endregion

        #region Методы

        /// <inheritdoc />
        public void Popup () {
            var logger = LogDIController.GetLogger(nameof(ActionSelectorView));
            try {
                // Dispatcher.Invoke runs Show synchronously on the window's own thread, so Popup
                // may be called from another thread.
                Dispatcher.Invoke(() => Show());
            } catch (Exception e) {
                logger.Error(e, e.Message);
            }
        }
        #endregion Методы
    }
}
