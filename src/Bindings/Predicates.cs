/*
 * Provides an F# function value that ignores its argument and returns true, for use where an
 * FSharpFunc<object,bool> test is expected.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using App.Data;

namespace App.Bindings {
  internal static class Predicates {
    [Serializable]
    internal class AlwaysTruePredicate : FSharpFunc<object,bool> {
      internal AlwaysTruePredicate() {
      }
      public override bool Invoke(object item) {
        return true;
      }
    }
  }
}
