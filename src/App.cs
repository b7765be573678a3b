/*
 * Starts the WPF application. Main builds a StartupApplication, which creates the main window and
 * merges the ExpressionDark theme dictionary into the application resources, then calls RunApp.
 * Before running, RunApp wraps the DispatcherUnhandledException event as an F# event, built from
 * an add handler, a remove handler and a factory that turns an F# callback into the event's
 * delegate, and subscribes a forwarder. The forwarder passes each unhandled exception from the
 * dispatcher to handleUnhandledException. The constructor must finish before RunApp is called, or
 * RunApp fails its initialization check.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using App.Controls;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace App
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class App
  {
    /// <summary>
    /// WPF requires the UI thread to run in a single-threaded apartment, so Main carries this
    /// attribute.
    /// </summary>
    [STAThread]
    public static int Main()
    {
      // RunApp blocks until the application shuts down, and its result becomes the process exit
      // code.
      return new StartupApplication().RunApp();
    }

    [Serializable]
    public class StartupApplication : Application
    {
      internal MainWindow mainWindow;
      internal int initializationState;

      public StartupApplication()
      {
        FSharpRef<StartupApplication> fsharpRef = new FSharpRef<StartupApplication>(null);
        fsharpRef.contents = this;
        this.mainWindow = new MainWindow();
        this.initializationState = 1;
        // The theme dictionary is merged at application level; MainWindow.changeTheme later clears
        // all merged dictionaries and adds the chosen one in its place.
        LanguagePrimitives.IntrinsicFunctions.CheckThis<StartupApplication>(fsharpRef.contents).Resources.MergedDictionaries.Add(new ResourceDictionary()
        {
          Source = new Uri("/App;component/Themes/ExpressionDark.xaml", UriKind.RelativeOrAbsolute)
        });
      }

      public int RunApp()
      {
        if (System.Threading.Thread.VolatileRead(ref this.initializationState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailInit();
        // Creating the event attaches nothing yet; the add handler runs only when the next line
        // subscribes, and it receives a delegate built by the factory.
        IEvent<DispatcherUnhandledExceptionEventHandler, DispatcherUnhandledExceptionEventArgs> unhandledEvent = RuntimeHelpers.CreateEvent<DispatcherUnhandledExceptionEventHandler, DispatcherUnhandledExceptionEventArgs>(new DispatcherAddHandler(this), new DispatcherRemoveHandler(this), new UnhandledExceptionHandlerFactory());
        CommonExtensions.AddToObservable<DispatcherUnhandledExceptionEventArgs>(unhandledEvent, new UnhandledExceptionForwarder(this));
        return this.Run(this.mainWindow);
      }

      /// <summary>
      /// Setting Handled to true stops the exception from ending the application, so the user sees
      /// only the message text and the app keeps running.
      /// </summary>
      internal void handleUnhandledException(DispatcherUnhandledExceptionEventArgs e)
      {
        MessageBox.Show(e.Exception.Message);
        e.Handled = true;
      }
    }

    [Serializable]
    internal class DispatcherAddHandler : FSharpFunc<DispatcherUnhandledExceptionEventHandler, Unit>
    {
      public StartupApplication eventTarget;

      internal DispatcherAddHandler(StartupApplication eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(DispatcherUnhandledExceptionEventHandler eventDelegate)
      {
        this.eventTarget.DispatcherUnhandledException += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal class DispatcherRemoveHandler : FSharpFunc<DispatcherUnhandledExceptionEventHandler, Unit>
    {
      public StartupApplication eventTarget;

      internal DispatcherRemoveHandler(StartupApplication eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(DispatcherUnhandledExceptionEventHandler eventDelegate)
      {
        this.eventTarget.DispatcherUnhandledException -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Adapts a curried F# function, taking the sender and then the event args, to the two-argument
    /// delegate signature; InvokeFast applies both arguments in one call.
    /// </summary>
    [Serializable]
    internal sealed class UnhandledExceptionInvoker
    {
      public FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback;

      public UnhandledExceptionInvoker(FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object sender, DispatcherUnhandledExceptionEventArgs e)
      {
        FSharpFunc<object, DispatcherUnhandledExceptionEventArgs>.InvokeFast<Unit>(this.callback, sender, e);
      }
    }

    [Serializable]
    internal class UnhandledExceptionHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>>, DispatcherUnhandledExceptionEventHandler>
    {
      internal UnhandledExceptionHandlerFactory()
      {
      }

      public override DispatcherUnhandledExceptionEventHandler Invoke(FSharpFunc<object, FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>> callback)
      {
        return new DispatcherUnhandledExceptionEventHandler(new UnhandledExceptionInvoker(callback).Invoke);
      }
    }

    /// <summary>
    /// RunApp subscribes this as the observer of the unhandled-exception event, and it passes each
    /// event's args to the owning application.
    /// </summary>
    [Serializable]
    internal class UnhandledExceptionForwarder : FSharpFunc<DispatcherUnhandledExceptionEventArgs, Unit>
    {
      public StartupApplication OwnerApplication;

      internal UnhandledExceptionForwarder(StartupApplication application)
      {
        this.OwnerApplication = application;
      }

      public override Unit Invoke(DispatcherUnhandledExceptionEventArgs e)
      {
        this.OwnerApplication.handleUnhandledException(e);
        return null;
      }
    }
  }
}
