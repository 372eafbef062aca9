namespace PayMePlugin.Views.ActionSelector {
    public partial class ActionSelectorView : System.Windows.Markup.IComponentConnector {
        internal ActionSelectorView Window;
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (this._contentLoaded) {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/PayMePlugin;component/views/actionselector/actionselectorview.xaml", System.UriKind.Relative);

            #line 1 "..\..\..\views\actionselector\ActionSelectorView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {
            case 1:
                this.Window = ((PayMePlugin.Views.ActionSelector.ActionSelectorView)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
