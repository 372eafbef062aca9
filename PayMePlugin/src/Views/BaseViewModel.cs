using System;
using System.Runtime.CompilerServices;


namespace PayMePlugin.Views
{
    /// <summary>
    /// Класс для реализации основной информации по вью
    /// </summary>
    public abstract class BaseViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Holds whatever outcome a derived view model wants to report; nothing in this base class
        /// reads or writes it.
        /// </summary>
        public object Result { get; set; }

        /// <summary>
        /// Метод работы события
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected BaseViewModel()
        {
        }

        public void OnPropertyChanged ([CallerMemberName] string prop = "")
        {
            // Raised with the caller's member name by default, so a setter that calls this with no
            // argument notifies its own property.
            this.PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
        }

        /// <summary>Hides the window, no closes it</summary>
        /// <param name="view">IView that bind to window</param>
        public void WindowHide(IView view)
        {
            if (view == null)
                throw new ArgumentNullException(nameof (view));
            // Minimizing keeps the window open and its dialog loop alive, unlike Close, which
            // would end ShowDialog.
            view.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>Returns normal state to window</summary>
        /// <param name="view">IView that bind to window</param>
        public void WindowUnhide(IView view)
        {
            if (view == null)
                throw new ArgumentNullException(nameof (view));
            view.WindowState = System.Windows.WindowState.Normal;
        }


    }
}
