/*
 * Managed callback signatures that Api stores for custom protocol data, target enumeration and
 * target events.
 */
namespace Tmapi
{
	public delegate void CustomProtocolCallbackDelegate(Target target, byte[] data);

	public delegate int EnumTargetsCallbackDelegate(Target target);

	public delegate void HandleEventCallbackDelegate(Target target, EventType eventType, Result snr, byte[] data);
}
