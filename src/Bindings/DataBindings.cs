/*
 * Wraps two actions as F# function objects: filling a sample control with data and adding a book
 * to an observable collection. Each holds its target in a public field set by its constructor and
 * acts on that target when invoked.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.FSharp.Core;
using App.Controls;
using App.Data;

namespace App.Bindings
{
	internal static class DataBindings
	{
		[Serializable]
		internal class SampleControlFillHandler : FSharpFunc<object, Unit>
		{
			public SampleControl Control;

			internal SampleControlFillHandler(SampleControl control) {
				Control = control;
			}

			public override Unit Invoke(object data) {
				Control.FillData(data);
				// F# represents its Unit value as null at runtime, so null is the unit result.
				return null;
			}
		}

		[Serializable]
		internal class BookCollectionAddHandler : FSharpFunc<Book, Unit>
		{
			public ObservableCollection<Book> Books;

			internal BookCollectionAddHandler(ObservableCollection<Book> books) {
				Books = books;
			}

			public override Unit Invoke(Book book) {
				Books.Add(book);
				return null;
			}
		}
	}
}
