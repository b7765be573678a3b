/*
 * Exposes books through a static method; the instance keeps no state, so callers need no object.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
namespace App.Data {
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class BookRepository {
    public BookRepository() {
    }
    /// <summary>
    /// Each call returns a new BookEnumerator built from the arguments 0 and null.
    /// </summary>
    public static IEnumerable<Book> GetBooks() {
      return new global::App.Bindings.BookSequences.BookEnumerator(0, null);
    }
  }
}
