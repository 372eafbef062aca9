/*
 * Ninject module that binds the front API log, operation and notification services to the live
 * PluginContext objects, falling back to the local NonContext models when reading them throws
 * InvalidOperationException. It also binds the RestSharp client and request types and the IPing
 * wrapper.
 */
using System;
using Ninject.Modules;
using Resto.Front.Api;

namespace NinjectKernel.Modules
{
     
    /// <summary>
    /// Модуль Ninject с привязками зависимостей плагина
    /// </summary>
    internal class PayMeDiModule : NinjectModule
    {
        public override void Load()
        {
            #region IResto
            
            // None of these bindings sets a scope, so Ninject's default transient scope runs this
            // lambda on every resolve. PluginContext is therefore re-checked each time, and each
            // fallback resolve returns a new NonContextLog.
            Bind<ILog>().ToMethod(context =>
            {
                try{ return PluginContext.Log; }
                catch(InvalidOperationException){ return new Models.NonContextLog(); }
            });
            
            Bind<IOperationService>().ToMethod(context =>
            {
                try { return PluginContext.Operations; }
                catch (InvalidOperationException) { return new Models.NonContextOperationService(); }
            });
            
            Bind<INotificationService>().ToMethod(context =>
            {
                try { return PluginContext.Notifications; }
                catch (InvalidOperationException) { return new Models.NonContextNotificationService(); }
            });
            
            #endregion
            
            #region Network
            
            // These are transient type bindings, so every IRestClient, IRestRequest or IPing
            // request produces a new instance rather than a shared one.
            Bind<RestSharp.IRestClient>().To<RestSharp.RestClient>();
            
            Bind<RestSharp.IRestRequest>().To<RestSharp.RestRequest>();
            
            Bind<Wrappers.IPing>().To<Wrappers.Ping>();
            
            #endregion
        }
    }
}
