namespace Elnolin.Sdk.Burning
{
    using System;
    using System.Collections.Specialized;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using Nero.Framework.Burn.BurnAPIModel;
    using Nero.Framework.Burn.ViewModel;
    using Nero.Framework.MediaLibrary.Helper;
    using Nero.Library.Diagnostics;

    /// <summary>
    /// This class provides the BurnAPI to the Application
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Api")]
    public static class BurnApi
    {
        /// <summary>
        /// Indicates whether the application already terminated.
        /// </summary>
        private static bool isTerminated;

        /// <summary>
        /// The instance of BurnAPIModel.
        /// </summary>
        private static readonly BurnAPIBurnModel model = new BurnAPIBurnModel();

        /// <summary>
        /// The instance of BurnEngine.
        /// </summary>
        private static readonly BurnEngine engine;

        /// <summary>
        /// The lock object of BurnAPI.
        /// </summary>
        private static readonly object instanceLock = new object();

        /// <summary>
        /// The event which will be raised when the "CollectionChanged" of devices raised.
        /// </summary>
        private static NotifyCollectionChangedEventHandler devicesCollectionChanged;

        /// <summary>
        /// Initializes static members of the <see cref="BurnApi" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        static BurnApi()
        {
            // Marks the start of static initialization in the trace, before any engine work that
            // could fail.
            Trace.SetMark(typeof(BurnApi).FullName + " (.cctor)");

            // Subscribed before the engine is built, so shutdown still disposes the model if
            // engine creation throws. Application.Current must exist when this type is first
            // touched; otherwise the type initializer fails and every later use of BurnApi throws.
            Application.Current.Exit += Application_Exit;

            // A failure here is only traced: engine stays null for the whole process, and Engine
            // then returns null rather than throwing.
            try
            {
                // Goes through the Model getter; isTerminated is still false at this point, so it
                // cannot throw.
                engine = new BurnEngine(Model);
                if (engine.Devices != null)
                {
                    // Device list changes are forwarded only if Devices is non-null when the
                    // engine is created. A list that appears later is never hooked.
                    engine.Devices.CollectionChanged += Devices_CollectionChanged;
                }
            }
            catch (Exception e)
            {
                MHStackTrace.Instance.Trace(e);
            }
        }

        /// <summary>
        /// The collectionChanged event of devices.
        /// </summary>
        /// <remarks>This event will be raised when any drive added or removed.</remarks>
        public static event NotifyCollectionChangedEventHandler DevicesCollectionChanged
        {
            add
            {
                // Subscribe and unsubscribe share one lock, so concurrent callers cannot lose each
                // other's handlers in the delegate combine.
                lock (instanceLock)
                {
                    devicesCollectionChanged += value;
                }
            }

            remove
            {
                lock (instanceLock)
                {
                    devicesCollectionChanged -= value;
                }
            }
        }

        /// <summary>
        /// Gets the instance of the BurnAPIBurnModel.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown when application already terminated.</exception>
        public static BurnAPIBurnModel Model
        {
            get
            {
                // After Exit has run, the model is disposed, so access is refused instead of
                // handing out a disposed object.
                if (isTerminated)
                {
                    throw new InvalidOperationException("Application already terminated.");
                }

                return model;
            }
        }

        /// <summary>
        /// Gets the instance of BurnEngine.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Application already terminated.</exception>
        public static BurnEngine Engine
        {
            get
            {
                // Same rule as Model. Before termination this may still return null if engine
                // creation failed.
                if (isTerminated)
                {
                    throw new InvalidOperationException("Application already terminated.");
                }

                return engine;
            }
        }

        /// <summary>
        /// The method is called when the application will be terminated.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event parameters.</param>
        private static void Application_Exit(object sender, ExitEventArgs e)
        {
            // The flag makes shutdown run at most once. A repeated Exit does not dispose the
            // engine or model a second time.
            if (!isTerminated)
            {
                // Set first, so the Model and Engine getters reject callers while disposal is
                // still in progress.
                isTerminated = true;

                if (engine != null)
                {
                    if (engine.Devices != null)
                    {
                        // Unhooked before Dispose, so no device change raised during engine
                        // teardown reaches subscribers.
                        engine.Devices.CollectionChanged -= Devices_CollectionChanged;
                    }

                    engine.Dispose();
                }

                // The model is disposed even when the engine was never created.
                model.Dispose();
            }
        }

        /// <summary>
        /// The collectionChanged eventhandler of devices.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The event parameters.</param>
        private static void Devices_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Copied to a local so that a handler removed on another thread between the null check
            // and the call cannot cause a null invocation.
            var handler = devicesCollectionChanged;
            if (handler != null)
            {
                // Passes on the engine's original sender and arguments unchanged.
                handler(sender, e);
            }
        }
    }
}
