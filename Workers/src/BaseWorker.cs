using LogManager;
using System;
using System.Timers;

namespace Workers
{
    /// <summary>
    /// Базовый класс для всех воркеров.
    /// </summary>
    public abstract class BaseWorker : IDisposable
    {
        private readonly Timer Timer;
        private bool _isParallelLocked;
        private bool _isDisposed;

        /// <summary>
        /// Логгер воркера.
        /// </summary>
        public ILogger Logger { get; private set; }

        /// <summary>
        /// Название воркера.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Состояние воркера.
        /// </summary>
        public bool Enabled => Timer?.Enabled ?? false;

        /// <summary>
        /// Интервал работы воркера.
        /// </summary>
        public double Interval => Timer?.Interval ?? 0;

        /// <summary>
        /// Разрешена ли паралельная работа воркера.
        /// </summary>
        public bool IsParallel { get; set; }

        /// <summary>
        /// The interval is in whole timer milliseconds, e.g. one second gives 1000.
        /// </summary>
        protected BaseWorker(string name, TimeSpan interval, bool isRunOnInitialization = false)
        {
            Name = name;
            Logger = LogManager.LogDIController.GetLogger(name);
            _isParallelLocked = false;
            IsParallel = false;
            // System.Timers.Timer raises Elapsed on thread pool threads, so ticks can overlap
            // unless guarded below.
            Timer = new Timer() {  Interval = interval.TotalMilliseconds };
            Timer.Elapsed += TimerElapsed;

            if (isRunOnInitialization)
            {
                Start();
            }
        }

        public void Start()
        {
            if (Timer != null && !Enabled)
            {
                Timer.Start();

                Logger?.Info($"Worker started\n  Name: '{Name}'\n  Interval: {Interval} ms");
            }
        }

        public void Stop()
        {
            if (Timer != null && Enabled)
            {
                Timer.Stop();

                Logger?.Info($"Worker '{Name}' stoped");
            }
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Прошел интервал таймера. Дергаем тригера.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // When not parallel, a tick arriving while the previous one runs is skipped, not
                // queued. The check and the set are taken under one lock, so two ticks firing
                // together cannot both pass.
                lock (Timer)
                {
                    if (_isParallelLocked)
                    {
                        return;
                    }

                    if (!IsParallel)
                    {
                        _isParallelLocked = true;
                    }
                }

                this.Elapsed();
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so the timer keeps firing after a failed
                // tick.
                Logger.Error(ex, $"Worker '{Name}' return exception:");
            }

            // Reset after every tick, including failed ones, so the worker cannot lock itself out.
            _isParallelLocked = false;
        }

        /// <summary>
        /// Освобождение ресурсов воркера.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing.
            if (_isDisposed)
            {
                return;
            }

            // The finalizer passes false, so the timer is only stopped and released by an explicit
            // Dispose.
            if (disposing && Timer != null)
            {
                Stop();
                Timer.Close();
                Timer.Dispose();
            }

            _isDisposed = true;
        }

        ~BaseWorker() => Dispose(false);

        /// <summary>
        /// Тригер вызывается по истечению интервала таймера.
        /// </summary>
        public abstract void Elapsed();
    }
}
