/*
 * Marks an entity whose changes are tracked.
 */
namespace Pelrovio.Library.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public class AuditableAttribute : Attribute
{
}
