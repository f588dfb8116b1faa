namespace Daldadex.Common.Interface
{
    /// <summary>
    /// The screen's view; no presenter calls a member of it.
    /// </summary>
    public interface IAboutDaldadex
    {
    }
}
