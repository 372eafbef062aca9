/*
 * Runs a chain of modal views as one session. StartSession shows each view with ShowDialog and
 * loops for as long as a next generator was stored while that view was open. ShowView either
 * starts a session or swaps in the next view, and CloseSession ends the loop.
 */
using System;


namespace PayMePlugin.Views
{
    /// <summary>Контролер вью</summary>
    internal class ViewController : IViewController
    {
        /// <summary>Показать вью</summary>
        /// <param name="viewGenerator">Метод для генерации нового вью</param>
        public void ShowView(Func<IView> viewGenerator)
        {
            // With no view open, this call blocks inside StartSession until the session ends.
            if (this._currentView == null)
            {
                this.StartSession(viewGenerator);
            }
            else
            {
                // The generator must be stored before Close: closing makes ShowDialog return in
                // StartSession, which then sees it and builds the next view.
                this._viewGenerator = viewGenerator;
                this._currentView.Dispatcher.Invoke(new Action(() => this._currentView.Close()));
                this._currentView = null;
                Console.WriteLine("View switched");
            }
        }

        /// <summary>Закрыть сессию</summary>
        public void CloseSession()
        {
            // Clearing the generator first makes the StartSession loop exit after this close
            // instead of opening another view.
            this._viewGenerator = null;
            if (this._currentView == null)
                return;
            this._currentView.Dispatcher.Invoke(new Action(() => this._currentView.Close()));
            this._currentView = null;
        }

        /// <summary>Начать сессию</summary>
        /// <param name="viewGenerator">Метод для генерации нового вью</param>
        public void StartSession(Func<IView> viewGenerator)
        {
            Console.WriteLine("Session started");
            this._viewGenerator = viewGenerator;
            do
            {
                this._currentView = this._viewGenerator();
                // Cleared before showing, so if the user closes the dialog and nothing stores a
                // new generator, the loop ends.
                this._viewGenerator = null;
                this._currentView.ShowDialog();
                this._currentView = null;
            }
            while (this._viewGenerator != null);
            Console.WriteLine("Session closed");
        }

        private Func<IView> _viewGenerator { get; set; }

        private IView _currentView { get; set; }
    }
}
