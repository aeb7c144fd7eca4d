using System;
using System.Collections.Generic;
using QUAVORIX.Core.DataClasses;
namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.ItemsActionsResolver
{
    /// <summary>
    /// Hold a collection of actions with comparer
    /// </summary>
    public interface IActions<Action>
    {
        /// <summary>
        /// The type parameter is named Action, so inside this interface it hides System.Action.
        /// </summary>
        List<Action> Actions { get; }

        /// <summary>
        /// True when the collection asks for no action at all.
        /// </summary>
        bool NoAction { get; }

        /// <summary>
        /// The actions to use when no criterion matches.
        /// </summary>
        IActions<Action> DefaultNoMatch { get; }

        /// <summary>
        /// The actions to use when no criteria are defined.
        /// </summary>
        IActions<Action> DefaultNoCriteria { get; }

    }
}
