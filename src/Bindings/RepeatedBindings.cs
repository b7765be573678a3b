/*
 * Holds small function objects and command handlers for the main window, plus a fixed list of
 * sample books. ThemeChangeHandler passes a chosen item to MainWindow.changeTheme, while the
 * unchecking function and the not-equal predicate each act on a single MenuItem. The routed
 * command handlers close the window, report that a command can always run, or show an about box.
 * BookSequence is a hand-written state machine that yields eight Book entries in a fixed order and
 * then ends, and every enumeration starts again from a fresh instance.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using App.Data;

namespace App.Bindings
{
    static class MenuCommands
    {
        /// <summary>
        /// Window must be set before Invoke runs, because nothing here assigns it.
        /// </summary>
        internal class ThemeChangeHandler : FSharpFunc<object, Unit> {
            public MainWindow Window;

            public override Unit Invoke(object item)
            {
                this.Window.changeTheme(item);
                return null;
            }
        }

        /// <summary>
        /// Clears the check mark on the menu item it is given.
        /// </summary>
        internal class UncheckMenuItemFunc : FSharpFunc<MenuItem, Unit>
        {
            public override Unit Invoke(MenuItem x)
            {
                x.IsChecked = false;
                return null;
            }
        }

        /// <summary>
        /// Predicate that is true for every menu item except the one captured in the constructor.
        /// </summary>
        internal class MenuItemNotEqualFunc : FSharpFunc<MenuItem, bool>
        {

            public MenuItem menuItem;

            public MenuItemNotEqualFunc(MenuItem menuItem)
            {
                this.menuItem = menuItem;
            }

            public override bool Invoke(MenuItem x)
            {
                // Uses F# generic equality, so passing the stored item itself gives false and any
                // other item gives true.
                return !Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<MenuItem>(x, this.menuItem);
            }
        }

        /// <summary>
        /// Executed handler that closes the captured window when its command runs.
        /// </summary>
        internal sealed class CloseWindowHandler
        {
            public MainWindow self;

            public CloseWindowHandler(MainWindow self)
            {
                this.self = self;
            }

            internal void Invoke(object sender, ExecutedRoutedEventArgs e)
            {
                self.Close();
            }
        }

        /// <summary>
        /// CanExecute handler that enables its command unconditionally.
        /// </summary>
        internal sealed class EnableCommandHandler
        {
            public EnableCommandHandler()
            {

            }

            internal void Invoke(object sender, CanExecuteRoutedEventArgs e)
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Executed handler that shows a fixed about message.
        /// </summary>
        internal sealed class AboutCommandHandler
        {

            public AboutCommandHandler()
            {

            }

            internal void Invoke(object sender, ExecutedRoutedEventArgs e)
            {
                MessageBox.Show("WPF Template", "About");

            }
        }

        /// <summary>
        /// Same behavior as EnableCommandHandler: the command is always reported as able to run.
        /// </summary>
        internal sealed class AlwaysEnabledCommandHandler
        {
            public AlwaysEnabledCommandHandler()
            {

            }

            internal void Invoke(object sender, CanExecuteRoutedEventArgs e)
            {
                e.CanExecute = true;

            }
        }
    }

    static class TruePredicates
    {
        /// <summary>
        /// Predicate that accepts every item, for places that need a filter which keeps everything.
        /// </summary>
        internal class AlwaysTrueFunc : FSharpFunc<object, bool>
        {
            public override bool Invoke(object item)
            {
                return true;
            }
        }
    }

    static class BookSamples {

        /// <summary>
        /// Yields eight books one at a time; the next book is built only when GenerateNext is
        /// called.
        /// </summary>
        internal sealed class BookSequence : GeneratedSequenceBase<Book>
        {
            /// <summary>
            /// State of the enumeration: 0 before the first book, 1 to 8 after yielding that many
            /// books, and 9 once finished or closed.
            /// </summary>
            public int programCounter;

            /// <summary>
            /// The most recently yielded book, returned through LastGenerated; it is null before
            /// the first step and after the end.
            /// </summary>
            public Book current;

            public BookSequence(int programCounter, Book current)
            {
                this.programCounter = programCounter;
                this.current = current;
            }

            /// <summary>
            /// Each call moves programCounter one step and stores the next book in current. A
            /// return of 1 means a book is ready and 0 means the sequence has ended. For example, a
            /// fresh instance at 0 takes the default branch, moves to 1 and yields the first book;
            /// the ninth call, at 8, moves to 9 and returns 0.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<Book> next)
            {
                switch (programCounter)
                {
                    // Reached at state 0, and at any other value outside 1 to 9, so such a value
                    // restarts from the first book.
                    default:
                        programCounter = 1;
                        current = new Book("Chris Smith", "Programming F#", "http://www.amazon.com/gp/product/0596153643?ie=UTF8&tag=ASSOCIATE-TAG&linkCode=as2&camp=1789&creative=390957&creativeASIN=0596153643");
                        return 1;
                    case 1:
                        programCounter = 2;
                        current = new Book("Don Syme, Adam Granicz, Antonio Cisternino", "Expert F#", "http://www.amazon.com/gp/product/1590598504?ie=UTF8&tag=ASSOCIATE-TAG&linkCode=as2&camp=1789&creative=390957&creativeASIN=1590598504");
                        return 1;
                    case 2:
                        programCounter = 3;
                        current = new Book("Robert Pickering", "Foundations of F#", "http://www.amazon.com/gp/product/1590597575?ie=UTF8&tag=ASSOCIATE-TAG&linkCode=as2&camp=1789&creative=390957&creativeASIN=1590597575");
                        return 1;
                    case 3:
                        programCounter = 4;
                        current = new Book("Jon Harrop", "F# for Technical Computing", "http://www.ffconsultancy.com/products/fsharp_for_technical_computing/?fsb");
                        return 1;
                    case 4:
                        programCounter = 5;
                        current = new Book("Tomas Petricek", "Functional Programming for the Real World: With Examples in F# and C#", "http://www.amazon.com/gp/product/0470242116?ie=UTF8&tag=ASSOCIATE-TAG&linkCode=as2&camp=1789&creative=390957&creativeASIN=0470242116");
                        return 1;
                    case 5:
                        programCounter = 6;
                        current = new Book("Ted Neward, Aaron Erickson, Talbott Crowell, Rick Minerich", "Professional F# 2.0", "http://www.amazon.com/Professional-F-1-0-Ted-Neward/dp/047052801X/ref=sr_1_1?ie=UTF8&s=books&qid=1282690687&sr=8-1");
                        return 1;
                    case 6:
                        programCounter = 7;
                        current = new Book("John Puopolo, Sandy Squires", "F# Survival Guide", "http://www.ctocorner.com/fsharp/book/default.aspx");
                        return 1;
                    case 7:
                        programCounter = 8;
                        current = new Book("Awesome Princess", "F# Wiki Book", "http://en.wikibooks.org/wiki/F_Sharp_Programming");
                        return 1;
                    // After the eighth book, the end is signaled and the state moves to 9 so later
                    // calls stay finished.
                    case 8:
                        programCounter = 9;
                        current = null;
                        return 0;
                    // The terminal state; repeated calls keep returning 0 without building a book.
                    case 9:
                        current = null;
                        return 0;
                }
            }

            /// <summary>
            /// Jumping to 9 makes any later GenerateNext call report the end.
            /// </summary>
            public override void Close()
            {
                programCounter = 9;
            }

            /// <summary>
            /// No resources are held, so there is nothing to release on close.
            /// </summary>
            public override bool CheckClose
            {
                get { return false; }
            }

            public override Book LastGenerated
            {
                get { return this.current; }
            }

            /// <summary>
            /// A new instance at state 0 lets each enumeration run through all eight books
            /// independently of the others.
            /// </summary>
            public override IEnumerator<Book> GetFreshEnumerator()
            {
                return new BookSequence(0, null);
            }
        }
    }
}
