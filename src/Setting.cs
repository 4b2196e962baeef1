/*
 * Pairs a setting's value, inherited from SettingValueContainer, with its type, targeting rules
 * and percentage options. The ISetting members hand out the same arrays uncopied, so a null array
 * is also null through the interface.
 */
using System.Collections.Generic;

namespace JalnoLin.Client
{
    public interface ISetting
    {
        SettingType SettingType { get; }

        string PercentageOptionsAttribute { get; }

        IReadOnlyList<ITargetingRule> TargetingRules { get; }

        IReadOnlyList<IPercentageOption> PercentageOptions { get; }
    }

    public class Setting : SettingValueContainer, ISetting
    {
        public SettingType SettingType { get; set; }

        public string PercentageOptionsAttribute { get; set; }

        public TargetingRule[] TargetingRules { get; set; }

        public PercentageOption[] PercentageOptions { get; set; }

        IReadOnlyList<ITargetingRule> ISetting.TargetingRules => TargetingRules;

        IReadOnlyList<IPercentageOption> ISetting.PercentageOptions => PercentageOptions;
    }
}
