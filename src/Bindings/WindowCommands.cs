/*
 * Supplies handler objects for the main window. F# function objects pass a chosen item to the
 * window's theme change, clear a menu item's check mark, or test that a menu item is not a given
 * one. Plain classes have Invoke methods shaped for routed command execute and can-execute events,
 * which close the window or show the about box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Core;

namespace App.Bindings
{
	internal static class WindowCommands
	{
		[Serializable]
		internal class ThemeChangeHandler : FSharpFunc<object, Unit>
		{
			public MainWindow Window;

			internal ThemeChangeHandler(MainWindow window) {
				Window = window;
			}

			public override Unit Invoke(object item) {
				Window.changeTheme(item);
				return null;
			}
		}

		[Serializable]
		internal sealed class CloseCommandHandler
		{
			public MainWindow self;

			public CloseCommandHandler(MainWindow self) {
				this.self = self;
			}

			internal void Invoke(object sender, ExecutedRoutedEventArgs e) {
				self.Close();
			}
		}

		[Serializable]
		internal sealed class CanExecuteCloseHandler
		{
			public CanExecuteCloseHandler() {
			}

			internal void Invoke(object sender, CanExecuteRoutedEventArgs e) {
				// The close command is reported as available in every case, whatever the sender or
				// arguments.
				e.CanExecute = true;
			}
		}

		[Serializable]
		internal sealed class AboutCommandHandler
		{
			public AboutCommandHandler() {
			}

			internal void Invoke(object sender, ExecutedRoutedEventArgs e) {
				MessageBox.Show("WPF Template", "About");
			}
		}

		[Serializable]
		internal sealed class CanExecuteAboutHandler
		{
			public CanExecuteAboutHandler() {
			}

			internal void Invoke(object sender, CanExecuteRoutedEventArgs e) {
				e.CanExecute = true;
			}
		}

		[Serializable]
		internal class UncheckMenuItem : FSharpFunc<MenuItem, Unit>
		{
			internal UncheckMenuItem() {
			}

			public override Unit Invoke(MenuItem x) {
				x.IsChecked = false;
				return null;
			}
		}

		internal class NotSameMenuItemPredicate : FSharpFunc<MenuItem, bool>
		{
			public MenuItem Target;

			internal NotSameMenuItemPredicate(MenuItem target) {
				Target = target;
			}

			public override bool Invoke(MenuItem x) {
				// object.Equals treats two nulls as equal; otherwise it defers to x's own Equals.
				return !object.Equals(x, Target);
			}
		}
	}
}
