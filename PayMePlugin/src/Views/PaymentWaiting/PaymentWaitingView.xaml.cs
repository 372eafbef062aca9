/*
 * Code-behind for the payment waiting window; Popup shows it without blocking, and any exception
 * from showing it is logged and swallowed.
 */
using System;
using System.Windows;
using LogManager;

namespace PayMePlugin.Views.PaymentWaiting {
    /// <inheritdoc cref="IPaymentWaitingView" />
    public partial class PaymentWaitingView : Window, IPaymentWaitingView {
        /// <inheritdoc />
        public PaymentWaitingView () {
            InitializeComponent();
        }

        /// <inheritdoc />
        public void Popup () {
            var logger = LogDIController.GetLogger(nameof(PaymentWaitingView));
            try {
                // Invoke marshals Show onto the window's dispatcher thread and waits for it to
                // finish.
                Dispatcher.Invoke(() => Show());
            } catch (Exception e) {
                logger.Error(e, e.Message);
            }
        }
    }
}
