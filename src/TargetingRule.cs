/*
 * Exposes a targeting rule through ITargetingRule as read-only lists and a value container, while
 * the class keeps the concrete arrays and value object that the serializer fills.
 */
using System;
using System.Collections.Generic;

namespace JalnoLin.Client
{
    public interface ITargetingRule
    {
        IReadOnlyList<ICondition> Conditions { get; }

        IReadOnlyList<IPercentageOption> PercentageOptions { get; }

        ISettingValueContainer SimpleValue { get; }
    }

    public class TargetingRule : ITargetingRule
    {
        public ConditionContainer[] Conditions { get; set; }

        public PercentageOption[] PercentageOptions { get; set; }

        public SimpleSettingValue SimpleValue { get; set; }

        /// <summary>
        /// Each container becomes whichever of its user, segment or prerequisite-flag condition is
        /// non-null first, in that order. A container with none set becomes a null entry. Every
        /// read builds a new array, and a null Conditions array gives null.
        /// </summary>
        IReadOnlyList<ICondition> ITargetingRule.Conditions => Conditions is null ? null : Array.ConvertAll(Conditions, container => (ICondition)container.UserCondition ?? (ICondition)container.SegmentCondition ?? container.PrerequisiteFlagCondition);

        IReadOnlyList<IPercentageOption> ITargetingRule.PercentageOptions => PercentageOptions;

        ISettingValueContainer ITargetingRule.SimpleValue => SimpleValue;
    }
}
