/*
 * The kind of a stored file; no kind is named yet.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Works;

public enum DocumentTypeEnum
{
}
