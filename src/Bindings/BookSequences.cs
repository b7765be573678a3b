/*
 * Produces a fixed sequence of eight Book records as an F# sequence, using a resumable state
 * machine built on GeneratedSequenceBase. Each GenerateNext call reads ResumePoint, stores the
 * next Book in current and advances the state, and LastGenerated then exposes that Book. After the
 * eighth Book the machine reaches a terminal state and stays there, and Close jumps straight to
 * that state. Enumeration restarts at the first Book because GetFreshEnumerator builds a new
 * instance at state 0.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using App.Data;

namespace App.Bindings {
  internal static class BookSequences {
    [Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet= global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class BookEnumerator : global::Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<Book> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public int ResumePoint;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public Book current;
      public BookEnumerator(int resumePoint, Book current) {
        this.ResumePoint = resumePoint;
        this.current = current;
      }
      /// <summary>
      /// Returns 1 when current holds a new Book and 0 when the sequence has ended. The next
      /// parameter is never assigned, so no inner sequence is handed over. For example, from state
      /// 0 the default case yields the first Book and sets state 2, and case 8 yields the eighth
      /// Book and sets state 9.
      /// </summary>
      public override int GenerateNext(ref global::System.Collections.Generic.IEnumerable<Book> next) {
        switch (this.ResumePoint) {
          case 2: {
            this.ResumePoint = 3;
            this.current = new Book("Don Syme, Adam Granicz, Antonio Cisternino","Expert F#","http://www.amazon.com/gp/product/1590598504?ie=UTF8&tag=msdn-cs-20&linkCode=as2&camp=1789&creative=390957&creativeASIN=1590598504");
            return 1;
          }
          case 3: {
            this.ResumePoint = 4;
            this.current = new Book("Robert Pickering","Foundations of F#","http://www.amazon.com/gp/product/1590597575?ie=UTF8&tag=msdn-cs-20&linkCode=as2&camp=1789&creative=390957&creativeASIN=1590597575");
            return 1;
          }
          case 4: {
            this.ResumePoint = 5;
            this.current = new Book("Jon Harrop","F# for Technical Computing","http://www.ffconsultancy.com/products/fsharp_for_technical_computing/?fsb");
            return 1;
          }
          case 5: {
            this.ResumePoint = 6;
            this.current = new Book("Tomas Petricek","Functional Programming for the Real World: With Examples in F# and C#","http://www.amazon.com/gp/product/0470242116?ie=UTF8&tag=msdn-cs-20&linkCode=as2&camp=1789&creative=390957&creativeASIN=0470242116");
            return 1;
          }
          case 6: {
            this.ResumePoint = 7;
            this.current = new Book("Ted Neward, Aaron Erickson, Talbott Crowell, Rick Minerich","Professional F# 2.0","http://www.amazon.com/Professional-F-1-0-Ted-Neward/dp/047052801X/ref=sr_1_1?ie=UTF8&s=books&qid=1282690687&sr=8-1");
            return 1;
          }
          case 7: {
            this.ResumePoint = 8;
            this.current = new Book("John Puopolo, Sandy Squires","F# Survival Guide","http://www.ctocorner.com/fsharp/book/default.aspx");
            return 1;
          }
          case 8: {
            this.ResumePoint = 9;
            this.current = new Book("Awesome Princess","F# Wiki Book","http://en.wikibooks.org/wiki/F_Sharp_Programming");
            return 1;
          }
          // Ends the sequence, clearing current and moving to state 10 so that later calls keep
          // returning 0.
          case 9: {
            this.ResumePoint = 10;
            this.current = null;
            return 0;
          }
          case 10: {
            this.current = null;
            return 0;
          }
          default: {
            this.ResumePoint = 2;
            this.current = new Book("Chris Smith","Programming F#","http://www.amazon.com/gp/product/0596153643?ie=UTF8&tag=msdn-cs-20&linkCode=as2&camp=1789&creative=390957&creativeASIN=0596153643");
            return 1;
          }
        }
      }
      public override void Close() {
        // Jumping to the terminal state makes any further GenerateNext call report the end without
        // yielding more Books.
        this.ResumePoint = 10;
        this.current = null;
      }
      public override bool CheckClose {
        get {
          return false;
        }
      }
      public override Book LastGenerated {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.current;
        }
      }
      [global::System.Diagnostics.DebuggerNonUserCode]
      public override global::System.Collections.Generic.IEnumerator<Book> GetFreshEnumerator() {
        return new BookSequences.BookEnumerator(0, null);
      }
    }
  }
}
