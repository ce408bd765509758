/// <summary>
/// Common helpers of the WPT pages; the Scheduler control creates it and calls none of its members
/// </summary>
public class WPT_Common
{
}
