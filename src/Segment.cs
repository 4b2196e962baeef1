/*
 * A named list of user conditions. ISegment exposes the same array, uncopied, as a read-only list,
 * so both views see one array.
 */
using System.Collections.Generic;

namespace JalnoLin.Client
{
    public interface ISegment
    {
        string Name { get; }

        IReadOnlyList<IUserCondition> Conditions { get; }
    }

    public class Segment : ISegment
    {
        public string Name { get; set; }

        public UserCondition[] Conditions { get; set; }

        IReadOnlyList<IUserCondition> ISegment.Conditions => Conditions;
    }
}
