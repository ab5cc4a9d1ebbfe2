/*
 * Gives each MaterialTypeEnum member a Persian display label through a Translate extension method.
 * It covers 110, 120, 126 and 135 film in Color, BW and Slide variants, the three flat variants,
 * and Picture and Digital; any value the switch does not list yields an empty string.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Works;

namespace Pelrovio.PS.Auto.Core.Translators
{
    public static class WorkTypeTranslator
    {
        /// <summary>
        /// Shares its name with the ProjectStatusEnum Translate in the same namespace; the compiler
        /// picks the one whose receiver type matches, so status.Translate() and
        /// material.Translate() never collide.
        /// </summary>
        public static string Translate(this MaterialTypeEnum materialType)
        {
            // Starting from empty makes the empty string the fallback for any value the switch
            // does not list.
            string Result = string.Empty;
            switch (materialType)
            {
                case MaterialTypeEnum.None:
                    Result = "نامشخص";
                    break;
                // Format cases put the number first and then the variant word, so Color110 yields
                // "110 رنگی".
                case MaterialTypeEnum.Color110:
                    Result = "110 رنگی";
                    break;
                case MaterialTypeEnum.BW110:
                    Result = "110 سیاه و سفید";
                    break;
                case MaterialTypeEnum.Slide110:
                    Result = "110 اسلاید";
                    break;
                case MaterialTypeEnum.Color120:
                    Result = "120 رنگی";
                    break;
                case MaterialTypeEnum.BW120:
                    Result = "120 سیاه و سفید";
                    break;
                case MaterialTypeEnum.Slide120:
                    Result = "120 اسلاید";
                    break;
                case MaterialTypeEnum.Color126:
                    Result = "126 رنگی";
                    break;
                case MaterialTypeEnum.BW126:
                    Result = "126 سیاه و سفید";
                    break;
                case MaterialTypeEnum.Slide126:
                    Result = "126 اسلاید";
                    break;
                case MaterialTypeEnum.Color135:
                    Result = "135 رنگی";
                    break;
                case MaterialTypeEnum.BW135:
                    Result = "135 سیاه و سفید";
                    break;
                case MaterialTypeEnum.Slide135:
                    Result = "135 اسلاید";
                    break;
                case MaterialTypeEnum.ColorFlat:
                    Result = "فلت رنگی";
                    break;
                case MaterialTypeEnum.BWFlat:
                    Result = "فلت سیاه و سفید";
                    break;
                // SlideFlat puts its two words in the opposite order from ColorFlat and BWFlat, so
                // the flat labels do not share one pattern.
                case MaterialTypeEnum.SlideFlat:
                    Result = "اسلاید فلت";
                    break;
                case MaterialTypeEnum.Picture:
                    Result = "عکس فیزیکی";
                    break;
                case MaterialTypeEnum.Digital:
                    Result = "دیجیتال";
                    break;
            }
            return Result;
        }
    }
}
