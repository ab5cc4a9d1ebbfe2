/*
 * How exact a work's picture date is; no kind is named yet.
 */
namespace Pelrovio.PS.Auto.Core.Enumeration.Works;

public enum DateEnum
{
}
