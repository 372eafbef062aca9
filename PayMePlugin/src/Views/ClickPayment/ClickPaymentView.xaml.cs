/*
 * Code-behind for the Click payment window, a WPF Window that also implements IClickPaymentView.
 * Popup shows the window without blocking, and the explicit IView members hand the Window's own
 * DataContext, WindowState, Dispatcher, ShowDialog and Close to code that only holds the
 * interface.
 */
using LogManager;

using System;

using System.Windows;
using System.Windows.Controls;



namespace PayMePlugin.Views.ClickPayment
{
    /// <summary>
    /// Логика взаимодействия для ClickPaymentView.xaml
    /// </summary>
    public partial class ClickPaymentView : Window, IClickPaymentView
    {
        public ClickPaymentView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Показать окно
        /// </summary>
        public void Popup()
        {
            ILogger logger = LogDIController.GetLogger(nameof(ClickPaymentView));
            try
            {
                // Show runs through the window's Dispatcher, so Popup can be called from a non-UI
                // thread; any exception is logged here and not rethrown.
                this.Dispatcher.Invoke(
                    new Action(() =>
                    {
                        this.Show();
                    }
                    ));
            }
            catch (Exception e)
            {
                logger.Error(e, e.Message);
            }
        }

        /// <summary>
        /// Explicit implementation, so these members are reached only through an IView reference
        /// and simply forward to the Window.
        /// </summary>
        object IView.DataContext
        {
            get => this.DataContext;
            set => this.DataContext = value;
        }

        WindowState IView.WindowState
        {
            get => WindowState;
            set => WindowState = value;
        }

        System.Windows.Threading.Dispatcher IView.Dispatcher => this.Dispatcher;

        bool? IView.ShowDialog() => this.ShowDialog();

        void IView.Close()
        {
            this.Close();
        }
    }
}
