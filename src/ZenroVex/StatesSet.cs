namespace ZenroVex
{
    /// <summary>
    /// The groups of screen states a switcher keeps one layout for; the int value is what
    /// OrientationChangeHandler.LastChoice remembers.
    /// </summary>
    public enum StatesSet
    {
        PortraitLandscape,
        PhoneTablet,
        PortraitLandscapePhoneTablet
    }
}
