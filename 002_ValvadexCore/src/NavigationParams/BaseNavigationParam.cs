/*
 * Extends Prism navigation parameters with a typed Transition entry; derived parameter classes add
 * their own keyed, typed properties to the same collection.
 */
using System.Collections.Generic;
using Valvadex.Core.UserControl;
using Prism.Navigation;

namespace Valvadex.Core.NavigationParams
{
    public class BaseNavigationParam : NavigationParameters
    {
        #region Defaults

        private const TransitionType DefaultType = TransitionType.None;

        #endregion

        #region Input Parameters

        public const string KeyTransition = "Transition";

        public TransitionType Transition
        {
            // A missing key reads as None, so a parameter set built without a transition still
            // reports one.
            get => this.ContainsKey(KeyTransition) == false
                ? TransitionType.None
                : (TransitionType) ((object) this[KeyTransition]);
            set => this.Add(KeyTransition, value);
        }

        #endregion

        #region Input constructors

        public BaseNavigationParam() :this(TransitionType.None) { }
        /// <summary>
        /// None is never stored, so only a non-default transition adds an entry. A call to new
        /// BaseNavigationParam() picks the parameterless overload, which chains here with None.
        /// </summary>
        public BaseNavigationParam(TransitionType transition = TransitionType.None)
        {
            if (transition != TransitionType.None)
            {
                this.Transition = transition;
            }
        }

        public void ApplyNavigationParameters(NavigationParameters parameters)
        {
            // Copies each incoming key/value pair, so the typed properties here and in derived
            // classes can read values received through Prism.
            foreach (KeyValuePair<string, object> parameter in parameters)
            {
                this.Add(parameter.Key, parameter.Value);
            }
        }

        #endregion
    }
}
