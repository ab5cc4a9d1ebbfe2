/*
 * Maps a ProjectStatusEnum to its Persian display label as an extension method; any value other
 * than None, Accepted and Rejected, such as an undefined integer cast to the enum, yields an empty
 * string.
 */
using Pelrovio.PS.Auto.Core.Enumeration.Projects;

namespace Pelrovio.PS.Auto.Core.Translators
{
    public static class ChangeStatusTranslator
    {
        public static string Translate(this ProjectStatusEnum projectStatusEnum)
        {
            string Result = string.Empty;
            switch (projectStatusEnum)
            {
                case ProjectStatusEnum.None:
                    Result = "نامشخص";
                    break;
                case ProjectStatusEnum.Accepted:
                    Result = "تایید شده";
                    break;
                case ProjectStatusEnum.Rejected:
                    Result = "رد شده";
                    break;
            }
            return Result;
        }
    }
}
