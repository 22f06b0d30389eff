/*
 * Target kinds; NormalNull is value zero and therefore the default.
 */
using DataCommon;

namespace DataManager.DataWindows
{
    public enum TargetType
    {
        NormalNull,
        ALLWELL,
        WELL,
        SECTIONLINE,
        LINKRELATION
    }
}
