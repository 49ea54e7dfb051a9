/*
 * Adds a subscribe helper that also calls the handler once with the current value and returns the
 * same instance for chaining.
 */
using System;

namespace Assets.Project.Scripts.Model.Api
{
    public static class DynamicValueExt
    {
        public static DynamicValue<T> SubscribeWithInvoke<T>(this DynamicValue<T> dynValue, Action<T> action)
        {
            dynValue.ValueChangedEvent += action;
            action(dynValue.Value);
            return dynValue;
        }
    }
}
