/*
 * Three theme choices with implicit enum values Light = 0, Dark = 1 and System = 2.
 */
namespace GALNONIX.Common.Resources
{
    public enum ThemeType
    {
        Light,
        Dark,
        System
    }
}
