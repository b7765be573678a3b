/*
 * Exercises the F#-side data and command types from C#. The repository's book sequence is pushed
 * through the add handler into an observable collection, DelegateCommand is driven through
 * ICommand, and Book equality and ordering are probed with constructed instances.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using App.Bindings;
using App.Commands;
using App.Data;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace App.Tests
{
  public class JobTests
  {
    [Fact]
    public void LoadAppendsTheEightBooksOnEachRun()
    {
      ObservableCollection<Book> books = new ObservableCollection<Book>();
      // Iterate applies the handler to each book in sequence order, which is why positions 0 and 7
      // can be checked.
      SeqModule.Iterate<Book>(new DataBindings.BookCollectionAddHandler(books), BookRepository.GetBooks());
      Assert.Equal(8, books.Count);
      Assert.Equal("Programming F#", books[0].Title);
      Assert.Equal("F# Wiki Book", books[7].Title);
      // A second pass appends rather than replaces, so 8 books become 16 and index 8 repeats index
      // 0.
      SeqModule.Iterate<Book>(new DataBindings.BookCollectionAddHandler(books), BookRepository.GetBooks());
      Assert.Equal(16, books.Count);
      Assert.Equal(books[0], books[8]);
    }

    [Fact]
    public void DelegateCommandExecutesAndAsksItsPredicate()
    {
      object received = null;
      // Returning null stands in for the F# unit result.
      FSharpFunc<object, Unit> execute = FSharpFunc<object, Unit>.FromConverter(x => { received = x; return null; });
      ICommand always = new DelegateCommand(execute);
      always.Execute("parameter");
      Assert.Equal("parameter", received);
      // Built without a predicate, the command is expected to be executable for any parameter,
      // including null.
      Assert.True(always.CanExecute(null));
      ICommand guarded = new DelegateCommand(execute, FSharpFunc<object, bool>.FromConverter(x => "yes".Equals(x)));
      Assert.True(guarded.CanExecute("yes"));
      Assert.False(guarded.CanExecute("no"));
    }

    [Fact]
    public void BookEqualityAndOrdering()
    {
      Book a = new Book("Zola", "T", "u");
      Assert.True(a.Equals(new Book("Zola", "T", "u")));
      Assert.Equal(a.GetHashCode(), new Book("Zola", "T", "u").GetHashCode());
      Assert.False(a.Equals(new Book("Zola", "T", "v")));
      // Ordering is expected to be ordinal on the first field ('Z' is 90 and 'a' is 97, so "Zola"
      // precedes "austen"), then by the second field, then the third.
      Assert.True(a.CompareTo(new Book("austen", "A", "a")) < 0);
      Assert.True(a.CompareTo(new Book("Zola", "U", "a")) < 0);
      Assert.True(a.CompareTo(new Book("Zola", "T", "a")) > 0);
      // A null first field and a null book both sort before a populated one, and a non-Book
      // argument is expected to throw.
      Assert.True(a.CompareTo(new Book(null, "T", "u")) > 0);
      Assert.True(a.CompareTo((Book) null) > 0);
      Assert.Throws<InvalidCastException>(() => a.CompareTo((object) "Zola"));
    }
  }
}
