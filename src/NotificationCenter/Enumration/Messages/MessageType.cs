/*
 * The kind of a message; no kind is named yet.
 */
namespace Pelrovio.PS.Auto.NotificationCenter.Enumration.Messages;

public enum MessageType
{
}
