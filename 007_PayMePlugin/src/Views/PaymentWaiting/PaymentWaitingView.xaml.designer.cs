namespace PayMePlugin.Views.PaymentWaiting {
    public partial class PaymentWaitingView : System.Windows.Markup.IComponentConnector {
        internal PaymentWaitingView WaitingWindow;
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/PayMePlugin;component/views/paymentwaiting/paymentwaitingview.xaml", System.UriKind.Relative);

            #line 1 "..\..\..\views\paymentwaiting\PaymentWaitingView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.WaitingWindow = ((PayMePlugin.Views.PaymentWaiting.PaymentWaitingView)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
