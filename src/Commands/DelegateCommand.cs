/*
 * Adapts two F# functions into an ICommand. Execute hands its argument to the execute function,
 * and CanExecute returns whatever the canExecute function gives for that same argument.
 * CanExecuteChanged subscribers are stored on an F# delegate event that the main constructor
 * creates.
 */
using System;
using Microsoft.FSharp.Core;
namespace App.Commands {
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  public class DelegateCommand : global::System.Windows.Input.ICommand {
    internal global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.Unit> execute;
    internal global::Microsoft.FSharp.Core.FSharpFunc<object, bool> canExecute;
    public DelegateCommand(global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.Unit> execute, global::Microsoft.FSharp.Core.FSharpFunc<object, bool> canExecute) {
      this.execute = execute;
      this.canExecute = canExecute;
      // Both constructors reach this line, so the event exists before the add and remove accessors
      // below use it.
      this.canExecuteChanged = new global::Microsoft.FSharp.Control.FSharpDelegateEvent<global::System.EventHandler>();
    }
    /// <summary>
    /// Leaving out canExecute substitutes an AlwaysTruePredicate instance as the predicate.
    /// </summary>
    public DelegateCommand(global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.Unit> execute) : this(execute, new global::App.Bindings.Predicates.AlwaysTruePredicate()) { }
    internal global::Microsoft.FSharp.Control.FSharpDelegateEvent<global::System.EventHandler> canExecuteChanged;
    /// <summary>
    /// This event and the two methods are explicit implementations, so callers reach them only
    /// through an ICommand reference.
    /// </summary>
    event global::System.EventHandler global::System.Windows.Input.ICommand.CanExecuteChanged {
      add {
        this.canExecuteChanged.Publish.AddHandler(value);
      }
      remove {
        this.canExecuteChanged.Publish.RemoveHandler(value);
      }
    }
    void global::System.Windows.Input.ICommand.Execute(object arg) {
      this.execute.Invoke(arg);
    }
    bool global::System.Windows.Input.ICommand.CanExecute(object arg) {
      return this.canExecute.Invoke(arg);
    }
  }
}
