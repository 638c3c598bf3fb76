using System;
using System.Windows.Input;

namespace TORRADOR.PresentationFramework.Command
{
	/// <summary>
	/// Abstract command whose CanExecute answer is one stored flag, whatever the parameter is;
	/// derived classes supply OnExecute and may veto state changes.
	/// </summary>
	public abstract class CommandBase : ICommand
	{
		private bool canExecute;
		private EventHandler canExecuteChanged;
		protected CommandBase(bool canExecute = true)
		{
			this.canExecute = canExecute;
		}


		bool ICommand.CanExecute(object parameter)
		{
			return canExecute;
		}
		public event EventHandler CanExecuteChanged
		{
			add
			{
				// Lock-free subscribe: combine onto a snapshot and publish with CompareExchange,
				// retrying if another thread changed the field in between, so concurrent adds are
				// not lost.
				var caught = canExecuteChanged;
				var newValue = default(EventHandler);
				var comparand = default(EventHandler);
				do
				{
					comparand = caught;
					newValue = (EventHandler)Delegate.Combine(comparand, value);
					caught = System.Threading.Interlocked.CompareExchange(ref canExecuteChanged, newValue, comparand);
				}
				while (caught != comparand);
			}
			remove
			{
				var caught = canExecuteChanged;
				var newValue = default(EventHandler);
				var comparand = default(EventHandler);
				do
				{
					comparand = caught;
					newValue = (EventHandler)Delegate.Remove(comparand, value);
					caught = System.Threading.Interlocked.CompareExchange(ref canExecuteChanged, newValue, comparand);
				}
				while (caught != comparand);
			}
		}
		void ICommand.Execute(object parameter)
		{
			OnExecute(parameter);
		}

		public bool IsEnabled
		{
			get
			{
				return canExecute;
			}
			set
			{
				// The XOR is true only when the flags differ, so assigning the current value
				// neither consults the veto hook nor raises CanExecuteChanged.
				if (canExecute ^ value) // Change occurs when values differ
				{
					// Query to see if the command can change CanExecute
					// E.g. The user might click a log out command, but if he's in the middle of an operation, the app
					// could withhold changing command state until the current operation is complete
					var canChange = OnCanExecuteChanging(value);
					if (canChange)
					{
						// The flag is stored before both notices, so handlers reading CanExecute
						// see the new value.
						canExecute = value;
						OnCanExecuteChanged();
						FireCanExecuteChanged(); // Allow the derived class to do some cleanup before firing CanExecuteChanged
					}
				}
			}
		}
		public void EnableCommand()
		{
			IsEnabled = true;
		}
		/// <summary>
		/// Returning false keeps the old state, and no CanExecuteChanged is raised.
		/// </summary>
		protected virtual bool OnCanExecuteChanging(bool isEnabled)
		{
			return true;
		}

		public void DisableCommand()
		{
			IsEnabled = false;
		}
		protected virtual void OnCanExecuteChanged()
		{ }

		private void FireCanExecuteChanged()
		{
			var caught = canExecuteChanged;
			if (caught != null)
			{
				caught(this, EventArgs.Empty);
			}
		}
		protected abstract void OnExecute(object parameter);
	}
}
