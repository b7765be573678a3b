/*
 * A user control that loads its layout from a XAML resource, makes itself the layout's data
 * context, and exposes a book collection and a load command for binding. The load command is built
 * from a handler that holds this control. FillData appends every book from BookRepository.GetBooks
 * to the observable collection, so bound views see each addition.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using App.Bindings;
using App.Commands;
using App.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace App.Controls
{
  [Serializable]
  public class SampleControl : UserControl
  {
    internal ObservableCollection<Book> books;
    internal DelegateCommand loadCommand;
    [DefaultValue]
    public Grid rootLayout;
    internal int initializationState;

    public SampleControl()
    {
      FSharpRef<SampleControl> fsharpRef = new FSharpRef<SampleControl>(null);
      fsharpRef.contents = this;
      this.books = new ObservableCollection<Book>();
      this.loadCommand = new DelegateCommand(new DataBindings.SampleControlFillHandler(LanguagePrimitives.IntrinsicFunctions.CheckThis<SampleControl>(fsharpRef.contents)));
      // The state is set before the layout is attached, so bindings that read Books or LoadCommand
      // pass the initialization guard.
      this.initializationState = 1;
      LanguagePrimitives.IntrinsicFunctions.CheckThis<SampleControl>(fsharpRef.contents).rootLayout = (Grid) Application.LoadComponent(new Uri("/App;component/Control/SampleControlLayout.xaml", UriKind.Relative));
      LanguagePrimitives.IntrinsicFunctions.CheckThis<SampleControl>(fsharpRef.contents).rootLayout.DataContext = LanguagePrimitives.IntrinsicFunctions.CheckThis<SampleControl>(fsharpRef.contents);
      LanguagePrimitives.IntrinsicFunctions.CheckThis<SampleControl>(fsharpRef.contents).Content = LanguagePrimitives.IntrinsicFunctions.CheckThis<SampleControl>(fsharpRef.contents).rootLayout;
    }

    internal void FillData(object x)
    {
      if (Thread.VolatileRead(ref this.initializationState) < 1)
        LanguagePrimitives.IntrinsicFunctions.FailInit();
      // Books are appended without clearing first, so each call adds the repository's books again
      // after any that are already present.
      SeqModule.Iterate<Book>(new DataBindings.BookCollectionAddHandler(this.books), BookRepository.GetBooks());
    }

    public ObservableCollection<Book> Books
    {
      get
      {
        // A read made before the constructor sets initializationState to 1 fails through FailInit.
        if (Thread.VolatileRead(ref this.initializationState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailInit();
        return this.books;
      }
    }

    public DelegateCommand LoadCommand
    {
      get
      {
        if (Thread.VolatileRead(ref this.initializationState) < 1)
          LanguagePrimitives.IntrinsicFunctions.FailInit();
        return this.loadCommand;
      }
    }
  }
}
