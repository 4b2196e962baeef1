/*
 * Describes the three kinds of rule condition: a user condition that compares a named attribute
 * with a string, a number or a string list; a segment condition that holds a segment index and a
 * comparator; and a prerequisite-flag condition that compares another flag's value. The interfaces
 * give read-only views, and ConditionContainer is the JSON wrapper that carries one of the three
 * kinds.
 */
namespace JalnoLin.Client
{
    public interface ICondition
    {
    }

    public interface IUserCondition : ICondition
    {
        string ComparisonAttribute { get; }

        UserComparator Comparator { get; }

        object ComparisonValue { get; }
    }

    public class UserCondition : IUserCondition
    {
        public string ComparisonAttribute { get; set; }

        public UserComparator Comparator { get; set; }

        public string StringValue { get; set; }

        public double? DoubleValue { get; set; }

        public string[] StringListValue { get; set; }

        // Whichever of the three values is set: a string, a double or a string array.
        object IUserCondition.ComparisonValue => (object)StringValue ?? (object)DoubleValue ?? StringListValue;
    }

    public class SegmentCondition : ICondition
    {
        /// <summary>
        /// An absent index reads as 0, the same value as an explicit first index.
        /// </summary>
        public int SegmentIndex { get; set; }

        public SegmentComparator Comparator { get; set; }
    }

    public class PrerequisiteFlagCondition : ICondition
    {
        public string PrerequisiteFlagKey { get; set; }

        public PrerequisiteFlagComparator Comparator { get; set; }

        public SettingValue ComparisonValue { get; set; }
    }

    /// <summary>
    /// Holds exactly one of the three kinds of condition.
    /// </summary>
    public class ConditionContainer
    {
        public UserCondition UserCondition { get; set; }

        public SegmentCondition SegmentCondition { get; set; }

        public PrerequisiteFlagCondition PrerequisiteFlagCondition { get; set; }
    }
}
