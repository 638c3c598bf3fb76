/*
 * Tests the template library's commands. GuiCommand passes the parameter to its action and its
 * rule, and raises PropertyChanged for its display properties. DisableSupportCommand can execute
 * when it has no function and notifies on IsEnabled. NullCommand can never execute, and calling
 * Execute throws.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using TORRADOR.ApplicationTemplate.Common.Commands;
using TORRADOR.ApplicationTemplate.Common.Controls;
using Xunit;

namespace TORRADOR.Tests
{
    public class GuiCommandTests
    {
        [Fact]
        public void GuiCommand_ExecutesAsksItsRuleAndNotifies()
        {
            object received = null;
            // The rule accepts only the exact string "save", so "delete" makes CanExecute false.
            var command = new GuiCommand(p => received = p, p => "save".Equals(p));
            var names = new List<string>();
            command.PropertyChanged += (s, e) => names.Add(e.PropertyName);

            ((ICommand)command).Execute("save");
            Assert.Equal("save", received);
            Assert.True(command.CanExecute("save"));
            Assert.False(command.CanExecute("delete"));

            command.Title = "Save";
            command.Tooltip = "Saves the file";
            command.IsVisible = false;
            command.IsEnabled = false;
            // Each setter raises exactly one notice under its own property name, in the order the
            // properties were set.
            Assert.Equal(new[] { "Title", "Tooltip", "IsVisible", "IsEnabled" }, names);
        }

        [Fact]
        public void DisableSupportCommand_WithoutFunctionCanExecuteAndNotifies()
        {
            // No can-execute function is given, so CanExecute(null) is expected to be true.
            var command = new DisableSupportCommand(p => { });
            string name = null;
            command.PropertyChanged += (s, e) => name = e.PropertyName;

            Assert.True(command.CanExecute(null));
            command.IsEnabled = true;
            Assert.Equal("IsEnabled", name);
        }

        [Fact]
        public void NullCommand_CannotExecute()
        {
            var command = new NullCommand();

            Assert.False(command.CanExecute(null));
            // Execute throws NotImplementedException even though CanExecute already reports false.
            Assert.Throws<NotImplementedException>(() => command.Execute(null));
        }
    }
}
