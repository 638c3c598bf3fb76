/*
 * Tests the typed and untyped PresentationFramework ActionCommand through ICommand. Execute
 * converts the parameter, falling back to the default value given to the constructor. A subclass
 * can replace that conversion. IsEnabled raises CanExecuteChanged only on a real change, and a
 * subclass can refuse the change.
 */
using System;
using System.Windows.Input;
using TORRADOR.PresentationFramework.Command;
using Xunit;

namespace TORRADOR.Tests
{
    public class CommandTests
    {
        /// <summary>
        /// The conversion override sets 99 and reports success for any string, replacing the
        /// built-in parsing.
        /// </summary>
        private class ParsingCommand : ActionCommand<int>
        {
            public ParsingCommand(Action<int> action) : base(action, 7) { }

            protected override bool TryConvertParameter(object parameter, out int value)
            {
                value = 99;
                return parameter is string;
            }
        }

        /// <summary>
        /// Returning false from OnCanExecuteChanging refuses every enabled-state change.
        /// </summary>
        private class VetoCommand : ActionCommand
        {
            public VetoCommand() : base(() => { }) { }

            protected override bool OnCanExecuteChanging(bool isEnabled)
            {
                return false;
            }
        }

        [Fact]
        public void ActionCommand_RunsItsActionThroughICommand()
        {
            var runs = 0;
            ICommand command = new ActionCommand(() => runs++);

            command.Execute("ignored");

            Assert.Equal(1, runs);
        }

        [Fact]
        public void TypedActionCommand_ConvertsTheParameter()
        {
            var received = -1;
            ICommand command = new ActionCommand<int>(p => received = p, 7);

            command.Execute(5);
            Assert.Equal(5, received);
            // The string "42" is converted to 42. Both null and an unconvertible object fall back
            // to the default 7.
            command.Execute("42");
            Assert.Equal(42, received);
            command.Execute(null);
            Assert.Equal(7, received);
            command.Execute(new object());
            Assert.Equal(7, received);

            ICommand parsing = new ParsingCommand(p => received = p);
            parsing.Execute("42");
            Assert.Equal(99, received);
        }

        [Fact]
        public void IsEnabled_RaisesCanExecuteChangedOncePerChange()
        {
            var command = new ActionCommand(() => { });
            var raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            // A new command starts enabled, so setting true changes nothing and raises no event.
            command.IsEnabled = true;
            Assert.Equal(0, raised);

            command.IsEnabled = false;
            Assert.Equal(1, raised);
            Assert.False(((ICommand)command).CanExecute(null));

            // EnableCommand re-enables the command and raises the event a second time.
            command.EnableCommand();
            Assert.Equal(2, raised);
            Assert.True(((ICommand)command).CanExecute(null));
        }

        [Fact]
        public void IsEnabled_RefusedChangeKeepsStateWithoutEvent()
        {
            var command = new VetoCommand();
            var raised = 0;
            command.CanExecuteChanged += (s, e) => raised++;

            // The refused change leaves IsEnabled true and CanExecute true, and raises no event.
            command.IsEnabled = false;

            Assert.True(command.IsEnabled);
            Assert.True(((ICommand)command).CanExecute(null));
            Assert.Equal(0, raised);
        }
    }
}
