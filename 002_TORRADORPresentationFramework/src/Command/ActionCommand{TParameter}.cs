namespace TORRADOR.PresentationFramework.Command {
    using System;
    using System.Globalization;
    using System.Windows.Input;

    /// <summary>
    /// Wraps an Action so it can be bound as a command; the untyped parameter from the binding is
    /// turned into TParameter before the action runs.
    /// </summary>
    public class ActionCommand<TParameter> : CommandBase {
        
        private readonly Action<TParameter> actionToExecute;
        private readonly TParameter defaultParameter;

        public ActionCommand(Action<TParameter> actionToExecute, TParameter defaultParameter = default(TParameter), bool canExecute = true) : base(canExecute) {
            this.actionToExecute = actionToExecute;
            this.defaultParameter = defaultParameter;
        }

        public void Execute(TParameter parameter) {
            ((ICommand)this).Execute(parameter);
        }

        /// <summary>
        /// Conversion order is exact type match, then TryConvertParameter, then IConvertible, then
        /// the default parameter; a null parameter fails the type test and is not IConvertible, so
        /// it falls through to the default unless a derived class handles it.
        /// </summary>
        protected override void OnExecute(object parameter) {
            TParameter typedParameter;

            // If the parameter is of the expected type, then we are done
            if (parameter is TParameter) {
                typedParameter = (TParameter)parameter;
            }
            //...then give a chance to the derived classes to do the conversion
            else if (!this.TryConvertParameter(parameter, out typedParameter)) {
                // If the command type is convertible, then convert it...
                if (parameter is IConvertible) {
                    // This is not just a cast, it converts between types, like int to double
                    typedParameter = (TParameter)Convert.ChangeType(parameter, typeof(TParameter), CultureInfo.InvariantCulture);
                }
                else {
                    typedParameter = this.defaultParameter;
                }

            }

            this.actionToExecute(typedParameter);
        }

        /// <summary>
        /// Derived classes override this to accept other parameter shapes; returning true skips the
        /// built-in conversion entirely.
        /// </summary>
        protected virtual bool TryConvertParameter(object parameter, out TParameter value) {
            // Stub for the derived classes
            value = default(TParameter);
            return false;
        }
    }
}
