namespace JalnoLin.Client
{
    /// <summary>
    /// Holds one value, of the kind that the setting's SettingType names.
    /// </summary>
    public class SettingValue
    {
        public bool? BoolValue { get; set; }

        public string StringValue { get; set; }

        public int? IntValue { get; set; }

        public double? DoubleValue { get; set; }
    }

    public interface ISettingValueContainer
    {
        object Value { get; }

        string VariationId { get; }
    }

    public class SettingValueContainer : ISettingValueContainer
    {
        public SettingValue Value { get; set; }

        public string VariationId { get; set; }

        // The one value that the SettingValue holds: a bool, string, int or double.
        object ISettingValueContainer.Value => (object)Value.BoolValue ?? (object)Value.StringValue ?? (object)Value.IntValue ?? Value.DoubleValue;
    }

    public class SimpleSettingValue : SettingValueContainer
    {
    }

    public interface IPercentageOption
    {
        byte Percentage { get; }
    }

    public class PercentageOption : SettingValueContainer, IPercentageOption
    {
        public byte Percentage { get; set; }
    }
}
