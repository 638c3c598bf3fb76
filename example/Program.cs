/*
 * Runs a GuiCommand and a BatchObservableCollection outside WPF, printing each step. The command
 * checks its rule, executes, and reports Title changes through a FromPropertyChanged subscription.
 * The collection's handler shows which notices a bulk add and an overwrite raise.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Input;
using TORRADOR.ApplicationTemplate.Common.Commands;
using TORRADOR.PresentationFramework.Collections;
using TORRADOR.PresentationFramework.PropertyChanged;

namespace Example
{
    /// <summary>
    /// Does what a caller's view model does with the parts of both libraries that run without WPF,
    /// printing each step.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // The rule accepts only a string ending in ".txt", so any other parameter type makes
            // CanExecute false.
            var save = new GuiCommand(
                p => Console.WriteLine("Executed with '{0}'", p),
                p => p is string name && name.EndsWith(".txt"));
            save.Title = "Save";
            // "notes.txt" passes the rule and prints True, while "notes.exe" on the next line
            // prints False.
            Console.WriteLine("Command '{0}': CanExecute(\"notes.txt\") = {1}", save.Title, save.CanExecute("notes.txt"));
            Console.WriteLine("Command '{0}': CanExecute(\"notes.exe\") = {1}", save.Title, save.CanExecute("notes.exe"));
            ((ICommand)save).Execute("notes.txt");

            // The using block disposes the subscription after both assignments inside it, so a
            // Title change after the block would print nothing.
            using (save.FromPropertyChanged(c => c.Title).Subscribe(t => Console.WriteLine("Title is now '{0}'", t)))
            {
                save.Title = "Save as";
                save.Title = "Save all";
            }

            var files = new BatchObservableCollection<string>();
            // Add notices print their first new item and its index; every other action prints only
            // its name.
            files.CollectionChanged += (s, e) => Console.WriteLine("Collection: {0}{1}", e.Action,
                e.Action == NotifyCollectionChangedAction.Add ? " '" + e.NewItems[0] + "' at " + e.NewStartingIndex : "");
            Console.WriteLine("AddRange(a.txt, b.txt):");
            files.AddRange(new[] { "a.txt", "b.txt" });
            Console.WriteLine("OverwriteWith(c.txt):");
            files.OverwriteWith(new[] { "c.txt" });
            Console.WriteLine("Files: {0}", string.Join(", ", files));
        }
    }
}
