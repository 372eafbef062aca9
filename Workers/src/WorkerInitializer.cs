/*
 * On construction, four workers are created, started and held together in one CompositeDisposable,
 * and Dispose disposes them all at once. The finalizer calls Dispose(false), which disposes
 * nothing, so the workers stop only through an explicit Dispose call.
 */
using LogManager;
using System;
using System.Reactive.Disposables;

namespace Workers
{
    public class WorkerInitializer : IDisposable
    {
        private readonly ILogger Logger = LogManager.LogDIController.GetLogger(nameof(WorkerInitializer));

        /// <summary>
        /// Set once by Initialize from the constructor; it stays null only if construction fails
        /// first.
        /// </summary>
        CompositeDisposable _subscriptions;

        public WorkerInitializer()
        {
            Initialize();
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        private void Initialize()
        {
            // The collection initializer adds each worker as an IDisposable, so every worker type
            // listed here must implement it.
            _subscriptions = new CompositeDisposable
            {
                new TimeToCookingDetectWorker(isRun: true),
                new SendWorker(isRun: true),
                new AwaitingPayWorker(isRun: true),
                new DoCookingWorker(isRun: true),
            };
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_subscriptions != null)
                {
                    _subscriptions.Dispose();
                }
            }
        }

        ~WorkerInitializer()
        {
            Dispose(false);
        }
    }
}
