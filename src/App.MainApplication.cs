/*
 * Sets up a WPF application whose constructor creates the main window and merges a dark theme
 * dictionary into the application resources, then marks itself initialized. RunApp checks that
 * flag and turns the Dispatcher's unhandled-exception event into an F# observable, built from an
 * add function, a remove function and a delegate factory. It subscribes a callback that forwards
 * every event to handleUnhandledException, then runs the message loop with the main window. The
 * constructor must finish before RunApp is called, because RunApp throws while the flag is still
 * below 1.
 */
using System;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core.CompilerServices;
using System.Windows.Threading;

namespace App
{
    public static partial class App
    {
        /// <summary>
        /// Application subclass that owns the main window and shows each unhandled dispatcher
        /// exception in a message box instead of ending the process.
        /// </summary>
        public class MainApplication : Application
        {
            /// <summary>
            /// Created in the constructor and passed to Run, which shows it as the first window.
            /// </summary>
            internal MainWindow mainWindow;

            /// <summary>
            /// Stays 0 until the constructor has built the window; RunApp refuses to start while it
            /// is below 1.
            /// </summary>
            internal int initializationState;

            public MainApplication()
            {
                // Reference cell that holds this instance; it is filled immediately and then used
                // to reach Resources.
                var self = new FSharpRef<MainApplication>(null);

                self.contents = this;

                this.mainWindow = new MainWindow();

                this.initializationState = 1;

                // Dictionaries added here apply to every window in the application, so the theme
                // styles all controls without per-window setup.
                var mergedDictionaries = self.contents.Resources.MergedDictionaries;

                var themeDictionary = new ResourceDictionary();

                // Component path into the App assembly's Themes folder; RelativeOrAbsolute lets
                // the leading slash form resolve as a resource path.
                themeDictionary.Source = new Uri("/App;component/Themes/ExpressionDark.xaml", UriKind.RelativeOrAbsolute);

                mergedDictionaries.Add(themeDictionary);
            }

            public int RunApp()
            {
                // Guards against use before the constructor has set the flag to 1.
                if (this.initializationState < 1)
                {
                    throw new InvalidOperationException("A use of a recursively defined value was not permitted at runtime. This is often caused when a module-level 'let' definition uses a construct which can not be guaranteed to be evaluated in a particular order at runtime, e.g. is defined to be the result of a call to a function in another module. Adjust your code to avoid these constructs. If the value is not needed during your module's initialization then consider making it a function instead.");
                }

                // Add and remove attach and detach a handler on this application's
                // DispatcherUnhandledException event.
                FSharpFunc<DispatcherUnhandledExceptionEventHandler, Unit> addHandler = new AddUnhandledExceptionHandler(this);

                FSharpFunc<DispatcherUnhandledExceptionEventHandler, Unit> removeHandler = new RemoveUnhandledExceptionHandler(this);

                // Wraps a curried F# callback into the (sender, e) delegate shape that the event
                // needs.
                FSharpFunc<FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>>, DispatcherUnhandledExceptionEventHandler> createHandler = new CreateUnhandledExceptionHandler();

                FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit> callback = new ForwardUnhandledException(this);

                // Subscribing to this observable calls addHandler with a delegate built by
                // createHandler; disposing the subscription calls removeHandler.
                IObservable<DispatcherUnhandledExceptionEventArgs> unhandledExceptions = RuntimeHelpers.CreateEvent<DispatcherUnhandledExceptionEventHandler, DispatcherUnhandledExceptionEventArgs>(addHandler, removeHandler, createHandler);

                // The subscription is not kept, so the handler stays attached for the
                // application's lifetime.
                CommonExtensions.AddToObservable(unhandledExceptions, callback);

                // Blocks until the application shuts down and returns its exit code.
                return this.Run(this.mainWindow);
            }

            internal void handleUnhandledException(DispatcherUnhandledExceptionEventArgs e)
            {
                MessageBox.Show(e.Exception.Message);

                // Marking the exception handled keeps WPF from ending the application after the
                // message box closes.
                e.Handled = true;
            }
        }

        internal class AddUnhandledExceptionHandler : FSharpFunc<DispatcherUnhandledExceptionEventHandler, Unit>
        {
            public MainApplication self;

            internal AddUnhandledExceptionHandler(MainApplication self)
            {
                this.self = self;
            }

            public override Unit Invoke(DispatcherUnhandledExceptionEventHandler eventDelegate)
            {
                // Returning null is the Unit value these function objects must return.
                self.DispatcherUnhandledException += eventDelegate;
                return null;
            }
        }

        internal class RemoveUnhandledExceptionHandler : FSharpFunc<DispatcherUnhandledExceptionEventHandler, Unit>
        {
            public MainApplication self;

            internal RemoveUnhandledExceptionHandler(MainApplication self)
            {
                this.self = self;
            }

            public override Unit Invoke(DispatcherUnhandledExceptionEventHandler eventDelegate)
            {
                self.DispatcherUnhandledException -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Adapts a curried F# function taking sender then event args into a method that matches
        /// DispatcherUnhandledExceptionEventHandler.
        /// </summary>
        internal sealed class UnhandledExceptionCallbackAdapter
        {
            public FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback;

            public UnhandledExceptionCallbackAdapter(FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(object sender, DispatcherUnhandledExceptionEventArgs e)
            {
                // Applies both arguments in one call instead of invoking the curried function
                // twice.
                FSharpFunc<object, DispatcherUnhandledExceptionEventArgs>.InvokeFast(callback, sender, e);
            }
        }

        internal class CreateUnhandledExceptionHandler : FSharpFunc<FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>>, DispatcherUnhandledExceptionEventHandler>
        {
            internal CreateUnhandledExceptionHandler()
            {
            }

            public override DispatcherUnhandledExceptionEventHandler Invoke(FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback)
            {
                // The method group converts to the handler delegate, bound to a new adapter that
                // holds this callback.
                return new UnhandledExceptionCallbackAdapter(callback).Invoke;
            }

        }

        internal class ForwardUnhandledException : FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>
        {

            public MainApplication self;

            internal ForwardUnhandledException(MainApplication self)
            {
                this.self = self;
            }

            /// <summary>
            /// Passes each event from the observable to the application's handler, which shows the
            /// message and marks it handled.
            /// </summary>
            public override Unit Invoke(DispatcherUnhandledExceptionEventArgs e)
            {
                self.handleUnhandledException(e);
                return null;
            }
        }
    }
}
