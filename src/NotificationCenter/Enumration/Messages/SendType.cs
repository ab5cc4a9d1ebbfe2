/*
 * How a message is sent; no way is named yet.
 */
namespace Pelrovio.PS.Auto.NotificationCenter.Enumration.Messages;

public enum SendType
{
}
