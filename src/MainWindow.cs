using System;
using System.Collections;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App.Bindings;
using App.Commands;
using App.Controls;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace App
{
  [Serializable]
  public class MainWindow : Window
  {
    internal FSharpRef<MainWindow> self;
    internal RoutedUICommand exitCommand;
    internal RoutedUICommand aboutCommand;
    internal DelegateCommand themeCommand;
    [DefaultValue]
    public Grid rootLayout;
    [DefaultValue]
    public MenuItem themeMenuItem;
    [DefaultValue]
    public Grid mainGrid;
    internal int initializationState;

    /// <summary>
    /// Commands are created before initializationState becomes 1. BindCommands runs last because it
    /// fails while the state is below 1.
    /// </summary>
    public MainWindow()
    {
      this.self = new FSharpRef<MainWindow>((MainWindow) null);
      FSharpRef<MainWindow> self = this.self;
      this.Title = "F# WPF Template";
      this.self.contents = (MainWindow) this;
      // Alt+F4 is registered as the input gesture for the exit command.
      this.exitCommand = new RoutedUICommand("Exit", "Exit", typeof (MainWindow), new InputGestureCollection((IList) new KeyGesture[1]
      {
        new KeyGesture(Key.F4, ModifierKeys.Alt)
      }));
      this.aboutCommand = new RoutedUICommand("About", "About", typeof (MainWindow));
      MainWindow mainWindow = this;
      this.themeCommand = new DelegateCommand((FSharpFunc<object, Unit>) new WindowCommands.ThemeChangeHandler(mainWindow));
      this.initializationState = 1;
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).rootLayout = (Grid) Application.LoadComponent(new Uri("/App;component/RootLayout.xaml", UriKind.Relative));
      // The layout must contain elements named "mainGrid" and "ThemeMenu"; if mainGrid is missing,
      // the Add on the next line throws.
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).mainGrid = (Grid) LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).rootLayout.FindName("mainGrid");
      int num1 = (int) LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).mainGrid.Children.Add((UIElement) new SampleControl());
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).themeMenuItem = (MenuItem) LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).rootLayout.FindName("ThemeMenu");
      // Bindings in the layout resolve against this window, which exposes ExitCommand,
      // AboutCommand and ThemeCommand.
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).rootLayout.DataContext = (object) LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents);
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).Content = (object) LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).rootLayout;
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(self.contents).BindCommands();
    }

    /// <summary>
    /// The bindings are added to this window's CommandBindings, so the exit and about commands are
    /// handled only when they are routed through this window.
    /// </summary>
    internal void BindCommands()
    {
      if (Thread.VolatileRead(ref this.initializationState) < 1)
        LanguagePrimitives.IntrinsicFunctions.FailInit();
      MainWindow mainWindow = this;
      Tuple<RoutedUICommand, ExecutedRoutedEventHandler, CanExecuteRoutedEventHandler> _arg1 = new Tuple<RoutedUICommand, ExecutedRoutedEventHandler, CanExecuteRoutedEventHandler>(this.exitCommand, new ExecutedRoutedEventHandler(new WindowCommands.CloseCommandHandler(this).Invoke), new CanExecuteRoutedEventHandler(new WindowCommands.CanExecuteCloseHandler().Invoke));
      RoutedUICommand command = _arg1.Item1;
      ExecutedRoutedEventHandler execute = _arg1.Item2;
      CanExecuteRoutedEventHandler canExecute = _arg1.Item3;
      mainWindow.makeCommandBinding<RoutedUICommand>(command, execute, canExecute);
      MainWindow mainWindow1 = this;
      Tuple<RoutedUICommand, ExecutedRoutedEventHandler, CanExecuteRoutedEventHandler> _arg2 = new Tuple<RoutedUICommand, ExecutedRoutedEventHandler, CanExecuteRoutedEventHandler>(this.aboutCommand, new ExecutedRoutedEventHandler(new WindowCommands.AboutCommandHandler().Invoke), new CanExecuteRoutedEventHandler(new WindowCommands.CanExecuteAboutHandler().Invoke));
      RoutedUICommand command1 = _arg2.Item1;
      ExecutedRoutedEventHandler execute1 = _arg2.Item2;
      CanExecuteRoutedEventHandler canExecute1 = _arg2.Item3;
      mainWindow1.makeCommandBinding<RoutedUICommand>(command1, execute1, canExecute1);
    }

    public RoutedUICommand ExitCommand
    {
      get
      {
        if (Thread.VolatileRead(ref this.initializationState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailInit();
        return this.exitCommand;
      }
    }

    public RoutedUICommand AboutCommand
    {
      get
      {
        if (Thread.VolatileRead(ref this.initializationState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailInit();
        return this.aboutCommand;
      }
    }

    public DelegateCommand ThemeCommand
    {
      get
      {
        if (Thread.VolatileRead(ref this.initializationState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailInit();
        return this.themeCommand;
      }
    }

    /// <summary>
    /// Anything other than a MenuItem is ignored. Seq.cast throws if the theme menu holds an entry
    /// that is not a MenuItem, such as a Separator.
    /// </summary>
    internal void changeTheme(object item)
    {
      object obj = item;
      MenuItem menuItem = obj as MenuItem;
      if (menuItem == null)
        return;
      MenuItem _arg2 = menuItem;
      SeqModule.Iterate<MenuItem>((FSharpFunc<MenuItem, Unit>) new WindowCommands.UncheckMenuItem(), SeqModule.Filter<MenuItem>((FSharpFunc<MenuItem, bool>) new WindowCommands.NotSameMenuItemPredicate(_arg2), SeqModule.Cast<MenuItem>((System.Collections.IEnumerable) LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).themeMenuItem.Items)));
      // The theme file is named after the chosen menu item, so an item named "ExpressionDark"
      // loads "/App;component/Themes/ExpressionDark.xaml".
      Uri uri = new Uri("/App;component/Themes/" + ((FrameworkElement) _arg2).Name + ".xaml", UriKind.RelativeOrAbsolute);
      ResourceDictionary item1 = new ResourceDictionary();
      // Setting Source loads the file at once, so an item with no matching theme file fails here,
      // before the current theme is cleared.
      item1.Source = uri;
      // Clearing first replaces every merged dictionary, including the one added at startup, so
      // only one theme is active at a time.
      Application.Current.Resources.MergedDictionaries.Clear();
      Application.Current.Resources.MergedDictionaries.Add(item1);
    }

    internal void makeCommandBinding<TCommand>(TCommand command, ExecutedRoutedEventHandler execute, CanExecuteRoutedEventHandler canExecute) where TCommand : ICommand
    {
      // The index returned by Add is not needed.
      int num = LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).CommandBindings.Add(new CommandBinding((ICommand) command, execute, canExecute));
    }
  }
}
