/*
 * Builds the application's main window. The constructor creates the exit, about and theme
 * commands, loads the root layout from XAML, puts a SampleControl into the layout's main grid, and
 * binds the exit and about commands to handlers through the window's command bindings. The window
 * is the layout's data context, so its public command properties are available to bindings in the
 * layout. changeTheme, given a menu item, updates the theme menu's items and replaces all merged
 * resource dictionaries with the one named after that item. The public getters and BindCommands
 * fail if called before initializationState reaches 1.
 */
using System;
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
    /// <summary>
    /// Holds this window once the constructor assigns it; later steps reach the instance through it
    /// and CheckThis.
    /// </summary>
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

    public MainWindow()
    {
      this.self = new FSharpRef<MainWindow>(null);
      this.Title = "F# WPF Template";
      this.self.contents = this;
      // The exit command carries Alt+F4 as its input gesture.
      this.exitCommand = new RoutedUICommand("Exit", "Exit", typeof (MainWindow), new InputGestureCollection(new KeyGesture[1]
      {
        new KeyGesture(Key.F4, ModifierKeys.Alt)
      }));
      this.aboutCommand = new RoutedUICommand("About", "About", typeof (MainWindow));
      this.themeCommand = new DelegateCommand(new WindowCommands.ThemeChangeHandler(this));
      // This is set before the layout is loaded and before BindCommands runs, because BindCommands
      // and the command getters fail while the state is below 1.
      this.initializationState = 1;
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).rootLayout = (Grid) Application.LoadComponent(new Uri("/App;component/RootLayout.xaml", UriKind.Relative));
      // The layout must contain elements named "mainGrid" and "ThemeMenu"; if mainGrid is missing,
      // the Add that follows throws.
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).mainGrid = (Grid) LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).rootLayout.FindName("mainGrid");
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).mainGrid.Children.Add(new SampleControl());
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).themeMenuItem = (MenuItem) LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).rootLayout.FindName("ThemeMenu");
      // With the window as data context, bindings in the layout that name no other source resolve
      // against ExitCommand, AboutCommand and ThemeCommand.
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).rootLayout.DataContext = LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents);
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).Content = LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).rootLayout;
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).BindCommands();
    }

    internal void BindCommands()
    {
      if (Thread.VolatileRead(ref this.initializationState) < 1)
        LanguagePrimitives.IntrinsicFunctions.FailInit();
      this.makeCommandBinding<RoutedUICommand>(this.exitCommand, new ExecutedRoutedEventHandler(new WindowCommands.CloseCommandHandler(this).Invoke), new CanExecuteRoutedEventHandler(new WindowCommands.CanExecuteCloseHandler().Invoke));
      this.makeCommandBinding<RoutedUICommand>(this.aboutCommand, new ExecutedRoutedEventHandler(new WindowCommands.AboutCommandHandler().Invoke), new CanExecuteRoutedEventHandler(new WindowCommands.CanExecuteAboutHandler().Invoke));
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

    internal void changeTheme(object item)
    {
      MenuItem menuItem = item as MenuItem;
      // A parameter that is null or is not a MenuItem leaves the theme unchanged.
      if (menuItem == null)
        return;
      // Every entry in the theme menu's Items must be a MenuItem, or the cast fails while the
      // items are iterated.
      SeqModule.Iterate<MenuItem>(new WindowCommands.UncheckMenuItem(), SeqModule.Filter<MenuItem>(new WindowCommands.NotSameMenuItemPredicate(menuItem), SeqModule.Cast<MenuItem>(LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).themeMenuItem.Items)));
      // The dictionary path comes from the item's Name, so an item named ExpressionDark loads
      // /App;component/Themes/ExpressionDark.xaml.
      Uri uri = new Uri("/App;component/Themes/" + menuItem.Name + ".xaml", UriKind.RelativeOrAbsolute);
      ResourceDictionary theme = new ResourceDictionary();
      theme.Source = uri;
      // Clearing first removes every merged dictionary, including the one App added at startup, so
      // only the new theme stays merged.
      Application.Current.Resources.MergedDictionaries.Clear();
      Application.Current.Resources.MergedDictionaries.Add(theme);
    }

    internal void makeCommandBinding<TCommand>(TCommand command, ExecutedRoutedEventHandler execute, CanExecuteRoutedEventHandler canExecute) where TCommand : ICommand
    {
      LanguagePrimitives.IntrinsicFunctions.CheckThis<MainWindow>(this.self.contents).CommandBindings.Add(new CommandBinding(command, execute, canExecute));
    }
  }
}
