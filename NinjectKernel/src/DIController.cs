/*
 * Wraps a Ninject StandardKernel built from a module of type T, which the constructor creates once
 * and keeps. The kernel can be rebuilt from that module or from another one, and each rebuild
 * disposes the previous kernel first.
 */
using Ninject;
using Ninject.Modules;
using System;

namespace NinjectKernel {
    public class DIController<T> : IDisposable where T : NinjectModule, new() {
        private readonly NinjectModule _ninjectModule;
        public DIController() {
            // Created only once, so every reset reuses this same module instance.
            _ninjectModule = new T();
            ResetNinjectModule();
        }

        public IKernel Kernel { get; private set; }

        public void ResetNinjectModule() {
            // On the first call from the constructor Kernel is still null, so nothing is disposed.
            Kernel?.Dispose();
            Kernel = new StandardKernel(_ninjectModule);
        }

        public void SetNinjectModule(NinjectModule ninjectModule) {
            Kernel?.Dispose();
            // The given module is not stored, so a later ResetNinjectModule goes back to the T
            // module.
            Kernel = new StandardKernel(ninjectModule);
        }

        /// <summary>Освобождает занятые ресурсы</summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>Освобождает занятые ресурсы</summary>
        /// <param name="disposing">Освобождать управляемые ресурсы</param>
        protected virtual void Dispose(bool disposing) {
            // The finalizer passes false, so it disposes neither the kernel nor the module.
            if(!disposing)
                return;
            Kernel?.Dispose();
            _ninjectModule?.Dispose();
        }

        /// <inheritdoc />
        ~DIController() {
            Dispose(false);
        }
    }
}
