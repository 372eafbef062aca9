namespace PayMePlugin.Views.PluginConfiguration {
    /// <summary>
    /// Интерфейс окна настроек плагина
    /// </summary>
    public interface IPluginConfigurationView : IView {
    }
}
