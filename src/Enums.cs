namespace JalnoLin.Client
{
    /// <summary>
    /// The four kinds of value that a SettingValue holds.
    /// </summary>
    public enum SettingType
    {
        Boolean,
        String,
        Int,
        Double
    }

    // The JSON carries these as numbers, and no file names their members.
    public enum RedirectMode
    {
    }

    public enum UserComparator
    {
    }

    public enum SegmentComparator
    {
    }

    public enum PrerequisiteFlagComparator
    {
    }
}
