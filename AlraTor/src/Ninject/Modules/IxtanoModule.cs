/*
 * Binds IIxtanoClient to IxtanoClient. The scope callback returns a fresh object each time, so
 * every resolution builds a new client.
 */
using AlraTor.Ninject;
using Ninject.Modules;
using Ninject.Parameters;

namespace AlraTor.Ninject.Modules
{
    internal class IxtanoModule : NinjectModule
    {
        public override void Load()
        {           
            Bind<IIxtanoClient>().To<IxtanoClient>()
                .InScope(ctx => new object());
        }
    }
}
