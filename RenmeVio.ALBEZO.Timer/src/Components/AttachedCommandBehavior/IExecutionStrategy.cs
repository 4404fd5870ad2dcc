/*
 * Contract pairing a CommandBehaviorBinding with an Execute method that takes one untyped
 * parameter.
 */
using System;
using System.Windows;

namespace RenmeVio.ALBEZO.Timer.Components.AttachedCommandBehavior
{
    public interface IExecutionStrategy
    {
        CommandBehaviorBinding Behavior { get; set; }
        void Execute(Object parameter);

    }
}
